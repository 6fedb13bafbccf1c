/*
 * Copies a menu item's ID, Name, Header, Tag and IsChecked between MenuInfo and MenuInfoVModel.
 * The view model's Items and ActionCommand are not copied: they start null on a mapped view model
 * and are not carried back.
 */
using Client.EntityModels.Menu;

namespace Client.MapModels
{
    public static class MenuInfoMapper
    {
        public static MenuInfoVModel MapEntityToVModel(MenuInfo entity)
        {
            return new MenuInfoVModel { ID = entity.ID, Name = entity.Name, Header = entity.Header, Tag = entity.Tag, IsChecked = entity.IsChecked };
        }

        public static MenuInfo MapVmodelToEntity(MenuInfoVModel vmodel)
        {
            return new MenuInfo { ID = vmodel.ID, Name = vmodel.Name, Header = vmodel.Header, Tag = vmodel.Tag, IsChecked = vmodel.IsChecked };
        }
    }
}
