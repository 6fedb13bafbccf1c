/*
 * Converts a language flag between the FlagInfo entity and the bindable FlagInfoVModel. It copies
 * the same eight properties one by one in each direction, so a flag can move from stored data to
 * the views and back.
 */
using Client.EntityModels.Login;

namespace Client.MapModels
{
    public static class FlagInfoMapper
    {
        /// <summary>
        /// Builds a new view model from the entity's values. A null entity throws
        /// NullReferenceException on the first member read.
        /// </summary>
        public static FlagInfoVModel MapEntityToVModel(FlagInfo entity)
        {
            return new FlagInfoVModel
            {
                LangCode = entity.LangCode,
                Name = entity.Name,
                ImageUrl = entity.ImageUrl,
                ImageUrlSmall = entity.ImageUrlSmall,
                ImageUrlChecked = entity.ImageUrlChecked,
                IsSelected = entity.IsSelected,
                IsSourceLang = entity.IsSourceLang,
                IsTargetLang = entity.IsTargetLang
            };
        }

        /// <summary>
        /// This is the reverse of MapEntityToVModel over the same eight properties. A property
        /// added to both types but left out of either method is lost on a round trip.
        /// </summary>
        public static FlagInfo MapVmodelToEntity(FlagInfoVModel vmodel)
        {
            return new FlagInfo
            {
                LangCode = vmodel.LangCode,
                Name = vmodel.Name,
                ImageUrl = vmodel.ImageUrl,
                ImageUrlSmall = vmodel.ImageUrlSmall,
                ImageUrlChecked = vmodel.ImageUrlChecked,
                IsSelected = vmodel.IsSelected,
                IsSourceLang = vmodel.IsSourceLang,
                IsTargetLang = vmodel.IsTargetLang
            };
        }
    }
}
