/*
 * Shapes for translation memory: a library with its per-direction pair counts, the entries stored
 * in it, and entries to add.
 */
using System;
using System.Collections.Generic;
using Core.Model;

namespace Core.ClientService.Model
{
    /// <summary>
    /// A translation memory library of one domain; Directions counts its pairs per language pair.
    /// </summary>
    public class MemoryLib
    {
        public ulong Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// One item per language pair, with Count the pairs stored in that direction.
        /// </summary>
        public List<MemoryLibDirection> Directions { get; set; }
    }

    public class MemoryLibDirection
    {
        public LanguageType SrcLanguageType { get; set; }
        public LanguageType TgtLanguageType { get; set; }
        public int Count { get; set; }
    }

    public class MemoryItem
    {
        public ulong Id { get; set; }
        public string SrcContent { get; set; }
        public string TgtContent { get; set; }
        public LanguageType SrcLanguageType { get; set; }
        public LanguageType TgtLanguageType { get; set; }
        public DateTimeOffset CreateTime { get; set; }
    }

    /// <summary>
    /// Carries only the two texts; there is no id, language or creation time in this shape.
    /// </summary>
    public class MemoryItemForAdd
    {
        public string SrcContent { get; set; }
        public string TgtContent { get; set; }
    }
}
