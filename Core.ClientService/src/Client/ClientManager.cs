using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Core.ClientService.Model;
using Core.Model;
using NetRpc;

namespace Core.ClientService.Client
{
    /// <summary>
    /// The client's way to the server: Proxy makes single calls, the methods here run the jobs
    /// that take several (sign-in, file uploads, document translation and export).
    /// </summary>
    public static class ClientManager
    {
        private static readonly ClientProxy<IService> Connection = new ClientProxy<IService>(() => Configuration.ServerAddress);

        public static ClientConfiguration Configuration { get; } = new ClientConfiguration();

        public static IService Proxy => Connection.Proxy;

        /// <summary>
        /// Signs in; later calls go in the new session.
        /// </summary>
        public static async Task<LoginResult> LoginAsync(string userName, string password, LoginApp app)
        {
            var result = await Proxy.LoginAsync(userName, password, app);
            Connection.Headers["SessionId"] = result.SessionId;
            Configuration.UserId = result.UserId;
            return result;
        }

        public static Task<List<LanguageTypeItem>> GetUserLanguageTypeListAsync()
        {
            return Proxy.GetUserLanguageTypeList();
        }

        public static Task<List<DomainTypeItem>> GetUserDomainTypesAsync()
        {
            return Proxy.GetUserDomainTypesAsync();
        }

        public static Task SetUserCurrentDomainTypeAsync(int domainType)
        {
            return Proxy.SetUserCurrentDomainTypeAsync(domainType);
        }

        public static Task AddOrUpdateMemoryItemsAsync(ulong domainId, ulong fileLibId, List<MemoryItemForAdd> items)
        {
            return Proxy.AddOrUpdateMemoryItemsAsync(domainId, fileLibId, items);
        }

        public static Task<string> CreateTranslatedEditUrlAsync(ulong fileLibId, string fileName)
        {
            return Proxy.CreateTranslatedEditUrlAsync(fileLibId, fileName);
        }

        public static Task<string> CreateThirdPartyTranslatedEditUrlAsync(ProductType productType, ulong fileLibId, LanguageType? uiLanguage)
        {
            return Proxy.CreateThirdPartyTranslatedEditUrlAsync(productType, fileLibId, uiLanguage);
        }

        /// <summary>
        /// Sends a local file to an e-mail address through the server.
        /// </summary>
        public static async Task ShareTranslateTextsAsync(string filePath, string email)
        {
            await Proxy.ShareFileAsync(await UploadAsync(filePath), email);
        }

        /// <summary>
        /// Imports a file of tab-separated pairs into a memory library (CS_ImportMemoryLibStep:
        /// upload, then the server saves the pairs).
        /// </summary>
        public static async Task ImportMemoryLibAsync(ulong memoryLibId, string srcFullPath)
        {
            await Proxy.ImportFileToMemoryLibAsync(await UploadAsync(srcFullPath), memoryLibId);
        }

        /// <summary>
        /// Translates a document into param.TgtDir and returns the translated file's path. Steps
        /// (CS_MergeTranslateStep): upload and split; for each part, translate it on the server
        /// and download it (a part of a split file is also saved and handed to
        /// splitFileTranslated); merge the parts and download the result.
        /// </summary>
        /// <exception cref="NetRpc.Contract.FaultException{SourceLanguageIsWrongException}">The file is in another language.</exception>
        /// <exception cref="OperationCanceledException">The token was cancelled; the job stops after the step under way.</exception>
        public static async Task<string> MergeTranslateFileAsync(TranslateParam param, Func<StepInfo<CS_MergeTranslateStep>, Task> callback,
            Func<int, Task> splitCount, Func<string, Task> splitFileTranslated, CancellationToken token)
        {
            var step = new Step<CS_MergeTranslateStep>(10, 80, 10, 0);
            var pre = step[CS_MergeTranslateStep.CS_PreTranslateStep];
            pre.Merge(new Step<CS_PreTranslateStep>(50, 50));
            var merge = step[CS_MergeTranslateStep.CS_MergeFileStep];
            merge.Merge(new Step<CS_MergeFileStep>(50, 50));
            token.ThrowIfCancellationRequested();

            var fileId = await UploadAsync(param.SrcFullPath);
            await ReportAsync(callback, pre[CS_PreTranslateStep.ToLocal], token);
            var count = await Proxy.SplitFileAsync(fileId, param);
            await ReportAsync(callback, pre[CS_PreTranslateStep.Split], token);
            if (splitCount != null)
                await splitCount(count);

            var parts = step[CS_MergeTranslateStep.CS_TranslateSteps];
            for (var i = 0; i < count; i++)
                parts.Add(new Step<CS_TranslateStep>(70, 10, 10, 10), null);
            for (var i = 0; i < count; i++)
            {
                var index = i;
                var partPath = await FetchAsync(() => Proxy.TranslatePartAsync(fileId, index), count > 1 ? param.TgtDir : null, parts[i], callback, token);
                if (partPath != null && splitFileTranslated != null)
                    await splitFileTranslated(partPath);
            }

            var mergedId = await Proxy.MergeFilesAsync(fileId);
            await ReportAsync(callback, merge[CS_MergeFileStep.MergeFile], token);
            var path = Save(await Proxy.DownloadFileAsync(mergedId), param.TgtDir);
            await ReportAsync(callback, merge[CS_MergeFileStep.ToClient], token);
            await ReportAsync(callback, step[CS_MergeTranslateStep.Finish], token);
            return path;
        }

