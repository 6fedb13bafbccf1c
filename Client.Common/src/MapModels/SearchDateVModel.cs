/*
 * Holds one creation-date range offered when searching memory items: its label, its check state
 * and its optional begin and end times, each stored through SetProperty.
 */
using System;
using Client.Base.ModelBase;

namespace Client.MapModels
{
    /// <summary>
    /// A creation-date range to search memory items in; no times for all dates.
    /// </summary>
    public class SearchDateVModel : ModelBase
    {
        private string _displayName;
        private bool _isChecked;
        private DateTime? _beginTime;
        private DateTime? _endTime;

        public string DisplayName { get => _displayName; set => SetProperty(ref _displayName, value); }
        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }
        public DateTime? BeginTime { get => _beginTime; set => SetProperty(ref _beginTime, value); }
        public DateTime? EndTime { get => _endTime; set => SetProperty(ref _endTime, value); }
        /// <summary>
        /// A plain auto-property, so unlike the four properties above it is set without
        /// SetProperty.
        /// </summary>
        public MemoryDateType DateType { get; set; }
    }
}
