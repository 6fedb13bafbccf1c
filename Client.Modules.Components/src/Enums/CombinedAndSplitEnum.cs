/*
 * Selects between the combine mode and the split mode of an operation.
 */
namespace Client.Modules.Components.Enums
{
    public enum CombinedAndSplitEnum
    {
        Combined,
        Split,
    }
}
