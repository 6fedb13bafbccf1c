using Client.Base.ModelBase;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// An edition offered in the first-run window; Code names it and its icon.
    /// </summary>
    public class ProVersionModel : ModelBase
    {
        private bool _isChecked;

        public string Name { get; set; }
        public int EnumValue { get; set; }
        public string Code { get; set; }
        public string IcoPath { get; set; }
        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }
    }
}
