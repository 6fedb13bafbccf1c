/*
 * Carries the user's saved choices between the UserConfiguration entity and its bindable view
 * model, field for field in both directions. These are the source and target language codes, the
 * domain type, the bilingual layout and the image opacity.
 */
using Client.EntityModels.Login;

namespace Client.MapModels
{
    public static class UserConfigurationMapper
    {
        /// <summary>
        /// Returns a new view model without checking any value. An empty language code or any
        /// opacity passes through unchanged.
        /// </summary>
        public static UserConfigurationVModel MapEntityToVModel(UserConfiguration entity)
        {
            return new UserConfigurationVModel
            {
                SoureLangCode = entity.SoureLangCode,
                TargetLangCode = entity.TargetLangCode,
                DomainType = entity.DomainType,
                DoubleLang = entity.DoubleLang,
                ImageOpacity = entity.ImageOpacity
            };
        }

        public static UserConfiguration MapVmodelToEntity(UserConfigurationVModel vmodel)
        {
            return new UserConfiguration
            {
                SoureLangCode = vmodel.SoureLangCode,
                TargetLangCode = vmodel.TargetLangCode,
                DomainType = vmodel.DomainType,
                DoubleLang = vmodel.DoubleLang,
                ImageOpacity = vmodel.ImageOpacity
            };
        }
    }
}
