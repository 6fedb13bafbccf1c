using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.ClientService.DataContract;
using Core.ClientService.Model;
using Core.Model;

namespace Core.ClientService.Client
{
    /// <summary>
    /// The server's contract. A call on the user's own data needs the session of a sign-in
    /// (else SessionDoNotExistException). Page indexes start at 0.
    /// </summary>
    public interface IService
    {
        Task<LoginResult> LoginAsync(string userName, string password, LoginApp app);

        Task ChangePasswordAsync(string oldPassword, string newPassword);

        Task<UserWord> GetRemainWordsAsync();

        /// <summary>
        /// The languages of the given user, or of the signed-in user when userName is null.
        /// </summary>
        Task<List<LanguageTypeItem>> GetUserLanguageTypeList(string userName = null);

        Task<LanguageType> GetTranslateTextsLangAsync(string text);

        Task<string> TranslateTextsNoLoginAsync(TranslateTextsParam param);

        Task<List<Domain>> GetDomainsAsync();

        Task<List<DomainTypeItem>> GetUserDomainTypesAsync();

        /// <param name="domainType">The DomainTypeItem.EnumValue to switch to.</param>
        Task SetUserCurrentDomainTypeAsync(int domainType);

        /// <summary>
        /// The memory libraries of the user's current domain edition.
        /// </summary>
        Task<List<MemoryLib>> GetMemoryLibsAsync();

        /// <summary>
        /// Adds a memory library for the domain to the user's current domain edition.
        /// </summary>
        Task AddMemoryLibAsync(ulong domainId);

        Task<PageResult<MemoryItem>> GetMemoryItemsAsync(ulong memoryLibId, string searchText, LanguageType? srcLanguageType, LanguageType? tgtLanguageType,
            DateTime? dateFrom, DateTime? dateTo, int pageIndex, int pageSize, bool? isCreateTimeAsc);

        Task UpdateMemoryItemAsync(ulong memoryItemId, string srcContent, string tgtContent);

        /// <summary>
        /// Adds a sentence pair to a memory library (or gives a pair the library already holds, in
        /// these languages, the new target).
        /// </summary>
        Task AddMemoryItemAsync(ulong memoryLibId, string srcContent, string tgtContent, LanguageType srcLanguageType, LanguageType tgtLanguageType);

        Task DeleteMemoryItemsAsync(List<ulong> ids);

        /// <summary>
        /// Saves pairs of a file into the user's memory library of a domain (GetDomainsAsync) in
        /// the current domain edition, made when there is none, in the file's language pair; a
        /// pair whose source the library already holds gets the new target.
        /// </summary>
        Task AddOrUpdateMemoryItemsAsync(ulong domainId, ulong fileLibId, List<MemoryItemForAdd> items);

        Task<PageResult<File>> GetFileLibsAsync(FileLibParam param);

        Task<List<FileItem>> GetFileItemsAsync(ulong fileLibId);

        Task UpdateFileItemsAsync(List<UpdateFileItem> items);

        Task DeleteFileLibsAsync(List<ulong> ids);

        Task<string> CreateTranslatedEditUrlAsync(ulong fileLibId, string fileName);

        Task<string> CreateThirdPartyTranslatedEditUrlAsync(ProductType productType, ulong fileLibId, LanguageType? uiLanguage);

        Task<string> GetThirdUserInfo(string userName);

        Task<FingerConfig> GetFingerConfig();

        /// <summary>
        /// Stores a file for the jobs below and returns its id.
        /// </summary>
        Task<string> UploadFileAsync(FileData file);

        Task<FileData> DownloadFileAsync(string fileId);

        Task ShareFileAsync(string fileId, string email);

        Task ImportFileToMemoryLibAsync(string fileId, ulong memoryLibId);

        /// <summary>
        /// Checks the file's language (when asked) and splits it into parts; returns their count.
        /// </summary>
        Task<int> SplitFileAsync(string fileId, TranslateParam param);

        /// <summary>
        /// Translates one part of a split file and returns the id of the translated part.
        /// </summary>
        Task<string> TranslatePartAsync(string fileId, int index);

        /// <summary>
        /// Joins the translated parts, keeps the result as a history file and returns its id.
        /// </summary>
        Task<string> MergeFilesAsync(string fileId);

        /// <summary>
        /// Builds the translated document of a history file from its (edited) pairs.
        /// </summary>
        Task<string> ExportFileLibAsync(ulong fileLibId, bool isBilingual);

        /// <summary>
        /// Converts an uploaded file and returns the id of the result: a PDF into tgtType (Auto is
        /// Docx), or an Office document or image into a PDF when tgtType is Pdf.
        /// </summary>
        Task<string> ConvertFileAsync(string fileId, TgtFileTypeForPdfOrImage tgtType);
    }
}
