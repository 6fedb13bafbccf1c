using Client.Base.ModelBase;

namespace Client.Service.LocalService
{
    /// <summary>
    /// A row of the memories and files lists: a sentence pair (Source, Target; Target2 the target
    /// as loaded), its languages and time, and the state of its editors. IsLeftCenter and
    /// IsRightCenter tell whether its left or right text fits on one line, which the views then
    /// centre.
    /// </summary>
    public class MFModel : ModelBase
    {
        private bool _isLeftCenter;
        private bool _isRightCenter;
        private string _source;
        private string _target;
        private string _target2;
        private string _info;
        private int _index;
        private bool _isOdd;
        private bool _isChecked;
        private bool _isLeftShowEdit;
        private bool _isLeftShowDisplay = true;
        private bool _isLeftModify;
        private bool _isRightShowEdit;
        private bool _isRightShowDisplay = true;
        private bool _isRightModify;

        public bool IsLeftCenter { get => _isLeftCenter; set => SetProperty(ref _isLeftCenter, value); }
        public bool IsRightCenter { get => _isRightCenter; set => SetProperty(ref _isRightCenter, value); }
        public ulong Id { get; set; }
        public string Source { get => _source; set => SetProperty(ref _source, value); }
        public string Target { get => _target; set => SetProperty(ref _target, value); }
        public string Target2 { get => _target2; set => SetProperty(ref _target2, value); }

        /// <summary>
        /// Where the pair's translation came from (an engine, or "UserMemoryLib" once edited).
        /// </summary>
        public string Info { get => _info; set => SetProperty(ref _info, value); }
        public int Index { get => _index; set => SetProperty(ref _index, value); }
        public bool IsOdd { get => _isOdd; set => SetProperty(ref _isOdd, value); }
        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }
        public string SourceFlag { get; set; }
        public string TargetFlag { get; set; }
        public string Time { get; set; }
        public string LeftName { get; set; }
        public string RightName { get; set; }
        public bool IsLeftShowEdit { get => _isLeftShowEdit; set => SetProperty(ref _isLeftShowEdit, value); }
        public bool IsLeftShowDisplay { get => _isLeftShowDisplay; set => SetProperty(ref _isLeftShowDisplay, value); }
        public bool IsLeftModify { get => _isLeftModify; set => SetProperty(ref _isLeftModify, value); }
        public bool IsRightShowEdit { get => _isRightShowEdit; set => SetProperty(ref _isRightShowEdit, value); }
        public bool IsRightShowDisplay { get => _isRightShowDisplay; set => SetProperty(ref _isRightShowDisplay, value); }
        public bool IsRightModify { get => _isRightModify; set => SetProperty(ref _isRightModify, value); }
    }
}
