/*
 * Implements a source-language picker control that either asks a server which language TransText
 * is in or lets the user pin a fixed language. Each time AutoCheckType is set, the mode is saved
 * under a local key, and Init restores it during construction. Assigning Langs picks a starting
 * language, and assigning TransText re-runs detection in AutoCheck mode. SetDisplayCommand
 * switches modes from the UI. The SelectedModel change callback sends each new selection to
 * SetTextCheckLang or SetAutoCheckLang depending on the mode, and the setters of AutoCheckLang and
 * CheckLang rewrite DisplayName to match.
 */
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.Modules.Components.Models;
using Client.Modules.LoginV2.ViewModels;
using Client.Service.WcfService;
using Core.ClientService.Client;
using Core.Model;
using Prism.Modularity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Contexts;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Client.Common;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// The two picker modes: AutoCheck detects the language of TransText, and TextCode keeps a
    /// language the user chose. The member name is what gets stored and later read back by
    /// Enum.Parse, so renaming a member makes stored values fail to parse.
    /// </summary>
    public enum AutoCheckType
    {
        AutoCheck,
        TextCode,
    }

    /// <summary>
    /// AutoCheckView.xaml 的交互逻辑
    /// </summary>
    public partial class AutoCheckView : UserControl, INotifyPropertyChanged
    {


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Notifies bindings for the plain CLR properties; the dependency properties notify WPF on
        /// their own.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public string TransText
        {
            get { return (string)GetValue(TransTextProperty); }
            set { SetValue(TransTextProperty, value); }
        }
        /// <summary>
        /// A non-null new text triggers detection, but only in AutoCheck mode; in TextCode mode the
        /// pinned language stays. The callback is an async lambda, so detection finishes after
        /// SetValue has already returned.
        /// </summary>
        public static readonly DependencyProperty TransTextProperty = DependencyProperty.Register("TransText",
               typeof(string), typeof(AutoCheckView), new PropertyMetadata(null, async (s, e) =>
               {
                   var view = s as AutoCheckView;
                   if (view != null)
                   {
                       var newvalue = e.NewValue as string;
                       if (newvalue != null && view.AutoCheckType == AutoCheckType.AutoCheck)
                       {
                           await view.GetAutoCheckLangFromServer();
                       }

                   }
               }));


        public FlagModel TargetLang
        {
            get { return (FlagModel)GetValue(TargetLangProperty); }
            set { SetValue(TargetLangProperty, value); }
        }
        public static readonly DependencyProperty TargetLangProperty = DependencyProperty.Register("TargetLang",
               typeof(FlagModel), typeof(AutoCheckView), new PropertyMetadata(null, (s, e) =>
               {
                   var view = s as AutoCheckView;
                   if (view != null)
                   {
                       var newvalue = e.NewValue as FlagModel;
                   }
               }));





        #region 自动识别 文本代码


        /// <summary>
        /// Fetches the user's language list through ExecuteRequestTask and maps each entry's Value
        /// to a FlagModel whose Name is the localized label from ToLangString. An empty list counts
        /// as a failure and throws instead of returning an empty result.
        /// </summary>
        public async Task<List<FlagModel>> GetUserFlagsWithAll()
        {
            var list = await this.ExecuteRequestTask(ClientManager.Proxy.GetUserLanguageTypeList(null), "GetUserLanguageTypeList");
            if (list.Any())
                return list.Select(x => new FlagModel()
                {
                    LangCode = x.Value,
                    Name = GetFlagNameWithLangCode(x.Value)
                }).ToList();
            else
            {
                throw new Exception("GetUserLanguageTypeList Error!");
            }
        }
        public string GetFlagNameWithLangCode(string code)
        {
            return code.ToLangString();
        }



        /// <summary>
        /// Every assignment, even of the same value, writes the mode's name to local storage, so
        /// the last mode survives a restart and Init reads it back. This setter raises no change
        /// notification.
        /// </summary>
        public AutoCheckType AutoCheckType
        {
            get { return _AutoCheckType; }
            set
            {
                _AutoCheckType = value;
                //保存当前本地状态
                LocalClientService.SetDicStrsTableData("TextTranslateAutoCheckSourceLangType", value.ToString());
            }
        }

        /// <summary>
        /// Applies a detected language, or null before detection. SelectedModel is cleared first so
        /// that assigning the same object again still counts as a change and fires the
        /// SelectedModel callback.
        /// </summary>
        public void SetAutoCheckLang(FlagModel flagModel)
        {
            AutoCheckLang = flagModel;
            // AutoCheckModel stands for the automatic option and is marked checked whatever
            // language was found, so it must already exist (Init creates it).
            AutoCheckModel.IsSourceChecked = true;
            SelectedModel = null;
            SelectedModel = AutoCheckLang;
        }

        /// <summary>
        /// Applies a pinned language. When SelectedModel actually changes, its callback in TextCode
        /// mode calls back here once more, and that second assignment of the same object fires no
        /// callback, which ends the cycle.
        /// </summary>
        public void SetTextCheckLang(FlagModel flagModel)
        {
            CheckLang = flagModel;
            if (CheckLang != null)
            {
                CheckLang.IsSourceChecked = true;
            }
            SelectedModel = CheckLang;
        }

        private FlagModel _AutoCheckLang;

        public FlagModel AutoCheckLang
        {
            get
            {
                return _AutoCheckLang;
            }
            set
            {
                _AutoCheckLang = value;
                // The label shows the detected language only in AutoCheck mode. For example,
                // detecting a language named English gives the auto-detect text followed by
                // (English), and null gives the bare auto-detect text.
                if (AutoCheckType == AutoCheckType.AutoCheck)
                {

                    if (value != null)
                    {
                        DisplayName = $"{LangHelper.Language.StringView_AutoDetective}({value.Name})";
                    }
                    else
                    {
                        DisplayName = $"{LangHelper.Language.StringView_AutoDetective}";
                    }
                }
                RaisePropertyChanged(nameof(AutoCheckLang));
            }
        }
        private FlagModel _CheckLang;
        public FlagModel CheckLang
        {
            get
            {
                return _CheckLang;
            }
            set
            {
                _CheckLang = value;
                // In TextCode mode the label is just the chosen language's name; a null value
                // leaves the previous label in place.
                if (AutoCheckType == AutoCheckType.TextCode)
                {

                    if (value != null)
                    {
                        DisplayName = $"{value.Name}";
                    }
                }
                RaisePropertyChanged(nameof(CheckLang));
            }
        }

        public ObservableCollection<FlagModel> Langs
        {
            get { return (ObservableCollection<FlagModel>)GetValue(LangsProperty); }
            set { SetValue(LangsProperty, value); }
        }
        /// <summary>
        /// Only replacing the whole collection, not adding items to it, picks the starting
        /// selection through SetLangs; a null collection is ignored.
        /// </summary>
        public static readonly DependencyProperty LangsProperty = DependencyProperty.Register("Langs",
               typeof(ObservableCollection<FlagModel>), typeof(AutoCheckView), new PropertyMetadata(null, async (s, e) =>
               {
                   var view = s as AutoCheckView;
                   if (view != null)
                   {
                       var newvalue = e.NewValue as ObservableCollection<FlagModel>;
                       if (newvalue != null)
                       {
                           await view.SetLangs();
                       }
                   }
               }));

        FlagModel _AutoCheckModel;
        public FlagModel AutoCheckModel
        {
            get { return _AutoCheckModel; }
            set { _AutoCheckModel = value; RaisePropertyChanged(); }
        }


        /// <summary>
        /// Cleared by SetDisplayCommand after each choice.
        /// </summary>
        private bool _IsTGChecked;

        public bool IsTGChecked
        {
            get { return _IsTGChecked; }
            set { _IsTGChecked = value; RaisePropertyChanged(); }
        }



        public RelayCommand SetDisplayCommand { get; set; }
        private string _DisplayName;
        public string DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; RaisePropertyChanged(); }
        }
        /// <summary>
        /// Runs once from the constructor. With no stored mode it defaults to AutoCheck; a stored
        /// name that is not a member of AutoCheckType makes Enum.Parse throw.
        /// </summary>
        private async void Init()
        {
            AutoCheckModel = new FlagModel();
            var lasttype = LocalClientService.GetDicStrsTableData("TextTranslateAutoCheckSourceLangType", null);
            if (string.IsNullOrEmpty(lasttype))
            {
                AutoCheckType = AutoCheckType.AutoCheck;
            }
            else
            {
                AutoCheckType = (AutoCheckType)Enum.Parse(typeof(AutoCheckType), lasttype);
            }


        }

        /// <summary>
        /// Resolves the remembered source language code against Langs. It falls back to the first
        /// entry when nothing is stored or the stored code is not in the list. Langs must not be
        /// empty, because First throws on an empty collection.
        /// </summary>
        private async Task SetLangs()
        {
            var sourcetextlangcode = LocalClientService.GetDicStrsTableData("SourceTextLangCode", null);
            FlagModel _SourceLang = null;
            if (string.IsNullOrEmpty(sourcetextlangcode))
            {
                _SourceLang = Langs.First();
            }
            else if (Langs.Any(x => x.LangCode == sourcetextlangcode))
            {
                _SourceLang = Langs.First(x => x.LangCode == sourcetextlangcode);
            }
            else
            {
                _SourceLang = Langs.First();
            }
            // AutoCheck mode starts with no detected language, and TextCode mode selects and marks
            // the resolved language.
            switch (AutoCheckType)
            {
                case AutoCheckType.AutoCheck:
                    SelectedModel = null;
                    SetAutoCheckLang(null);
                    break;
                case AutoCheckType.TextCode:
                    SetTextCheckLang(_SourceLang);
                    _SourceLang.IsSourceChecked = true;
                    break;
                default:
                    break;
            }

        }

        public bool IsInDesignMode(Control control)
        {
            return DesignerProperties.GetIsInDesignMode(control);
        }
        /// <summary>
        /// Reset to false after each run of SetDisplayCommand.
        /// </summary>
        public bool IsSetDisplay { get; set; }
        public AutoCheckView()
        {
            InitializeComponent();
            // In the designer the constructor stops here, so no storage read, DataContext or
            // command is set up.
            if (IsInDesignMode(this)) return;
            // The XAML binds directly to this control's own properties.
            this.DataContext = this;
            Init();
            // Once SetDisplay has finished, including any server round trip, the command resets
            // IsSetDisplay and clears IsTGChecked.
            SetDisplayCommand = new RelayCommand(async obj =>
            {
                await SetDisplay(obj);
                IsSetDisplay = false;
                IsTGChecked = false;
            });

        }

        /// <summary>
        /// A FlagModel argument means the user pinned that language: the mode becomes TextCode and
        /// its code is stored as the remembered source language. Any other argument, including
        /// null, returns to AutoCheck and runs detection on the current text.
        /// </summary>
        private async Task SetDisplay(object obj)
        {
            var model = obj as FlagModel;
            if (model != null)
            {
                AutoCheckType = AutoCheckType.TextCode;
                LocalClientService.SetDicStrsTableData("SourceTextLangCode", model.LangCode);
                SetTextCheckLang(model);
            }
            else
            {
                AutoCheckType = AutoCheckType.AutoCheck;
                await GetAutoCheckLangFromServer();
            }
        }

        /// <summary>
        /// Empty text resets the detected language to none. Otherwise the server's LanguageType
        /// name is matched against each entry's lowercased LangCode. A name that matches no entry
        /// only writes a console message and leaves the previous detection in place.
        /// </summary>
        public async Task GetAutoCheckLangFromServer()
        {
            if (!string.IsNullOrEmpty(TransText))
            {
                LanguageType sourcelangfromserver = await this.ExecuteRequestTask(ClientManager.Proxy.GetTranslateTextsLangAsync(TransText), "GetTranslateTextsLangAsync");
                // The text hello, in any letter case, is always treated as English, whatever the
                // server answered.
                if (TransText.ToLower() == "hello")
                {
                    sourcelangfromserver = LanguageType.en;
                }
                if (Langs.Any(X => X.LangCode.ToLower() == sourcelangfromserver.ToString()))
                {
                    FlagModel _SourceLang = Langs.FirstOrDefault(X => X.LangCode.ToLower() == sourcelangfromserver.ToString().ToLower());
                    if (_SourceLang != null)
                    {
                      
                        SetAutoCheckLang(_SourceLang);
                        // A source detected in the target language moves the target away from it.
                        if (TargetLang!=null && _SourceLang.LangCode == TargetLang.LangCode)
                        {
                            // For example, with source and target both at de, the target moves to
                            // en; with both at en, it moves to zs. If Langs has no entry with that
                            // code, FirstOrDefault makes TargetLang null.
                            if (_SourceLang.LangCode != "en")
                            {
                                TargetLang = Langs.FirstOrDefault(x => x.LangCode == "en");
                            }
                            else if (_SourceLang.LangCode !="zs")
                            {
                                TargetLang = Langs.FirstOrDefault(x => x.LangCode == "zs");
                            }
                            else
                            {
                                TargetLang = Langs.FirstOrDefault(x => x.LangCode == _SourceLang.LangCode);
                            }
                        }
                    }
                }
                else
                {
                    Console.WriteLine("Detect error Translate!");
                }

            }
            else
            {
                SetAutoCheckLang(null);
            }
        }
        /// <summary>
        /// A one-shot flag that the SelectedModel callback reads and then clears; it defaults to
        /// false.
        /// </summary>
        public bool IsFromMain
        {
            get { return (bool)GetValue(IsFromMainProperty); }
            set { SetValue(IsFromMainProperty, value); }
        }

        #region 原生属性
        private AutoCheckType _AutoCheckType;
        public static readonly DependencyProperty IsFromMainProperty =
            DependencyProperty.Register("IsFromMain", typeof(bool), typeof(AutoCheckView), new PropertyMetadata(false));

        public FlagModel SelectedModel
        {
            get { return (FlagModel)GetValue(SelectedModelProperty); }
            set { SetValue(SelectedModelProperty, value); }
        }
        /// <summary>
        /// Routes each selection from the list and ignores null. In TextCode mode the selection
        /// becomes the pinned language. In AutoCheck mode, a selection made while IsFromMain is set
        /// is applied once as a pinned language, without switching the mode, and IsFromMain is
        /// cleared. Otherwise, empty text resets the detected language to null.
        /// </summary>
        public static readonly DependencyProperty SelectedModelProperty =
            DependencyProperty.Register("SelectedModel", typeof(FlagModel), typeof(AutoCheckView), new PropertyMetadata(null, async (s, e) =>
            {
                var view = s as AutoCheckView;
                if (view != null)
                {
                    var newvalue = e.NewValue as FlagModel;
                    if (newvalue != null)
                    {
                        var isset = view.IsSetDisplay;
                        if (view.AutoCheckType == AutoCheckType.TextCode)
                        {
                            view.SetTextCheckLang(newvalue);
                            return;
                        }
                        else
                        {
                            if (view.IsFromMain == true)
                            {
                                view.IsFromMain = false;
                                view.SetTextCheckLang(newvalue);
                                return;
                            }
                            if (string.IsNullOrEmpty(view.TransText))
                            {
                                view.SetAutoCheckLang(null);
                            }
                            // SetAutoCheckLang hands its own language back here; applying it again
                            // would call the two into each other without end.
                            else if (newvalue != view.AutoCheckLang)
                            {
                                view.SetAutoCheckLang(newvalue);
                            }
                        }
                    }
                }
            }));
        #endregion


        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
           
        }

        private void RadioButton_Click_1(object sender, RoutedEventArgs e)
        {
            tg.IsChecked = false;
        }
    }
    #endregion
}
