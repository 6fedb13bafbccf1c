using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;

namespace Client.Modules.Components.ViewModels.ConverterViewModels
{
    /// <summary>
    /// List view for making documents non-editable; it uses only the shared base behaviour.
    /// </summary>
    public class EditableToNotViewModel : BaseListOpreationViewModel<ConvertModel>
    {
        public override ViewEnum? ViewEnum => Enums.ViewEnum.EditableToNotView;

        public EditableToNotViewModel() : base()
        {
        }
    }
}
