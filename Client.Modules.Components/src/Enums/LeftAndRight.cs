/*
 * Selects one of two sides, Left or Right.
 */
namespace Client.Modules.Components.Enums
{
    public enum LeftAndRight
    {
        Left,
        Right,
    }
}
