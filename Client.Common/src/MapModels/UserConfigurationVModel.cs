/*
 * Holds the user's saved choices as bindable properties: the language pair by code, the domain
 * type, the bilingual layout and the image opacity. UserConfigurationMapper moves them to and from
 * the UserConfiguration entity.
 */
using Client.Base.ModelBase;
using Client.EntityModels.Login;

namespace Client.MapModels
{
    public class UserConfigurationVModel : ModelBase
    {
        private string _soureLangCode;
        private string _targetLangCode;
        private string _domainType;
        /// <summary>
        /// This is the same DoubleLangEnum kind that DoubleLangVModel offers as a menu item.
        /// </summary>
        private DoubleLangEnum _doubleLang;
        private double _imageOpacity;

        public string SoureLangCode { get => _soureLangCode; set => SetProperty(ref _soureLangCode, value); }
        public string TargetLangCode { get => _targetLangCode; set => SetProperty(ref _targetLangCode, value); }
        public string DomainType { get => _domainType; set => SetProperty(ref _domainType, value); }
        public DoubleLangEnum DoubleLang { get => _doubleLang; set => SetProperty(ref _doubleLang, value); }
        public double ImageOpacity { get => _imageOpacity; set => SetProperty(ref _imageOpacity, value); }
    }
}
