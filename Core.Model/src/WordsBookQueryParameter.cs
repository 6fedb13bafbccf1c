/*
 * Filter values for querying words book records. Every field is nullable, so each filter can be
 * left unset.
 */
using System;

namespace Core.Model
{
    public class WordsBookQueryParameter
    {
        public ulong? UserId { get; set; }

        public ulong? OrganizationId { get; set; }

        public DateTimeOffset? StartTime { get; set; }

        public DateTimeOffset? EndTime { get; set; }

        public ConsumptionType? ConsumptionType { get; set; }
    }
}
