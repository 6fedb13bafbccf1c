/*
 * Lists the output formats a conversion can target, including images.
 */
namespace Client.Modules.Components.Enums
{
    public enum ConvertFormat
    {
        Word,
        Ppt,
        Excel,
        Image,
    }
}
