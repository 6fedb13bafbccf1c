using Client.Base.ModelBase;
using Client.EntityModels.Login;

namespace Client.MapModels
{
    /// <summary>
    /// A bilingual layout as a menu item.
    /// </summary>
    public class DoubleLangVModel : ModelBase
    {
        private bool _isChecked;

        public DoubleLangEnum DoubleLangEnum { get; set; }
        public string Name { get; set; }
        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }
    }
}
