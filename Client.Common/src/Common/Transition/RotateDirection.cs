namespace Client.Common.Transition
{
    /// <summary>
    /// The side a view turns toward when it flips.
    /// </summary>
    public enum RotateDirection
    {
        Left,
        Up,
        Right,
        Down
    }
}
