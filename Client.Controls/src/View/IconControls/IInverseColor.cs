namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// An icon that swaps its colours (ESWhiteText and ESMainColor) when its item is checked or
    /// the mouse is over it; IconChnageColorAttched tells it.
    /// </summary>
    public interface IInverseColor
    {
        void InverseColor(bool isinverse, ItemMouseType itemMouseType);
    }

    public enum ItemMouseType
    {
        MouseOver,
        Checked
    }
}