        /// <summary>
        /// Builds the translated document of a history file (with the user's edits) and saves it
        /// into tgtDir; returns its path. Steps as in CS_TranslateStep.
        /// </summary>
        public static Task<string> TranslateFileByFileLibId(ulong fileLibId, string tgtDir, bool isBilingual, RunMode runMode, TranslateMode translateMode,
            Func<StepInfo<CS_TranslateStep>, Task> callback, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            return FetchAsync(() => Proxy.ExportFileLibAsync(fileLibId, isBilingual), tgtDir, new Step<CS_TranslateStep>(70, 10, 10, 10), callback, token);
        }

        /// <summary>
        /// Converts a file on the server (see IService.ConvertFileAsync) into tgtDir and returns the
        /// converted file's path. Steps (CS_PdfConvertStep): upload and convert on the server
        /// (TS_PdfConvertStep), download, save.
        /// </summary>
        public static async Task<string> PdfConvertAsync(string srcFullPath, string tgtDir, TgtFileTypeForPdfOrImage tgtType,
            Func<StepInfo<CS_PdfConvertStep>, Task> callback, CancellationToken token)
        {
            var step = new Step<CS_PdfConvertStep>(70, 10, 10, 10);
            var server = step[CS_PdfConvertStep.TS_PdfConvertStep];
            server.Merge(new Step<TS_PdfConvertStep>(20, 70, 10));
            token.ThrowIfCancellationRequested();

            var fileId = await UploadAsync(srcFullPath);
            await ReportAsync(callback, server[TS_PdfConvertStep.ToLocal], token);
            var convertedId = await Proxy.ConvertFileAsync(fileId, tgtType);
            await ReportAsync(callback, server[TS_PdfConvertStep.PdfConvertStep], token);
            await ReportAsync(callback, server[TS_PdfConvertStep.ToFtp], token);
            var file = await Proxy.DownloadFileAsync(convertedId);
            await ReportAsync(callback, step[CS_PdfConvertStep.FtpToLocal], token);
            var path = Save(file, tgtDir);
            await ReportAsync(callback, step[CS_PdfConvertStep.ToClient], token);
            await ReportAsync(callback, step[CS_PdfConvertStep.Finish], token);
            return path;
        }

        /// <summary>
        /// Runs a server job that makes a file, downloads the file and, when tgtDir is given,
        /// saves it there; reports the CS_TranslateStep children of step. Returns the saved path.
        /// </summary>
        private static async Task<string> FetchAsync<T>(Func<Task<string>> serverJob, string tgtDir, Step step, Func<StepInfo<T>, Task> callback, CancellationToken token) where T : Enum
        {
            var fileId = await serverJob();
            await ReportAsync(callback, step[CS_TranslateStep.TS_TranslateStep], token);
            var file = await Proxy.DownloadFileAsync(fileId);
            await ReportAsync(callback, step[CS_TranslateStep.ToLocal], token);
            var path = tgtDir == null ? null : Save(file, tgtDir);
            await ReportAsync(callback, step[CS_TranslateStep.ToClient], token);
            await ReportAsync(callback, step[CS_TranslateStep.Finish], token);
            return path;
        }

        /// <summary>
        /// Marks the step done, tells the caller, and stops the job if the token was cancelled.
        /// </summary>
        private static async Task ReportAsync<T>(Func<StepInfo<T>, Task> callback, Step step, CancellationToken token) where T : Enum
        {
            var info = step.Set(100).To<T>();
            if (callback != null)
                await callback(info);
            token.ThrowIfCancellationRequested();
        }

        private static Task<string> UploadAsync(string path)
        {
            return Proxy.UploadFileAsync(new FileData { Name = Path.GetFileName(path), Content = System.IO.File.ReadAllBytes(path) });
        }

        private static string Save(FileData file, string dir)
        {
            Directory.CreateDirectory(dir);
            var path = Path.Combine(dir, file.Name);
            System.IO.File.WriteAllBytes(path, file.Content);
            return path;
        }
    }
}
