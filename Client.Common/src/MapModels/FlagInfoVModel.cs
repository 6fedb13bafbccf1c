/*
 * Holds one language flag for binding: its code, display name, three image addresses (plain, small
 * and checked), and whether it is selected and offered as a source or target language. Each setter
 * hands its value to SetProperty, and FlagInfoMapper copies all eight properties to and from
 * FlagInfo.
 */
using Client.Base.ModelBase;

namespace Client.MapModels
{
    public class FlagInfoVModel : ModelBase
    {
        private string _langCode;
        private string _name;
        private string _imageUrl;
        private string _imageUrlSmall;
        private string _imageUrlChecked;
        /// <summary>
        /// IsSelected, IsSourceLang and IsTargetLang are stored separately. Nothing here stops a
        /// flag from being source and target at once.
        /// </summary>
        private bool _isSelected;
        private bool _isSourceLang;
        private bool _isTargetLang;

        public string LangCode { get => _langCode; set => SetProperty(ref _langCode, value); }
        public string Name { get => _name; set => SetProperty(ref _name, value); }
        public string ImageUrl { get => _imageUrl; set => SetProperty(ref _imageUrl, value); }
        public string ImageUrlSmall { get => _imageUrlSmall; set => SetProperty(ref _imageUrlSmall, value); }
        public string ImageUrlChecked { get => _imageUrlChecked; set => SetProperty(ref _imageUrlChecked, value); }
        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }
        public bool IsSourceLang { get => _isSourceLang; set => SetProperty(ref _isSourceLang, value); }
        public bool IsTargetLang { get => _isTargetLang; set => SetProperty(ref _isTargetLang, value); }
    }
}
