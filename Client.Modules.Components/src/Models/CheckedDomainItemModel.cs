/*
 * Pairs a LevelModel with a plain check flag, without change notifications.
 */
namespace Client.Modules.Components.Models
{
    /// <summary>
    /// 域checkedModel
    /// </summary>
    public class CheckedDomainItemModel
    {
        public LevelModel Model { get; set; }
        public bool IsChecked { get; set; }
    }
}
