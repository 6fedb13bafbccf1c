/*
 * Builds the option lists the memories-and-files view binds to: source and target language
 * filters, date-range presets and bilingual layout choices. GetFlags takes languages from the
 * cache when CacheService.Current.IsOffVersion is set, otherwise from LocalClientService, puts a
 * checked "all" entry first, and selects the first entry of each list. Date presets are created
 * once; later calls only refresh their display names. The bilingual choice matching the cached
 * DoubleLangEnum is selected and checked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Interactivity;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Microsoft.Win32;
using Prism.Interactivity.InteractionRequest;
using Client.Common;
using Core.Model;
using LanguageType = Core.Model.LanguageType;

namespace Client.Modules.Components.ViewModels
{
    public partial class MemoriesAndFilesViewModel : ViewModelBase, IInteractionRequestAware
    {
        #region Props

        private bool IsChangedProVersionFromAddMemory { get; set; }

        #endregion

        #region History

        #region Flags

        /// <summary>
        /// Online, the lists and selections are assigned only after GetAllFlags completes, so
        /// anything reading them before the task finishes sees the earlier values.
        /// </summary>
        private async Task GetFlags(string sourceCode = null, string targetCode = null)
        {
            if (CacheService.Current.IsOffVersion)
            {
                var flags = CacheService.Current.OffVersionLangCodes;
                // Each cached offline code becomes an entry whose Tag is the code and whose Name
                // comes from ToLangString(ToLangType.Data).
                var langs = flags.Select(x => new MenuInfoVModel { Tag = x, Name = x.ToLangString(ToLangType.Data) }).ToList();
                // Inserted at index 0 so that LangLists.First() below selects this all-languages
                // entry by default.
                langs.Insert(0, new MenuInfoVModel { Tag = "", Name = LangHelper.Language.StringCode_All, IsChecked = true });
                LangLists = new ObservableCollection<MenuInfoVModel>(langs);
            }
            else
            {
                var languages = await LocalClientService.GetAllFlags();
                // Runs before the "all" entry is inserted, so FlagInfo4Lang only sees the flags
                // returned by the service.
                LocalClientService.FlagInfo4Lang(languages, str => str.ToLangString(ToLangType.Data));
                languages.Insert(0, new FlagInfo { LangCode = "", Name = LangHelper.Language.StringCode_All, IsSelected = true });
                // Each list gets its own MenuInfoVModel objects from a separate projection, so
                // checking an entry in one list leaves the other unchanged.
                LangLists = new ObservableCollection<MenuInfoVModel>(languages.Clone().Select(flag => new MenuInfoVModel { Tag = flag.LangCode, Name = flag.Name, IsChecked = flag.IsSelected }).ToList());
                LangLists2 = new ObservableCollection<MenuInfoVModel>(languages.Clone().Select(flag => new MenuInfoVModel { Tag = flag.LangCode, Name = flag.Name, IsChecked = flag.IsSelected }).ToList());
            }
            // Offline, this is the only place LangLists2 gets a value: a single checked zs
            // entry, so the target filter offers just that language. Without it,
            // LangLists2.First() below would read whatever list was left from before, or null.
            if (CacheService.Current.IsOffVersion)
            {
                var anotherLang = Core.Model.LanguageType.zs.ToString();
                LangLists2 = new ObservableCollection<MenuInfoVModel>(new List<MenuInfoVModel>
                {
                    new MenuInfoVModel {Tag = anotherLang, Name = anotherLang.ToLangString(ToLangType.Data), IsChecked = true},
                });
            }

            // First() throws on an empty list; here LangLists always starts with "all", and
            // LangLists2 starts with "all" online or holds only zs offline.
            SourceLangCBModel = LangLists.First();
            TargetLangCBModel = LangLists2.First();


            // On repeat calls the existing objects are kept, so checked state and any edited
            // Period range survive. Only names are refreshed, and First() throws if a preset type
            // is missing.
            if (SearchDates != null)
            {
                SearchDates.First(t => t.DateType == Client.MapModels.MemoryDateType.Today).DisplayName = LangHelper.Language.StringLabel_Today;
                SearchDates.First(t => t.DateType == Client.MapModels.MemoryDateType.All).DisplayName = LangHelper.Language.StringLabel_AllTime;
                SearchDates.First(t => t.DateType == Client.MapModels.MemoryDateType.Last7Days).DisplayName = LangHelper.Language.StringCode_Recent7;
            }
            else
            {
                // Bounds come from formatting today's date and parsing it back, so Today covers
                // 00:00:00 to 23:59:59. Last7Days starts seven days back: called on the 10th it
                // spans the 3rd 00:00:00 to the 10th 23:59:59. All has no bounds and starts
                // checked. Period starts as today with an empty name.
                SearchDates = new ObservableCollection<SearchDateVModel>
                {
                    new SearchDateVModel {DisplayName = LangHelper.Language.StringLabel_Today, IsChecked = false,
                        BeginTime = DateTime.Parse(DateTime.Today.ToString("yyyy-MM-dd 00:00:00")),
                        EndTime = DateTime.Parse(DateTime.Today.ToString("yyyy-MM-dd 23:59:59")),
                        DateType = Client.MapModels.MemoryDateType.Today },
                    new SearchDateVModel {DisplayName = LangHelper.Language.StringLabel_AllTime, IsChecked = true, DateType = Client.MapModels.MemoryDateType.All},
                    new SearchDateVModel {DisplayName = LangHelper.Language.StringCode_Recent7, IsChecked = false,
                        BeginTime =  DateTime.Parse(DateTime.Today.AddDays(-7).ToString("yyyy-MM-dd 00:00:00")),
                        EndTime = DateTime.Parse(DateTime.Today.ToString("yyyy-MM-dd 23:59:59")), DateType = Client.MapModels.MemoryDateType.Last7Days},
                    new SearchDateVModel {DisplayName = "", IsChecked = false,
                        BeginTime = DateTime.Parse(DateTime.Today.ToString("yyyy-MM-dd 00:00:00")),
                        EndTime = DateTime.Parse(DateTime.Today.ToString("yyyy-MM-dd 23:59:59")),
                        DateType = Client.MapModels.MemoryDateType.Period},
                };
            }

            #region DoubleLang

            // Rebuilt on every call, so a DoubleLangItem kept from an earlier call is not one of
            // these objects.
            DoubleLangItems = new ObservableCollection<DoubleLangVModel>
            {
                new DoubleLangVModel
                {
                    DoubleLangEnum = DoubleLangEnum.None,
                    Name = LangHelper.Language.StringMenu_EBilingualTypeNone
                },
                new DoubleLangVModel
                {
                    DoubleLangEnum = DoubleLangEnum.CrossParagraphAndSourceFirst,
                    Name = LangHelper.Language.StringMenu_EBilingualTypeCrossParagraphAndSourceFirst
                },
                new DoubleLangVModel
                {
                    DoubleLangEnum = DoubleLangEnum.CrossParagraphAndDestinationFirst,
                    Name = LangHelper.Language.StringMenu_EBilingualTypeCrossParagraphAndDestinationFirst
                },
                new DoubleLangVModel
                {
                    DoubleLangEnum = DoubleLangEnum.CrossPageAndSourceFirst,
                    Name = LangHelper.Language.StringMenu_EBilingualTypeCrossPageAndSourceFirst
                },
                new DoubleLangVModel
                {
                    DoubleLangEnum = DoubleLangEnum.CrossPageAndDestinationFirst,
                    Name = LangHelper.Language.StringMenu_EBilingualTypeCrossPageAndDestinationFirst
                },
            };
            // Any guards Single: if the cached value matches no item, DoubleLangItem keeps its
            // previous value and nothing is checked. Each enum value appears once, so Single
            // cannot find duplicates.
            if (DoubleLangItems.Any(x => x.DoubleLangEnum == CacheService.Current.DoubleLangEnum))
            {
                DoubleLangItem = DoubleLangItems.Single(x => x.DoubleLangEnum == CacheService.Current.DoubleLangEnum);
                DoubleLangItem.IsChecked = true;
            }

            #endregion
        }

        #endregion
        #region Comman

        private List<FileTypeVModel> GetFileTypeModels()
        {
            // Returns the service's list directly, without copying it here.
            return LocalClientService.GetFileTypeModels();
        }

        #endregion
        #endregion
    }
}
