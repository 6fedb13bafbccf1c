/*
 * Plain data holder with a user id and an organization id, a change in word count, remaining words
 * and PDF pages, a due date, a consumption id, a remark, and a third-party user's id and name.
 */
using System;

namespace Core.Model
{
    public class WordsBookParameter
    {
        public ulong UserId { get; set; }

        public ulong OrganizationId { get; set; }

        public int ChangeWordsCount { get; set; }

        public int RemainWords { get; set; }

        public int RemainPdfPages { get; set; }

        public DateTimeOffset DateDue { get; set; }

        public long ConsumptionId { get; set; }

        public string Remark { get; set; }

        public string ThirdUserId { get; set; }

        public string ThirdUserName { get; set; }
    }
}
