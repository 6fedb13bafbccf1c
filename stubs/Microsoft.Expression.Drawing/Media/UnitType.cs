// Stand-in for Microsoft.Expression.Media.UnitType (Blend SDK's Microsoft.Expression.Drawing.dll).
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Shapes")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Media")]

namespace Microsoft.Expression.Media
{
    /// <summary>
    /// How a length is given: in pixels, or as a fraction (0 to 1) of the shape's radius.
    /// </summary>
    public enum UnitType
    {
        Pixel,
        Percent
    }
}
