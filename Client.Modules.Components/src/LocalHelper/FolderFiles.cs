namespace Client.Modules.Components.LocalHelper
{
    /// <summary>
    /// A folder the user picked and the files found under it.
    /// </summary>
    public class FolderFiles<T1, T2>
    {
        public FolderFiles(T1 folder, T2 files)
        {
            Folder = folder;
            Files = files;
        }

        public T1 Folder { get; }

        public T2 Files { get; }
    }
}
