namespace Client.MapModels
{
    /// <summary>
    /// A menu item that stands for a memory library: Tag is the library's id (a ulong).
    /// </summary>
    public class ExtendMenuInfoVModel : MenuInfoVModel
    {
    }
}
