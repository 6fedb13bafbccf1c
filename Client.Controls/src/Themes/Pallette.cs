using System.Windows;

namespace Client.Controls.Themes
{
    /// <summary>
    /// A theme colour's brushes (ESMainColor, ESWhiteText), from Themes/PallettedColors/Normal/{colour}.xaml.
    /// </summary>
    public class Pallette : ResourceDictionary
    {
    }
}
