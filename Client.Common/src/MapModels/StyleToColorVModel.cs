using System.Collections.Generic;
using Client.Base.ModelBase;

namespace Client.MapModels
{
    /// <summary>
    /// A theme style (such as "Normal") with the colours it offers.
    /// </summary>
    public class StyleToColorVModel : ModelBase
    {
        private bool _isChecked;

        public string Name { get; set; }
        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }
        public List<PaletteModelVModel> ColorNames { get; set; } = new List<PaletteModelVModel>();
    }
}
