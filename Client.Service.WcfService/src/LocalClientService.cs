/*
 * Builds, stores and publishes the user's language flags by reconciling the languages the server
 * reports with rows kept through STSHelper in the "FlagInfos" table. Rows are keyed "AllFlags" for
 * the full server list, by the lowercased user name for the user's own list, and "DefaultFlags"
 * for the defaults. GetUserFlags compares these rows and marks exactly one source and one target
 * language. It then trims and filters the list by domain and offline mode and writes mapped view
 * models to CacheService.Current.Flags. Most save and default methods write a row and refresh that
 * same cache only when the write succeeds.
 */
using Client.Common;
using Client.EntityModels.Login;
using Client.EntityModels.Menu;
using Client.MapModels;
using Client.Service.StaticService;
using Core.ClientService.Client;
using Lib.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Client.Service.WcfService
{
    public partial class LocalClientService : Client.Common.ViewModel.ViewModelBase
    {
        /// <summary>
        /// Runs on a thread-pool task and throws if the server returns no languages. The result is
        /// capped at 12 flags, then filtered by HandleSepicalFlags, so it can hold fewer.
        /// </summary>
        public Task<List<FlagInfo>> GetUserFlags()
        {
            return Task.Run(async () =>
            {
                Log.Info("GetUserLanguageTypeListAsync->Start!");
                List<string> userLangCodes = new List<string>();
                var result = await this.ExecuteRequestTask(ClientManager.GetUserLanguageTypeListAsync(), "GetUserLanguageTypeListAsync");
                if (result == null || result.Count == 0)
                {
                    throw new Exception("User languages error！From server!");
                }
                // Server entries are reduced to their values as strings, and these become the
                // LangCode keys compared against the stored rows below.
                userLangCodes = result.Select(x => { return x.Value.ToString(); }).ToList();
                Log.Info("GetUserLanguageTypeListAsync->End! Count:"+userLangCodes.Count);
                // The user's configuration supplies the preferred source and target codes, which
                // are used when a source or target is picked below.
                var vmodel = new LocalClientService().GetUserConfiguration((Y, K) => { return Y == CacheService.Current.User.UserName.ToLower(); });
                var allsavedflags = Client.Common.Base.STSHelper.FindRecord<string, List<FlagInfo>>("FlagInfos", (Y, K) => { return "AllFlags" == Y; });
                var rets = Client.Common.Base.STSHelper.FindRecord<string, List<FlagInfo>>("FlagInfos", (Y, K) => { return CacheService.Current.User.UserName.ToLower() == Y; });
                // The stored rows are reused only when "AllFlags" holds exactly the server's codes
                // (same count, each code found on both sides) and the user has a row. For example,
                // server [a,b,c] against stored [a,b] fails on count, so the list is rebuilt from
                // the server.
                if (allsavedflags != null && allsavedflags.All(x => userLangCodes.Any(y => y == x.LangCode)) && allsavedflags.Count == userLangCodes.Count && userLangCodes.All(x => allsavedflags.Any(y => y.LangCode == x)) && rets != null)
                {
                    // This keeps the "AllFlags" entries whose code is in the user's list. A count
                    // that differs from the user's list means the user row holds codes that are no
                    // longer in the full set, or holds duplicates.
                    var remains = allsavedflags.Where(x => rets.Any(y => y.LangCode == x.LangCode)).ToList();
                    if (remains.Count != rets.Count)
                    {
                        // The user's list is replaced with every server language, and the
                        // configured source and target are kept where they still exist.
                        var sourceCode = vmodel.SoureLangCode;
                        var targetCode = vmodel.TargetLangCode;
                        Log.Info("Different flags！reset to current flags from server！");
                        rets = userLangCodes.Select((flag) => {
                            return new FlagInfo
                            {
                                ImageUrlSmall = flag.ToImagePath(ImagePathType.Small),
                                ImageUrlChecked = flag.ToImagePath(ImagePathType.Selected),
                                ImageUrl = flag.ToImagePath(ImagePathType.Normal),
                                LangCode = flag
                            };
                        }).ToList();
                        // If the saved source language is gone, the first flag that is not the
                        // current target becomes the source, and sourceCode is updated so the target
                        // pick below avoids it.
                        if (rets.FirstOrDefault(t => sourceCode == t.LangCode) == null)
                        {
                            // SkipWhile only skips a leading run, so this takes the first element
                            // unless that element is the target; First throws if every remaining
                            // flag matches targetCode.
                            rets.SkipWhile(X => X.LangCode == targetCode).First().IsSourceLang = true;
                            sourceCode = rets.SkipWhile(X => X.LangCode == targetCode).First().LangCode;
                        }
                        else
                        {
                            // This cannot be null, because the check above found a flag with
                            // sourceCode.
                            rets.FirstOrDefault(t => t.LangCode == sourceCode).IsSourceLang = true;
                        }
                        if (rets.FirstOrDefault(t => t.LangCode == targetCode) == null)
                        {
                            // SkipWhile skips only a leading run that matches sourceCode, so the
                            // flag picked here never equals the source. For example, [en,zs,fr]
                            // with source en picks zs.
                            rets.SkipWhile(X => X.LangCode == sourceCode).First().IsTargetLang = true;
                        }
                        else
                        {
                            rets.FirstOrDefault(t => t.LangCode == targetCode).IsTargetLang = true;
                        }
                        // Only the user row is rewritten here, because "AllFlags" already matches
                        // the server.
                        Client.Common.Base.STSHelper.SetRow<string, List<FlagInfo>>("FlagInfos", CacheService.Current.User.UserName.ToLower(), rets);
                    }
                    else if (rets != null)
                    {
                        // Existing marks are cleared first so that only one source and one target
                        // remain. The re-marked list is returned but not saved.
                        rets.ForEach(X => {
                            X.IsTargetLang = X.IsSourceLang = false;
                        });
                        var sourceCode = vmodel.SoureLangCode;
                        var targetCode = vmodel.TargetLangCode;
                        if (rets.FirstOrDefault(t => t.LangCode == sourceCode) == null)
                        {
                            rets.SkipWhile(X => X.LangCode == targetCode).First().IsSourceLang = true;
                            sourceCode = rets.SkipWhile(X => X.LangCode == targetCode).First().LangCode;
                        }
                        else
                        {
                            rets.FirstOrDefault(t => t.LangCode == sourceCode).IsSourceLang = true;
                        }
                        if (rets.FirstOrDefault(t => t.LangCode == targetCode) == null)
                        {
                            rets.SkipWhile(X => X.LangCode == sourceCode).First().IsTargetLang = true;
                        }
                        else
                        {
                            rets.FirstOrDefault(t => t.LangCode == targetCode).IsTargetLang = true;
                        }
                    }
                    else
                    {
                        rets = userLangCodes.Select((flag) => {
                            return new FlagInfo
                            {
                                ImageUrlSmall = flag.ToImagePath(ImagePathType.Small),
                                ImageUrlChecked = flag.ToImagePath(ImagePathType.Selected),
                                ImageUrl = flag.ToImagePath(ImagePathType.Normal),
                                LangCode = flag
                            };
                        }).ToList();
                        // At least two languages are needed, because Skip(1).First() throws on a
                        // single one.
                        rets.First().IsSourceLang = true;
                        rets.Skip(1).First().IsTargetLang = true;
                        Client.Common.Base.STSHelper.SetRow<string, List<FlagInfo>>("FlagInfos", "AllFlags", rets);
                    }
                }
                else
                {
                    // When the server list differs or the user has no row, the flags are rebuilt
                    // from the server and saved as "AllFlags" only. For example, [en,zs] makes en
                    // the source and zs the target. The user row is left untouched.
                    rets = userLangCodes.Select((flag) =>
                    {
                        return new FlagInfo
                        {
                            ImageUrlSmall = flag.ToImagePath(ImagePathType.Small),
                            ImageUrlChecked = flag.ToImagePath(ImagePathType.Selected),
                            ImageUrl = flag.ToImagePath(ImagePathType.Normal),
                            LangCode = flag
                        };
                    }).ToList();
                    rets.First().IsSourceLang = true;
                    rets.Skip(1).First().IsTargetLang = true;
                    Client.Common.Base.STSHelper.SetRow<string, List<FlagInfo>>("FlagInfos", "AllFlags", rets);
                }
                // The cap is applied before the domain and offline filters, so a language past the
                // twelfth is dropped even if the filters would keep it.
                rets = rets.Take(12).ToList();
                rets = HandleSepicalFlags(CacheService.Current.DomainType, rets);
                // The cache receives view-model copies made by FlagInfoMapper, not the returned
                // entity list.
                CacheService.Current.Flags = rets.Select(t => FlagInfoMapper.MapEntityToVModel(t)).ToList();
                return rets;
            });
        }

        /// <summary>
        /// Returns true only when a non-empty "AllFlags" row holds a different number of entries
        /// than the names of Core.Model.LanguageType. In that case the stored list is passed to
        /// HandleSetAllFlags first. A missing or empty row returns false.
        /// </summary>
        public bool IsFlagsChanged()
        {
            var allsavedflags = Client.Common.Base.STSHelper.FindRecord<string, List<FlagInfo>>("FlagInfos", (Y, K) => { return "AllFlags" == Y; });
            if(allsavedflags ==null || allsavedflags.Count == 0)
            {
                return false;
            }
            var langnames = Enum.GetNames(typeof(Core.Model.LanguageType));
            if(allsavedflags.Count!=langnames.Count())
            {
                HandleSetAllFlags(allsavedflags, true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// This changes the caller's list in place and returns that same reference. For OffVersion
        /// it removes the first menu tagged "langsetting" and the first tagged "chat".
        /// Tag.ToString() is called on every menu it scans.
        /// </summary>
        List<MenuInfo> HandleSepicalMenus(Core.Model.DomainType domainType, List<MenuInfo> allMenus)
        {
            var menus = allMenus;
            if (domainType == Core.Model.DomainType.OffVersion)
            {
                if(allMenus.FirstOrDefault(t=>t.Tag.ToString()== "langsetting")!=null)
                {
                    allMenus.Remove(allMenus.FirstOrDefault(t => t.Tag.ToString() == "langsetting"));
                }
                if (allMenus.FirstOrDefault(t => t.Tag.ToString() == "chat") != null)
                {
                    allMenus.Remove(allMenus.FirstOrDefault(t => t.Tag.ToString() == "chat"));
                }
                menus = allMenus;
            }
            else
            {
                menus = allMenus;
            }
            return menus;
        }

        /// <summary>
        /// The "Bo" and "Ug" domains keep only "zs" plus the domain's own code, and other domains
        /// drop "undefined". For example, "Bo" with [zs,bo,en] gives [zs,bo]. The offline filter
        /// and the case-insensitive removal of "ii" then apply in every case.
        /// </summary>
        public List<FlagInfo> HandleSepicalFlags(string domainType, List<FlagInfo> allFlags)
        {
            List<FlagInfo> langs = allFlags;
            switch(domainType)
            {
                case "Bo":
                    langs = allFlags.Where((t)=> { return t.LangCode=="zs"||(t.LangCode== "bo"&& t.LangCode != "undefined"); }).ToList();
                    break;
                case "Ug":
                    langs = allFlags.Where((t) => { return t.LangCode == "zs" || (t.LangCode == "ug" && t.LangCode != "undefined"); }).ToList();
                    break;
                default:
                    langs = allFlags.Where((t)=> { return (t.LangCode != "undefined"); }).ToList();
                    break;
            }

            #region Offline version
            if (CacheService.Current.IsOffVersion)
            {
                // Matching against OffVersionLangCodes is exact and case-sensitive, unlike the
                // "ii" check that follows.
                langs = langs.Where(X => CacheService.Current.OffVersionLangCodes.Contains(X.LangCode)).ToList();
            }
            #endregion
            return langs.Where(T => T.LangCode.ToLower()!="ii").ToList();
        }

        /// <summary>
        /// Sets each flag's Name in place and returns the same list. A null callback sets every
        /// Name to null. A callback that throws leaves that flag's old Name, writes the message to
        /// the console, and lets the loop carry on.
        /// </summary>
        public  List<FlagInfo> FlagInfo4Lang(List<FlagInfo> flags, Func<string, string> GetNameFunc)
        {
            flags.ForEach((flag) => {
                try
                {
                    flag.Name = GetNameFunc?.Invoke(flag.LangCode);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            });
            return flags;
        }

        /// <summary>
        /// Saves the list as the current user's row under the lowercased name. The cache is
        /// replaced only when SetRow reports success.
        /// </summary>
        public Task<bool> SaveUserFlags(List<FlagInfo> flags)
        {
            return Task.Run(() => {
               var isSave = Client.Common.Base.STSHelper.SetRow<string, List<FlagInfo>>("FlagInfos", CacheService.Current.User.UserName.ToLower(), flags);
                if (isSave)
                {
                    CacheService.Current.Flags = flags.Select(T => FlagInfoMapper.MapEntityToVModel(T)).ToList();
                }
                return isSave;
            });
        }

        /// <summary>
        /// Behaves the same as SaveUserFlags, using the same key and the same cache update.
        /// </summary>
        public Task<bool> SaveUserLanguages(List<FlagInfo> flags)
        {
            return Task.Run(() =>
            {
                var isSave = Client.Common.Base.STSHelper.SetRow<string, List<FlagInfo>>("FlagInfos", CacheService.Current.User.UserName.ToLower(), flags);
                if (isSave)
                {
                    CacheService.Current.Flags = flags.Select(T => FlagInfoMapper.MapEntityToVModel(T)).ToList();
                }
                return isSave;
            });
        }

        /// <summary>
        /// When the user has no row, it saves the defaults under the user key and reads the row
        /// back. It blocks on .Result inside the task. It returns null if there is still no row.
        /// </summary>
        public Task<List<FlagInfo>> GetUserLanguages()
        {
            return Task.Run(() =>
            {
                var rets = Client.Common.Base.STSHelper.FindRecord<string, List<FlagInfo>>("FlagInfos", (Y, K) => { return CacheService.Current.User.UserName.ToLower() == Y; });
                if (rets == null && this.SaveUserFlags(GetDefaultFlags().Result).Result)
                {
                    rets = Client.Common.Base.STSHelper.FindRecord<string, List<FlagInfo>>("FlagInfos", (Y, K) => { return CacheService.Current.User.UserName.ToLower() == Y; });
                }
                return rets;
            });
        }

        /// <summary>
        /// The key is used exactly as given and is not lowercased, unlike the other user-keyed
        /// methods. The global cache is still replaced on success.
        /// </summary>
        public Task<bool> SaveUserFlagsByName(List<FlagInfo> flags, string userName)
        {
            return Task.Run(() => {
                var isSave = Client.Common.Base.STSHelper.SetRow<string, List<FlagInfo>>("FlagInfos", userName, flags);
                if (isSave)
                {
                    CacheService.Current.Flags = flags.Select(T => FlagInfoMapper.MapEntityToVModel(T)).ToList();
                }
                return isSave;
            });
        }

        public Task<bool> SetDefaultFlags()
        {
            return Task.Run(() =>
            {
                // GetAllFlags must yield at least two flags, or the indexers throw. The first flag
                // becomes the source, the second the target, and all flags are marked selected.
                // This method does not touch the cache.
                var rets = this.GetAllFlags().Result.Take(12).ToList();
                rets[0].IsSourceLang = true;
                rets[1].IsTargetLang = true;
                rets.ForEach(flag =>
                {
                    flag.IsSelected = true;
                });
                return Client.Common.Base.STSHelper.SetRow<string, List<FlagInfo>>("FlagInfos", "DefaultFlags", rets);
            });
        }

        /// <summary>
        /// Reads the "DefaultFlags" row and, when one exists, publishes it to the cache.
        /// </summary>
        public Task<List<FlagInfo>> GetDefaultFlags()
        {
            return Task.Run(() =>
            {
                var rets = Client.Common.Base.STSHelper.FindRecord<string, List<FlagInfo>>("FlagInfos", (Y, K) => { return "DefaultFlags" == Y; });
                // The defaults are created on first use and then read back. If creation fails,
                // null is returned and the cached flags stay as they were.
                if (rets == null && this.SetDefaultFlags().Result)
                {
                    rets = Client.Common.Base.STSHelper.FindRecord<string, List<FlagInfo>>("FlagInfos", (Y, K) => { return "DefaultFlags" == Y; });
                }
                if (rets != null)
                {
                    CacheService.Current.Flags = rets.Select(T => FlagInfoMapper.MapEntityToVModel(T)).ToList();
                }
                return rets;
            });
        }
    }
}
