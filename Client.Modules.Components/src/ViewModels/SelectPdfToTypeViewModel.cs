/*
 * Backs a conversion-options dialog opened through a Prism interaction request, where the user
 * picks a target file type, an optional split count and a secrecy level. The constructor builds
 * the four file-type options and reads the cached shift type to set the PDF and image flags. It
 * also lists the secrecy levels up to the cached level. OK writes the choices into the callback
 * notification, confirms it and ends the interaction, while Cancel only marks it unconfirmed.
 * Notification must be assigned before either command runs.
 */
using Client.Common;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.Modules.Components.Models;
using Client.Service.StaticService;
using StaticService = Client.Service.StaticService;
using SecretLevel = Client.Controls.Base.SecretLevel;
using Core.Model;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Client.Modules.Components.ViewModels
{
    public class SelectPdfToTypeViewModel : ViewModelBase, Prism.Interactivity.InteractionRequest.IInteractionRequestAware
    {
        private ICallBackNotification _notification;
        /// <summary>
        /// 选中文件类型
        /// </summary>
        private KeyValueModel<int, FileTypeV2Model> _fileType;
        /// <summary>
        /// 文件类型集合
        /// </summary>
        private ObservableCollection<KeyValueModel<int, FileTypeV2Model>> _fileTypes;
        private bool _IsImage;
        private bool _IsCheckedSplit;
        private bool _IsPDF;

        private ObservableCollection<LangModel> _Secrets;

        public RelayCommand OKCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        public Action FinishInteraction { get; set; }
        public INotification Notification
        {
            get { return _notification; }
            // The cast means that a notification which is not an ICallBackNotification throws
            // InvalidCastException here.
            set { SetProperty(ref _notification, (ICallBackNotification)value); }
        }
        /// <summary>
        /// 目标类型
        /// </summary>
        public KeyValueModel<int, FileTypeV2Model> FileType { get { return _fileType; } set { _fileType = value; RaisePropertyChanged("FileType"); } }


        public ObservableCollection<KeyValueModel<int, FileTypeV2Model>> FileTypes { get { return _fileTypes; } set { _fileTypes = value; RaisePropertyChanged("FileTypes"); } }
        public bool IsImage
        {
            get => _IsImage;
            set
            {
                _IsImage = value;
                RaisePropertyChanged("IsImage");
            }
        }

        public bool IsCheckedSplit
        {
            get { return _IsCheckedSplit; }
            set { _IsCheckedSplit = value; RaisePropertyChanged("IsCheckedSplit"); }
        }


        public bool IsPDF
        {
            get => _IsPDF;
            set
            {
                _IsPDF = value;
                RaisePropertyChanged("IsPDF");
            }
        }


        public ObservableCollection<LangModel> Secrets
        {
            get => _Secrets;
            set
            {
                _Secrets = value;
                RaisePropertyChanged("Secrets");
            }
        }

        public ICommand ToStartTranslateCommand { get; set; }

        public SelectPdfToTypeViewModel()
        {
            this.Title = Controls.Base.LangHelper.Language.StringLabel_Opration;
            HandleItems();
            // HandleItems has just filled FileTypes, so First cannot fail; OK reads the chosen
            // type from the IsChecked flags, not from this property.
            FileType = FileTypes.First();
            IsCheckedSplit = true;
            // Both flags compare the same cached value, so at most one is true; when the shift
            // type is neither, OK returns only the split count.
            IsPDF = StaticService.CacheService.Current.ShiftType == ShiftType.Pdf;
            IsImage = StaticService.CacheService.Current.ShiftType == ShiftType.Image;

            // Keeps enum members whose numeric value does not exceed the cached level: with a
            // cached level of 2, members valued up to 2 stay and higher ones are dropped.
            var secrets = Enum.GetValues(typeof(SecretLevel)).OfType<SecretLevel>()
                .Where(X => ((short)X) <= StaticService.CacheService.Current.SecretLevel);
            Secrets = new ObservableCollection<LangModel>(secrets.Select(X => new LangModel()
            {
                Name = X.ToString(),
                Tag = X.ToString()
            }));
            // OK is enabled only while some secrecy level is checked, which the offline-version
            // branch of OnOKCommand relies on.
            OKCommand = new RelayCommand(OnOKCommand, (a) => Secrets != null && Secrets.Any(X => X.IsChecked));
            CancelCommand = new RelayCommand(OnCancelCommand);
        }

        private void HandleItems()
        {
            // Keys 0 to 3 follow list order; only Auto starts checked, so OK returns Auto unless
            // the view changes the flags.
            FileTypes = new ObservableCollection<KeyValueModel<int, FileTypeV2Model>>
            {
                new KeyValueModel<int, FileTypeV2Model>(0, new FileTypeV2Model() { FileType = Core.Model.TgtFileTypeForPdfOrImage.Auto, IsChecked = true,Name = LangHelper.Language.StringLabel_ConverterAuto }),
                new KeyValueModel<int, FileTypeV2Model>(1, new FileTypeV2Model() { FileType = Core.Model.TgtFileTypeForPdfOrImage.Docx,IsChecked=false, ImagePath = "/Client.Common;component/Images/Common/WordE.png",Name = LangHelper.Language.StringLabel_ConverterDocx }),
                new KeyValueModel<int, FileTypeV2Model>(2, new FileTypeV2Model() { FileType = Core.Model.TgtFileTypeForPdfOrImage.Xlsx, ImagePath = "/Client.Common;component/Images/Common/ExcelE.png",Name = LangHelper.Language.StringLabel_ConverterXlsx }),
                new KeyValueModel<int, FileTypeV2Model>(3, new FileTypeV2Model() { FileType = Core.Model.TgtFileTypeForPdfOrImage.Pptx,ImagePath = "/Client.Common;component/Images/Common/PPTE.png",Name = LangHelper.Language.StringLabel_ConverterPptx })
            };
        }


        private void OnOKCommand(object obj)
        {
            var fileType = FileTypes.FirstOrDefault(T => T.Value.IsChecked);
            // With splitting off, the parameter is ignored and 0 is sent; with it on, the
            // parameter's text must be an integer, so "3" gives 3 and anything else makes
            // int.Parse throw.
            var splitCount = IsCheckedSplit == false ? 0 : int.Parse(obj.ToString());
            var selection = (fileType, splitCount);
            // The whole pair always goes here, while CallBackItems below carries only the parts
            // that fit the current shift type.
            this._notification.CallBackItem = selection;
            // Image mode sends only the file type, PDF mode sends the file type and the split
            // count, and any other mode sends only the split count.
            if (IsImage)
            {
                this._notification.CallBackItems = new System.Collections.Generic.List<object>()
                {
                    selection.Item1
                };
            }
            else if (IsPDF)
            {
                this._notification.CallBackItems = new System.Collections.Generic.List<object>()
                {
                    selection.Item1,
                    selection.Item2
                };
            }
            else
            {

                this._notification.CallBackItems = new System.Collections.Generic.List<object>()
                {

                    selection.Item2
                };
            }
            //回传保密等级
            if (StaticService.CacheService.Current.IsOffVersion)
            {
                // Only the offline version sends back a secrecy level, and it is the name of the
                // first checked one.
                this._notification.Tag = Secrets.First(x => x.IsChecked).Name;
            }

            this._notification.Confirmed = true;
            this.FinishInteraction?.Invoke();
        }

        private void OnCancelCommand()
        {
            this._notification.Confirmed = false;
            this.FinishInteraction?.Invoke();
        }
    }
}
