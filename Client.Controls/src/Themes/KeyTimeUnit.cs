using System.Windows;

namespace Client.Controls.Themes
{
    /// <summary>
    /// The animation timings, from Themes/TimeSpanManager/{name}.xaml.
    /// </summary>
    public class KeyTimeUnit : ResourceDictionary
    {
    }
}
