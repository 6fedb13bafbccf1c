/*
 * Declares two small enums and a view-model contract with a view name, a loaded action and command
 * initialization.
 */
namespace Client.Modules.Components.ViewModels
{
    public enum PageInfoType
    {
        MemoryItems,
        FileLibs,
        FileItems,
    }

    public enum MemoryDateType
    {
        All,
        Rencent7,
        Custom,
    }

    public interface IViewModelCommand
    {
        string ViewName { get; set; }
        void LoadedAction();
        void InitCommand();
    }
}
