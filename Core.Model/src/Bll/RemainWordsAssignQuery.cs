/*
 * Carries an organization's remaining word balance and, in AssignUserDetail, one entry per user
 * holding that user's remaining words and assignment mode.
 */
using System.Collections.Generic;

namespace Core.Model.Bll
{
    public class RemainWordsAssignQuery
    {
        public ulong OrganizationId { get; set; }

        public string OrganizationName { get; set; }

        public int OrganizationRemainWords { get; set; }

        public List<RemainWordsAssignUserDetail> AssignUserDetail { get; set; }
    }

    public class RemainWordsAssignUserDetail
    {
        public string UserName { get; set; }

        public ulong AppUserId { get; set; }

        /// <summary>
        /// This per-user balance is kept separately from OrganizationRemainWords on the parent
        /// query.
        /// </summary>
        public int RemainWords { get; set; }

        /// <summary>
        /// 分配模式
        /// 【自动、分配、充值、赠送】
        /// </summary>
        public RemainInfoAssignModel AssignModel { get; set; }
    }
}
