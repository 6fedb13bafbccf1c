using System.Collections.Generic;

namespace Core.ClientService.Model
{
    /// <summary>
    /// A subject domain; Domains holds its sub-domains (Depth one more).
    /// </summary>
    public class Domain
    {
        public ulong Id { get; set; }
        public int Depth { get; set; }
        public string Content { get; set; }
        public List<Domain> Domains { get; set; }
    }

    /// <summary>
    /// A domain edition the user may switch to; Code is its name, EnumValue its number.
    /// </summary>
    public class DomainTypeItem
    {
        public ulong Id { get; set; }
        public string Code { get; set; }
        public string Content { get; set; }
        public int EnumValue { get; set; }
    }
}
