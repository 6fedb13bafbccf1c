/*
 * Chooses where output goes: the application folder, the source folder, the desktop or a folder
 * the user selects.
 */
namespace Client.Modules.Components.Enums
{
    public enum OutputDirType
    {
        ApplicationDir,
        SourceDir,
        UserDesktop,
        UserSelect,
    }
}
