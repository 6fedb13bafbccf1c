/*
 * Shell view model for the converter window. It holds one child view model per page and tracks the
 * current page through ViewEnum. The constructor creates every child once, and GetCurrentViewModel
 * maps a ViewEnum value to its child, so each page keeps its state across switches. LoadedAction
 * must be called after construction: it builds the left menu from the ViewEnum names and
 * subscribes a throttled observer to ViewEnum changes. ChangeViewCommand drives page switches by
 * assigning the clicked menu entry's ViewEnum.
 */
using Client.Base.RelayCommand;
using Client.Common;
using Client.Modules.Components.Enums;
using Client.Modules.Components.LocalHelper;
using Client.Modules.Components.Models;
using Client.Modules.Components.Views.ConverterViews;
using Client.Modules.Components.ViewModels.ConverterViewModels;
using Client.Service.WcfService;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Client.Modules.Components.ViewModels
{
    public class ConverterViewModel : Client.Base.ModelBase.ModelBase
    {

        #region Properties

        private ObservableCollection<FunctionModel> leftMenus;
        public ObservableCollection<FunctionModel> LeftMenus
        {
            get { return leftMenus; }
            set
            {
                leftMenus = value; 
                RaisePropertyChanged("LeftMenus");
            }
        }
        /// <summary>
        /// Non-nullable; until a menu entry is chosen it holds the enum's default value.
        /// </summary>
        private ViewEnum _ViewEnum;

        public ViewEnum ViewEnum
        {
            get { return _ViewEnum; }
            set { _ViewEnum = value; RaisePropertyChanged("ViewEnum"); }
        }
        private bool _IsChanging;

		/// <summary>
		/// Set true and back to false around a single ViewEnum assignment, so bindings see true
		/// only while that change is being raised.
		/// </summary>
		public bool IsChanging
		{
			get { return _IsChanging; }
			set { _IsChanging = value; RaisePropertyChanged("IsChanging"); }
		}

        public CompareViewModel CompareViewModel
        {
            get; set;
        }
        public EditableToNotViewModel EditableToNotViewModel
        {
            get; set;
        }
        public OfficeToPdfViewModel OfficeToPdfViewModel
        {
            get; set;
        }
        public PdfCombinedSplitViewModel PdfCombinedSplitViewModel
        {
            get; set;
        }
        public PdfConvertViewModel PdfConvertViewModel
        {
            get; set;
        }
        public PdfCryptoViewModel PdfCryptoViewModel
        {
            get; set;
        }
        public PdfExtractViewModel PdfExtractViewModel
        {
            get; set;
        }
        public PdfRotateViewModel PdfRotateViewModel
        {
            get; set;
        }
        public WordCombinedSplitViewModel WordCombinedSplitViewModel
        {
            get; set;
        }
        #endregion
        #region Commands

        public ICommand ChangeViewCommand { get; set; }

        #endregion
        #region cotr

        /// <summary>
        /// Commands are created before the child view models. Neither step depends on the other.
        /// </summary>
        public ConverterViewModel()
        {
            InitCommand();
            InitViewModels();
        }
        /// <summary>
        /// One view model for each page.
        /// </summary>
        private void InitViewModels()
        {
            // Each page view model is built exactly once here, and the same instance is returned
            // for its page afterwards.
            PdfConvertViewModel = new PdfConvertViewModel();
            OfficeToPdfViewModel = new OfficeToPdfViewModel();
            PdfCombinedSplitViewModel = new PdfCombinedSplitViewModel();
            EditableToNotViewModel = new EditableToNotViewModel();
            PdfRotateViewModel = new PdfRotateViewModel();
            PdfExtractViewModel = new PdfExtractViewModel();
            PdfCryptoViewModel = new PdfCryptoViewModel();
            CompareViewModel = new CompareViewModel();
            WordCombinedSplitViewModel = new WordCombinedSplitViewModel();
        }
        #endregion
        #region Init

        public void InitCommand()
        {
            // CanExecute is always true. The handler reads model.ViewEnum, so the command
            // parameter must be a non-null FunctionModel.
            ChangeViewCommand = new RelayCommand<FunctionModel>(async model =>
            {
				IsChanging = true;
                ViewEnum = model.ViewEnum;
                IsChanging = false;
            }, obj => true);
        }


        /// <summary>
        /// Any ViewEnum value not listed below falls through to return null.
        /// </summary>
        public object GetCurrentViewModel(ViewEnum viewEnum)
        {
            switch (viewEnum)
            {
                case ViewEnum.PdfConvertView:
                    return PdfConvertViewModel;
                case ViewEnum.OfficeToPdfView:
                    return OfficeToPdfViewModel;
                case ViewEnum.PdfCombinedSplitView:
                    return PdfCombinedSplitViewModel;
                case ViewEnum.EditableToNotView:
                    return EditableToNotViewModel;
                case ViewEnum.PdfRotateView:
                    return PdfRotateViewModel;
                case ViewEnum.PdfExtractView:
                    return PdfExtractViewModel;
                case ViewEnum.PdfCryptoView:
                    return PdfCryptoViewModel;
                case ViewEnum.CompareView:
                    return CompareViewModel;
                case ViewEnum.WordCombinedSplitView:
                    return WordCombinedSplitViewModel;
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Each call replaces LeftMenus and adds another PropertyChanged subscription.
        /// </summary>
        public void LoadedAction()
        {
            InitMenus();
            InitObservables();
        }

        private void InitObservables()
        {
            // Keeps only ViewEnum changes and reads the current value. Throttle emits it after 0.2
            // s without a further change, DistinctUntilChanged drops repeats, and handling moves
            // to the UI dispatcher. For example, picking page A then page B within 0.1 s emits
            // only B, 0.2 s after the second click.
            Observable.FromEventPattern<PropertyChangedEventArgs>(this, "PropertyChanged").Where(a => a.EventArgs.PropertyName == "ViewEnum").Select(_ => ViewEnum).Throttle(TimeSpan.FromSeconds(0.2)).DistinctUntilChanged().ObserveOn(Application.Current.Dispatcher).Subscribe(t =>
            {
            });

        }
        public void InitMenus()
        {
            // GetEnumNames returns the names in the enum's declaration order, and ToEnum turns
            // each name back into a value. This gives one FunctionModel per ViewEnum member, in
            // that order.
            LeftMenus = new ObservableCollection<FunctionModel>(typeof(ViewEnum).GetEnumNames().Select(name =>
            {
                return new { VaEnum = name.ToEnum<ViewEnum>() };
            }).Select(t=>
            {
                return new FunctionModel
                {
                    ViewEnum = t.VaEnum
                };
            }));
            // Only the first entry's IsSelected flag is set. ViewEnum itself is not assigned here.
            var model = LeftMenus.First();
            model.IsSelected = true;
            
        }


        #endregion
    }
}
