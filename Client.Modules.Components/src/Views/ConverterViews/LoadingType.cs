/*
 * Tracks loading progress through the None, Init, Loading and Completed states.
 */
namespace Client.Modules.Components.Views.ConverterViews
{
    public enum LoadingType
    {
        None,
        Init,
        Loading,
        Completed
    }
}
