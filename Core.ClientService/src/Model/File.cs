using System;
using System.Collections.Generic;
using Core.Model;

namespace Core.ClientService.Model
{
    /// <summary>
    /// A translated (history) file kept on the server with its sentence pairs.
    /// </summary>
    public class File
    {
        public ulong Id { get; set; }
        public string Name { get; set; }
        public DateTime CreateTime { get; set; }
        public FileType FileType { get; set; }

        /// <summary>
        /// How many of the file's pairs were saved into a memory library.
        /// </summary>
        public int MemeryCount { get; set; }

        public LanguageType SrcLanguage { get; set; }
        public List<LanguageType> TgtLanguages { get; set; }
        public long? MemoryLibId { get; set; }

        /// <summary>
        /// MemeryCount as a share (0 to 1) of the file's pairs.
        /// </summary>
        public double MatchExpcient { get; set; }

        /// <summary>
        /// MemeryCount as a percent of the file's pairs.
        /// </summary>
        public double MatchFactor { get; set; }

        public SecretLevel SecretLevel { get; set; }
        public ulong CreateUser { get; set; }
    }

    public class FileItem
    {
        public ulong Id { get; set; }
        public string SrcContent { get; set; }
        public string TgtContent { get; set; }
        public TranslateEngineType EngineType { get; set; }
    }

    public class UpdateFileItem
    {
        public ulong Id { get; set; }
        public string TgtContent { get; set; }
    }

    /// <summary>
    /// A file's name and bytes, as uploaded to or downloaded from the server.
    /// </summary>
    public class FileData
    {
        public string Name { get; set; }
        public byte[] Content { get; set; }
    }
}
