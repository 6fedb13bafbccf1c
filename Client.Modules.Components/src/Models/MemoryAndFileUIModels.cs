using Client.MapModels;

namespace Client.Modules.Components.Models
{
    /// <summary>
    /// The right panel of the memories and files window: a memory library's pairs.
    /// </summary>
    public class MemoryDetailsUIModel : UIModel
    {
    }

    /// <summary>
    /// The right panel of the memories and files window: the history files and a file's pairs.
    /// </summary>
    public class FileMenuDetailsUIModel : UIModel
    {
    }

    /// <summary>
    /// The simple (narrow) and detailed (wide) layouts of the memory and file lists, and of their
    /// headers.
    /// </summary>
    public class MemoryMenuSimpleUIModel : UIModel
    {
    }

    public class MemoryMenuDetailUIModel : UIModel
    {
    }

    public class MemoryMenuHeadSimpleUIModel : UIModel
    {
    }

    public class FileMenuSimpleUIModel : UIModel
    {
    }

    public class FileMenuDetailUIModel : UIModel
    {
    }

    public class FileMenuHeadSimpleUIModel : UIModel
    {
    }
}
