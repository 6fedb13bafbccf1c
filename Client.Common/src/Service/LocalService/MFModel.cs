using Client.Base.ModelBase;

namespace Client.Service.LocalService
{
    /// <summary>
    /// A row of the memories and files lists; IsLeftCenter and IsRightCenter tell whether its
    /// left or right text fits on one line, which the views then centre.
    /// </summary>
    public class MFModel : ModelBase
    {
        private bool _isLeftCenter;
        private bool _isRightCenter;

        public bool IsLeftCenter { get => _isLeftCenter; set => SetProperty(ref _isLeftCenter, value); }
        public bool IsRightCenter { get => _isRightCenter; set => SetProperty(ref _isRightCenter, value); }
    }
}
