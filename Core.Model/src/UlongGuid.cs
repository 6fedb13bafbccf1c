/*
 * Serializable holder for an id as a ulong, a Guid, or both, either of which may be null.
 */
using System;

namespace Core.Model
{
    [Serializable]
    public class UlongGuid
    {
        public ulong? Id { get; set; }
        public Guid? GuidId { get; set; }
        public override string ToString()
        {
            return $"{nameof(Id)}: {Id}, {nameof(GuidId)}: {GuidId}";
        }
    }
}
