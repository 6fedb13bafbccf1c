using System;
using System.Collections.ObjectModel;
using System.Linq;
using Client.Common.ViewModel;
using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;

namespace Client.Modules.Components.ViewModels
{
    /// <summary>
    /// The options of a document translation (SetTranslateOptionsView): the output of
    /// TranslateModel. Start hands the options to ToTranslateAction.
    /// </summary>
    public class SetTranslateOptionsViewModel : ViewModelBase
    {
        private TranslateModel _translateModel;

        /// <param name="isSingle">The options of one document, not of a batch.</param>
        public SetTranslateOptionsViewModel(bool isSingle)
        {
            IsSingle = isSingle;
            OutputModels = new ObservableCollection<SplitOutputModel>(Enum.GetValues(typeof(SplitOutputType)).Cast<SplitOutputType>()
                .Select(t => new SplitOutputModel { Key = t, Value = t.ToString() }));
            ChangedOutputCommand = new RelayCommand(item =>
            {
                TranslateModel.OutputType = ((SplitOutputModel)item).Key;
                UpdateTranslateOptionsStatus();
            });
        }

        public bool IsSingle { get; }

        public TranslateModel TranslateModel
        {
            get => _translateModel;
            set => SetProperty(ref _translateModel, value);
        }

        public ObservableCollection<SplitOutputModel> OutputModels { get; }

        public RelayCommand ChangedOutputCommand { get; }

        public Action<SetTranslateOptionsViewModel> ToTranslateAction { get; set; }

        /// <summary>
        /// Shows the options of TranslateModel.
        /// </summary>
        public void UpdateTranslateOptionsStatus()
        {
            foreach (var output in OutputModels)
            {
                output.IsChecked = output.Key == TranslateModel.OutputType;
            }
        }
    }
}
