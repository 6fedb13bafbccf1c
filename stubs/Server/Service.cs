// Stand-in for the product's server: implements the client's contract on data kept in memory.
// Translation, language detection, sign-in and file conversion are plain stand-ins computed from
// their input.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;
using Core.ClientService.Client;
using Core.ClientService.DataContract;
using Core.ClientService.Model;
using Core.Model;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using NetRpc;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using PdfSharp.Snippets.Font;
using File = Core.ClientService.Model.File;
using L = Core.Model.LanguageType;
using S = DocumentFormat.OpenXml.Spreadsheet;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Server
{
    /// <summary>
    /// Users come from the settings; memory libraries, their pairs, history files and uploaded
    /// files live in memory. A translation is the text marked with the target language
    /// ("[en] text"); a language is detected by the script most of the letters are written in.
    /// Documents are translated paragraph by paragraph (see Read).
    /// </summary>
    public class Service : IService
    {
        /// <summary>
        /// A text page counts LinesPerPage lines; a file is split into parts of the pages the user
        /// chose, else of AutoSplitPages pages.
        /// </summary>
        private const int LinesPerPage = 50;
        private const int AutoSplitPages = 20;

        /// <summary>
        /// Converted PDF pages keep this margin (points) around their lines.
        /// </summary>
        private const double PageMargin = 50;

        private static readonly string[] ImageTypes = { ".jpg", ".jpeg", ".jfif", ".png", ".bmp", ".gif", ".tif", ".tiff" };

        private static readonly string[] OfficeTypes = { ".docx", ".xlsx", ".pptx" };

        /// <summary>
        /// The namespace prefixes of the Office Open XML written here as text.
        /// </summary>
        private const string Ns = "xmlns:a='http://schemas.openxmlformats.org/drawingml/2006/main' xmlns:r='http://schemas.openxmlformats.org/officeDocument/2006/relationships' "
            + "xmlns:p='http://schemas.openxmlformats.org/presentationml/2006/main' xmlns:w='http://schemas.openxmlformats.org/wordprocessingml/2006/main' "
            + "xmlns:wp='http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing' xmlns:pic='http://schemas.openxmlformats.org/drawingml/2006/picture' "
            + "xmlns:xdr='http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing'";

        private const string Fill = "<a:solidFill><a:schemeClr val='phClr'/></a:solidFill>";

        /// <summary>
        /// The plainest theme a PowerPoint deck's slide master needs: black and white, Arial.
        /// </summary>
        private static readonly string Theme = $"<a:theme {Ns} name='Plain'><a:themeElements><a:clrScheme name='Plain'>"
            + string.Concat("dk1 lt1 dk2 lt2 accent1 accent2 accent3 accent4 accent5 accent6 hlink folHlink".Split(' ').Select(c => $"<a:{c}><a:srgbClr val='{(c.StartsWith("lt") ? "FFFFFF" : "000000")}'/></a:{c}>"))
            + "</a:clrScheme><a:fontScheme name='Plain'>" + string.Concat(new[] { "major", "minor" }.Select(f => $"<a:{f}Font><a:latin typeface='Arial'/><a:ea typeface=''/><a:cs typeface=''/></a:{f}Font>"))
            + "</a:fontScheme><a:fmtScheme name='Plain'>" + string.Concat(new[] { "fillStyleLst", "lnStyleLst", "effectStyleLst", "bgFillStyleLst" }.Select(l => $"<a:{l}>"
                + string.Concat(Enumerable.Repeat(l == "lnStyleLst" ? $"<a:ln>{Fill}</a:ln>" : l == "effectStyleLst" ? "<a:effectStyle><a:effectLst/></a:effectStyle>" : Fill, 3)) + $"</a:{l}>"))
            + "</a:fmtScheme></a:themeElements></a:theme>";

        private static readonly L[] Latin = { L.en, L.fr, L.de, L.es, L.pt, L.it, L.vi, L.fi, L.ms, L.tr, L.id, L.pl, L.nl, L.no, L.cs, L.da };

        /// <summary>
        /// Letter ranges and the languages written in them; the first language stands for the
        /// script when detected.
        /// </summary>
        private static readonly (char From, char To, L[] Langs)[] Scripts =
        {
            ('A', 'Z', Latin), ('a', 'z', Latin), ('\u00C0', '\u024F', Latin),
            ('\u4E00', '\u9FFF', new[] { L.zs, L.zt }), ('\u3040', '\u30FF', new[] { L.ja }), ('\uAC00', '\uD7AF', new[] { L.ko }),
            ('\u0400', '\u04FF', new[] { L.ru, L.bg, L.sr, L.be, L.mn }), ('\u0600', '\u06FF', new[] { L.ar, L.fa, L.ug, L.ur }),
            ('\u0590', '\u05FF', new[] { L.he }), ('\u0370', '\u03FF', new[] { L.el }), ('\u0E00', '\u0E7F', new[] { L.th }),
            ('\u0E80', '\u0EFF', new[] { L.lo }), ('\u0F00', '\u0FFF', new[] { L.bo }), ('\u0900', '\u097F', new[] { L.hi }),
            ('\u1000', '\u109F', new[] { L.my }), ('\u1780', '\u17FF', new[] { L.km }), ('\u0B80', '\u0BFF', new[] { L.ta }),
            ('\uA000', '\uA4CF', new[] { L.ii })
        };

        private readonly ServerSettings _settings;
        private readonly string _address;
        private readonly Dictionary<string, Account> _sessions = new Dictionary<string, Account>();
        private readonly Dictionary<string, FileData> _files = new Dictionary<string, FileData>();
        private readonly Dictionary<string, Job> _jobs = new Dictionary<string, Job>();
        private readonly List<MemoryLibRecord> _memoryLibs = new List<MemoryLibRecord>();
        private readonly List<MemoryItemRecord> _memoryItems = new List<MemoryItemRecord>();
        private readonly List<FileRecord> _fileLibs = new List<FileRecord>();
        private ulong _lastId;

        /// <summary>
        /// Converted PDFs are written in fonts the PDFsharp package carries, on any system.
        /// </summary>
        static Service()
        {
            GlobalFontSettings.FontResolver = new FailsafeFontResolver();
        }

        /// <param name="address">The server's own address, the base of the edit links.</param>
        public Service(ServerSettings settings, string address)
        {
            _settings = settings;
            _address = address;
            settings.Accounts.ForEach(a => a.Id = NextId());
        }

        private Account User => _sessions.TryGetValue(RpcContext.Headers["SessionId"] ?? "", out var user) ? user : throw new SessionDoNotExistException();

        public async Task<LoginResult> LoginAsync(string userName, string password, LoginApp app)
        {
            var user = _settings.Accounts.FirstOrDefault(a => string.Equals(a.UserName, userName, StringComparison.OrdinalIgnoreCase) && a.Password == password)
                ?? throw new PasswordIsWrongException();
            var session = Guid.NewGuid().ToString("N");
            _sessions[session] = user;
            return new LoginResult { SessionId = session, UserId = user.Id, UserName = user.UserName, DomainType = user.DomainType, CurrentDomainType = user.CurrentDomainType.ToString() };
        }

        public async Task ChangePasswordAsync(string oldPassword, string newPassword)
        {
            var user = User;
            if (user.Password != oldPassword)
                throw new PasswordIsWrongException();
            if (!Regex.IsMatch(newPassword ?? "", @"^[A-Za-z0-9~!@#$%^&*()_+=?<>]{6,16}$"))
                throw new PasswordRuleException();
            user.Password = newPassword;
        }

        public async Task<UserWord> GetRemainWordsAsync()
        {
            return new UserWord { RemainWords = User.RemainWords, DateDue = User.DateDue };
        }

        public async Task<List<LanguageTypeItem>> GetUserLanguageTypeList(string userName = null)
        {
            var user = userName == null ? User : _settings.Accounts.Single(a => a.UserName == userName);
            return user.Languages.Select(l => new LanguageTypeItem { Name = l.ToString(), Value = l.ToString() }).ToList();
        }

        public async Task<L> GetTranslateTextsLangAsync(string text)
        {
            return Detect(text);
        }

        public async Task<string> TranslateTextsNoLoginAsync(TranslateTextsParam param)
        {
            return string.Join("\n", Lines(param.SrcContent).Select(l => Layout(l, Translate(l, param.TgtLanguageType), param.EBilingualType)));
        }

        public async Task<List<Domain>> GetDomainsAsync()
        {
            return ServerDomains().Select(d => new Domain { Id = (ulong)d + 1, Content = d.GetDescription() }).ToList();
        }

        /// <summary>
        /// The server's domains: DomainType from OffVersion on names the client's own editions. A
        /// domain's id is its DomainType plus one, as the client takes the id 0 for no choice.
        /// </summary>
        private static IEnumerable<DomainType> ServerDomains()
        {
            return Enum.GetValues(typeof(DomainType)).Cast<DomainType>().Where(d => d < DomainType.OffVersion);
        }

        public async Task<List<DomainTypeItem>> GetUserDomainTypesAsync()
        {
            return ServerDomains()
                .Select(d => new DomainTypeItem { Id = (ulong)d + 1, Code = d.ToString(), Content = d.GetDescription(), EnumValue = (int)d }).ToList();
        }

        public async Task SetUserCurrentDomainTypeAsync(int domainType)
        {
            if (!Enum.IsDefined(typeof(DomainType), domainType))
                throw new ArgumentOutOfRangeException(nameof(domainType));
            User.CurrentDomainType = (DomainType)domainType;
        }

        public async Task<List<MemoryLib>> GetMemoryLibsAsync()
        {
            var user = User;
            return _memoryLibs.Where(l => l.UserId == user.Id && l.Domain == user.CurrentDomainType).Select(l => new MemoryLib
            {
                Id = l.Id,
                Name = l.Name,
                Directions = _memoryItems.Where(i => i.LibId == l.Id).GroupBy(i => new { i.SrcLanguageType, i.TgtLanguageType })
                    .Select(g => new MemoryLibDirection { SrcLanguageType = g.Key.SrcLanguageType, TgtLanguageType = g.Key.TgtLanguageType, Count = g.Count() }).ToList()
            }).ToList();
        }

        public async Task AddMemoryLibAsync(ulong domainId)
        {
            AddMemoryLib(User, domainId);
        }

        public async Task<PageResult<MemoryItem>> GetMemoryItemsAsync(ulong memoryLibId, string searchText, L? srcLanguageType, L? tgtLanguageType,
            DateTime? dateFrom, DateTime? dateTo, int pageIndex, int pageSize, bool? isCreateTimeAsc)
        {
            var lib = MemoryLibOf(memoryLibId);
            var items = _memoryItems.Where(i => i.LibId == lib.Id
                && (string.IsNullOrEmpty(searchText) || i.SrcContent.Contains(searchText) || i.TgtContent.Contains(searchText))
                && (srcLanguageType == null || i.SrcLanguageType == srcLanguageType) && (tgtLanguageType == null || i.TgtLanguageType == tgtLanguageType)
                && (dateFrom == null || i.CreateTime >= dateFrom) && (dateTo == null || i.CreateTime <= dateTo));
            return Page<MemoryItem>(Sort(items, isCreateTimeAsc ?? false, i => i.CreateTime), pageIndex, pageSize);
        }

        public async Task UpdateMemoryItemAsync(ulong memoryItemId, string srcContent, string tgtContent)
        {
            var item = _memoryItems.Single(i => i.Id == memoryItemId && MemoryLibOf(i.LibId) != null);
            item.SrcContent = srcContent;
            item.TgtContent = tgtContent;
        }

        public async Task AddMemoryItemAsync(ulong memoryLibId, string srcContent, string tgtContent, L srcLanguageType, L tgtLanguageType)
        {
            AddOrUpdate(MemoryLibOf(memoryLibId), srcContent, tgtContent, srcLanguageType, tgtLanguageType);
        }

        public async Task DeleteMemoryItemsAsync(List<ulong> ids)
        {
            var user = User;
            _memoryItems.RemoveAll(i => ids.Contains(i.Id) && _memoryLibs.Any(l => l.Id == i.LibId && l.UserId == user.Id));
        }

        /// <param name="domainId">0 (the client chose none) stands for the standard edition.</param>
        public async Task AddOrUpdateMemoryItemsAsync(ulong domainId, ulong fileLibId, List<MemoryItemForAdd> items)
        {
            var user = User;
            domainId = Math.Max(domainId, (ulong)DomainType.Normal + 1);
            var lib = _memoryLibs.FirstOrDefault(l => l.UserId == user.Id && l.Domain == user.CurrentDomainType && l.DomainId == domainId) ?? AddMemoryLib(user, domainId);
            var file = FileLibOf(fileLibId);
            file.MemoryLibId = (long)lib.Id;
            file.MemeryCount += items.Count(i => AddOrUpdate(lib, i.SrcContent, i.TgtContent, file.SrcLanguage, file.TgtLanguages[0]));
            file.MatchExpcient = Math.Min(1, (double)file.MemeryCount / Math.Max(1, file.Items.Count));
            file.MatchFactor = Math.Round(file.MatchExpcient * 100, 1);
        }

        public async Task<PageResult<File>> GetFileLibsAsync(FileLibParam param)
        {
            var user = User;
            var filter = param.FilterParam ?? new FileLibFilterParam();
            var order = param.OrderParam ?? new FileLibOrderParam();
            var files = _fileLibs.Where(f => f.CreateUser == user.Id
                && (string.IsNullOrEmpty(filter.Name) || f.Name.IndexOf(filter.Name, StringComparison.OrdinalIgnoreCase) >= 0)
                && (filter.FileTypes == null || !filter.FileTypes.Any() || filter.FileTypes.Contains(f.FileType))
                && (filter.SecretLevels == null || !filter.SecretLevels.Any() || filter.SecretLevels.Contains(f.SecretLevel)));
            var sorted = Sort(files, order.IsCreateTimeAsc, f => f.CreateTime) ?? Sort(files, order.IsFileNameAsc, f => f.Name)
                ?? Sort(files, order.IsMemoryCountAsc, f => f.MemeryCount) ?? Sort(files, order.IsSrcLanguageAsc, f => f.SrcLanguage)
                ?? Sort(files, order.IsSecretLevelAsc, f => f.SecretLevel) ?? Sort(files, false, f => f.CreateTime);
            return Page<File>(sorted, param.PageIndex, param.PageSize);
        }

        public async Task<List<FileItem>> GetFileItemsAsync(ulong fileLibId)
        {
            return FileLibOf(fileLibId).Items;
        }

        public async Task UpdateFileItemsAsync(List<UpdateFileItem> items)
        {
            var user = User;
            var own = _fileLibs.Where(f => f.CreateUser == user.Id).SelectMany(f => f.Items).ToList();
            items.ForEach(u => own.Single(i => i.Id == u.Id).TgtContent = u.TgtContent);
        }

        public async Task DeleteFileLibsAsync(List<ulong> ids)
        {
            var user = User;
            _fileLibs.RemoveAll(f => f.CreateUser == user.Id && ids.Contains(f.Id));
        }

        public async Task<string> CreateTranslatedEditUrlAsync(ulong fileLibId, string fileName)
        {
            return $"{_address}edit/{FileLibOf(fileLibId).Id}?name={Uri.EscapeDataString(fileName ?? "")}";
        }

        public async Task<string> CreateThirdPartyTranslatedEditUrlAsync(ProductType productType, ulong fileLibId, L? uiLanguage)
        {
            return $"{_address}edit/{FileLibOf(fileLibId).Id}?product={productType}&lang={uiLanguage}";
        }

        public async Task<string> GetThirdUserInfo(string userName)
        {
            return _settings.Accounts.FirstOrDefault(a => a.UserName == userName)?.UserName;
        }

        public async Task<FingerConfig> GetFingerConfig()
        {
            return _settings.FingerConfig;
        }

        public async Task<string> UploadFileAsync(FileData file)
        {
            return Keep(file);
        }

        public async Task<FileData> DownloadFileAsync(string fileId)
        {
            return _files[fileId];
        }

        /// <summary>
        /// The stand-in has no mail host: it writes the mail on its console.
        /// </summary>
        public async Task ShareFileAsync(string fileId, string email)
        {
            Console.WriteLine($"Mail from {User.UserName} to {email}: {_files[fileId].Name}");
        }

        /// <summary>
        /// Reads "source TAB target" lines; each column's language is detected.
        /// </summary>
        public async Task ImportFileToMemoryLibAsync(string fileId, ulong memoryLibId)
        {
            var lib = MemoryLibOf(memoryLibId);
            var pairs = Lines(Text(_files[fileId])).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToList();
            var src = Detect(string.Concat(pairs.Select(p => p[0])));
            var tgt = Detect(string.Concat(pairs.Select(p => p[1])));
            pairs.ForEach(p => AddOrUpdate(lib, p[0], p[1], src, tgt));
        }

        /// <exception cref="SourceLanguageIsWrongException">Detection was asked for and the text is
        /// written in a script the given language does not use.</exception>
        public async Task<int> SplitFileAsync(string fileId, TranslateParam param)
        {
            var file = _files[fileId];
            var lines = Read(file);
            var detected = Detect(string.Concat(lines));
            if (param.IsDetectSrcLanguage && detected != L.undefined && !Scripts.Any(s => s.Langs.Contains(detected) && s.Langs.Contains(param.SrcLanguageType)))
                throw new SourceLanguageIsWrongException { DetectedLanguageType = detected };
            var size = (param.SplitPages ?? AutoSplitPages) * LinesPerPage;
            var parts = Enumerable.Range(0, Math.Max(1, (lines.Count + size - 1) / size)).Select(i => lines.Skip(i * size).Take(size).ToList()).ToList();
            _jobs[fileId] = new Job { User = User, File = file, Param = param, Parts = parts };
            return parts.Count;
        }

        /// <summary>
        /// The part's file is the document holding the part's paragraphs translated, and no other.
        /// </summary>
        public async Task<string> TranslatePartAsync(string fileId, int index)
        {
            var job = _jobs[fileId];
            var tgt = job.Param.TgtLanguageType;
            var part = Enumerable.Range(job.Parts.Take(index).Sum(p => p.Count), job.Parts[index].Count).ToList();
            var next = 0;
            return Keep(Write(job.File, TargetName(job.File.Name, tgt, $"_{index + 1}"),
                l => part.Contains(next++) ? Layout(l, Translate(l, tgt), job.Param.BilingualType) : null, job.Param.TgtFileTypeForPdfOrImage));
        }

        /// <summary>
        /// Also counts the source's characters off the user's remaining words.
        /// </summary>
        public async Task<string> MergeFilesAsync(string fileId)
        {
            var job = _jobs[fileId];
            var tgt = job.Param.TgtLanguageType;
            var lines = job.Parts.SelectMany(p => p).ToList();
            Enum.TryParse(Path.GetExtension(job.File.Name).TrimStart('.'), true, out FileType fileType);
            _fileLibs.Add(new FileRecord
            {
                Id = NextId(),
                Name = job.File.Name,
                CreateTime = DateTime.Now,
                FileType = fileType,
                SrcLanguage = job.Param.SrcLanguageType,
                TgtLanguages = new List<L> { tgt },
                CreateUser = job.User.Id,
                Source = job.File,
                TgtType = job.Param.TgtFileTypeForPdfOrImage,
                Items = lines.Where(l => !string.IsNullOrWhiteSpace(l)).Select(l => new FileItem { Id = NextId(), SrcContent = l, TgtContent = Translate(l, tgt), EngineType = TranslateEngineType.Undefined }).ToList()
            });
            job.User.RemainWords = Math.Max(0, job.User.RemainWords - lines.Sum(l => l.Length));
            _jobs.Remove(fileId);
            return Keep(Write(job.File, TargetName(job.File.Name, tgt, ""), l => Layout(l, Translate(l, tgt), job.Param.BilingualType), job.Param.TgtFileTypeForPdfOrImage));
        }

        public async Task<string> ExportFileLibAsync(ulong fileLibId, bool isBilingual)
        {
            var file = FileLibOf(fileLibId);
            var type = isBilingual ? EBilingualType.CrossParagraphAndSourceFirst : EBilingualType.None;
            var next = 0;
            return Keep(Write(file.Source, TargetName(file.Name, file.TgtLanguages[0], ""),
                l => string.IsNullOrWhiteSpace(l) ? l : Layout(file.Items[next].SrcContent, file.Items[next++].TgtContent, type), file.TgtType));
        }

        /// <summary>
        /// An Office Open XML document becomes a PDF of its paragraphs' lines, a picture a PDF page
        /// holding it. A PDF's pages, or a picture alone, become a Word document, a PowerPoint deck
        /// or an Excel workbook (see Office); the stand-in reads no text from pictures.
        /// </summary>
        public async Task<string> ConvertFileAsync(string fileId, TgtFileTypeForPdfOrImage tgtType)
        {
            var file = _files[fileId];
            var picture = Picture(file);
            if (tgtType != TgtFileTypeForPdfOrImage.Pdf)
            {
                return Keep(Office(file.Name, picture == null ? Pages(file) : new List<List<string>> { null }, picture, tgtType));
            }
            var stream = new MemoryStream();
            ToPdf(picture ?? file).Save(stream);
            return Keep(new FileData { Name = Path.ChangeExtension(file.Name, ".pdf"), Content = stream.ToArray() });
        }

        /// <summary>
        /// The pages a browser opens (the edit link, the About window's web frame and the chat
        /// address): "/" names the server and its editions, "chat" the users signed in,
        /// "edit/<id>" a history file and its pairs as stored; null for any other address.
        /// </summary>
        public string Page(Uri url)
        {
            var path = url.AbsolutePath.Trim('/');
            if (path == "")
                return Html($"Translation server stand-in at {_address}", "<h2>Editions</h2><ul>" + string.Concat(ServerDomains().Select(d => $"<li>{WebUtility.HtmlEncode(d.GetDescription())}</li>")) + "</ul>");
            if (path == "chat")
                return Html("Chat", "<p>Signed in:</p><ul>" + string.Concat(_sessions.Values.Distinct().Select(a => $"<li>{WebUtility.HtmlEncode(a.UserName)}</li>")) + "</ul>");
            var file = path.StartsWith("edit/") && ulong.TryParse(path.Substring(5), out var id) ? _fileLibs.FirstOrDefault(f => f.Id == id) : null;
            return file == null ? null : Html(file.Name, "<table>" + string.Concat(file.Items.Select(i => $"<tr><td>{WebUtility.HtmlEncode(i.SrcContent)}</td><td>{WebUtility.HtmlEncode(i.TgtContent)}</td></tr>")) + "</table>");
        }

        private ulong NextId()
        {
            return ++_lastId;
        }

        private MemoryLibRecord MemoryLibOf(ulong id)
        {
            var user = User;
            return _memoryLibs.Single(l => l.Id == id && l.UserId == user.Id);
        }

        private MemoryLibRecord AddMemoryLib(Account user, ulong domainId)
        {
            var lib = new MemoryLibRecord { Id = NextId(), Name = ((DomainType)(domainId - 1)).GetDescription(), UserId = user.Id, Domain = user.CurrentDomainType, DomainId = domainId };
            _memoryLibs.Add(lib);
            return lib;
        }

        private FileRecord FileLibOf(ulong id)
        {
            var user = User;
            return _fileLibs.Single(f => f.Id == id && f.CreateUser == user.Id);
        }

        /// <summary>
        /// Gives a pair the library already holds (same languages and source) the new target;
        /// adds it otherwise and returns true.
        /// </summary>
        private bool AddOrUpdate(MemoryLibRecord lib, string src, string tgt, L srcLanguage, L tgtLanguage)
        {
            var item = _memoryItems.FirstOrDefault(i => i.LibId == lib.Id && i.SrcLanguageType == srcLanguage && i.TgtLanguageType == tgtLanguage && i.SrcContent == src);
            if (item != null)
            {
                item.TgtContent = tgt;
                return false;
            }
            _memoryItems.Add(new MemoryItemRecord { Id = NextId(), LibId = lib.Id, SrcContent = src, TgtContent = tgt, SrcLanguageType = srcLanguage, TgtLanguageType = tgtLanguage, CreateTime = DateTimeOffset.Now });
            return true;
        }

        private string Keep(FileData file)
        {
            var id = NextId().ToString();
            _files[id] = file;
            return id;
        }

        private static string Text(FileData file)
        {
            if (file.Content.Contains((byte)0))
                throw new NotSupportedException($"{file.Name} is not supported by the stand-in server: it reads no binary file (an old .doc, .xls or .ppt document, a picture) as text.");
            return Encoding.UTF8.GetString(file.Content).TrimStart('\uFEFF');
        }

        /// <summary>
        /// The paragraphs a document is translated by, in order: the lines of a plain-text file,
        /// the paragraphs and strings of an Office Open XML document (see Paragraphs), the lines
        /// of a PDF's pages (see Pages).
        /// </summary>
        private static List<string> Read(FileData file)
        {
            var type = Path.GetExtension(file.Name).ToLowerInvariant();
            return OfficeTypes.Contains(type) ? Paragraphs(file) : type == ".pdf" ? Pages(file).SelectMany(p => p).ToList() : Lines(Text(file));
        }

        /// <summary>
        /// The document written again with each paragraph of Read replaced by map's answer (null
        /// leaves it out): text as text, an Office Open XML document in place, a PDF's pages as
        /// tgtType asks (see Office).
        /// </summary>
        private static FileData Write(FileData file, string name, Func<string, string> map, TgtFileTypeForPdfOrImage tgtType)
        {
            var type = Path.GetExtension(file.Name).ToLowerInvariant();
            if (OfficeTypes.Contains(type))
                return new FileData { Name = name, Content = InPlace(file, map) };
            if (type != ".pdf")
                return new FileData { Name = name, Content = Encoding.UTF8.GetBytes(string.Join("\n", Lines(Text(file)).Select(map).Where(l => l != null))) };
            var pages = Pages(file).Select(p => p.Select(map).Where(l => l != null).SelectMany(Lines).ToList()).ToList();
            return Office(name, pages, null, tgtType);
        }

        /// <summary>
        /// The file if it is a picture, a TIFF or GIF one re-encoded as PNG (PDFsharp reads neither);
        /// null for any other file.
        /// </summary>
        private static FileData Picture(FileData file)
        {
            var type = Path.GetExtension(file.Name).ToLowerInvariant();
            if (!type.StartsWith(".tif") && type != ".gif")
                return ImageTypes.Contains(type) ? file : null;
            using (var image = Image.FromStream(new MemoryStream(file.Content)))
            using (var png = new MemoryStream())
            {
                image.Save(png, ImageFormat.Png);
                return new FileData { Name = Path.ChangeExtension(file.Name, ".png"), Content = png.ToArray() };
            }
        }

        private static PdfDocument ToPdf(FileData file)
        {
            if (!ImageTypes.Contains(Path.GetExtension(file.Name).ToLowerInvariant()))
                return ToPdf(Paragraphs(file));
            var pdf = new PdfDocument();
            var page = pdf.AddPage();
            var image = XImage.FromStream(new MemoryStream(file.Content));
            page.Width = XUnit.FromPoint(image.PointWidth);
            page.Height = XUnit.FromPoint(image.PointHeight);
            using (var graphics = XGraphics.FromPdfPage(page))
                graphics.DrawImage(image, 0, 0);
            return pdf;
        }

        private static PdfDocument ToPdf(IEnumerable<string> paragraphs)
        {
            var pdf = new PdfDocument();
            var page = pdf.AddPage();
            var font = new XFont("Arial", 11);
            var lines = XGraphics.FromPdfPage(page);
            double y = PageMargin;
            foreach (var paragraph in paragraphs)
            {
                if (y > page.Height.Point - PageMargin)
                {
                    lines.Dispose();
                    lines = XGraphics.FromPdfPage(page = pdf.AddPage());
                    y = PageMargin;
                }
                lines.DrawString(paragraph, font, XBrushes.Black, PageMargin, y);
                y += font.Height * 1.5;
            }
            lines.Dispose();
            return pdf;
        }

        /// <summary>
        /// The text of each paragraph (w:p, a:p) or shared or inline string (si, is) of an Office
        /// Open XML document (docx, xlsx, pptx), part after part.
        /// </summary>
        private static List<string> Paragraphs(FileData file)
        {
            using (var zip = new ZipArchive(new MemoryStream(file.Content)))
                return zip.Entries.Where(e => e.FullName.EndsWith(".xml")).SelectMany(e => ParagraphsOf(XDocument.Load(e.Open()))
                    .Select(p => string.Concat(TextsOf(p).Select(t => t.Value)))).ToList();
        }

        private static IEnumerable<XElement> ParagraphsOf(XDocument part)
        {
            return part.Descendants().Where(IsParagraph);
        }

        private static bool IsParagraph(XElement element)
        {
            return element.Name.LocalName == "p" || element.Name.LocalName == "si" || element.Name.LocalName == "is";
        }

        /// <summary>
        /// The paragraph's own texts, not those of the paragraphs nested in it (a Word text box's).
        /// </summary>
        private static List<XElement> TextsOf(XElement paragraph)
        {
            return paragraph.Descendants().Where(t => t.Name.LocalName == "t" && t.Ancestors().First(IsParagraph) == paragraph).ToList();
        }

        /// <summary>
        /// The Office Open XML document with the text of each of its Paragraphs replaced by map's
        /// answer (null empties it), held in the paragraph's first text; each further line of the
        /// answer (a bilingual layout's) goes into a copy of the paragraph after it, or stays a
        /// line of a string.
        /// </summary>
        private static byte[] InPlace(FileData file, Func<string, string> map)
        {
            var stream = new MemoryStream();
            stream.Write(file.Content, 0, file.Content.Length);
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Update, true))
            {
                foreach (var entry in zip.Entries.Where(e => e.FullName.EndsWith(".xml")).ToList())
                {
                    using (var part = entry.Open())
                    {
                        var xml = XDocument.Load(part, LoadOptions.PreserveWhitespace);
                        foreach (var paragraph in ParagraphsOf(xml).ToList())
                        {
                            var text = map(string.Concat(TextsOf(paragraph).Select(t => t.Value))) ?? "";
                            var lines = paragraph.Name.LocalName == "p" ? text.Split('\n') : new[] { text };
                            foreach (var line in lines.Skip(1).Reverse())
                            {
                                var copy = new XElement(paragraph);
                                paragraph.AddAfterSelf(copy);
                                SetText(copy, line);
                            }
                            SetText(paragraph, lines[0]);
                        }
                        part.SetLength(0);
                        xml.Save(part, SaveOptions.DisableFormatting);
                    }
                }
            }
            return stream.ToArray();
        }

        private static void SetText(XElement paragraph, string text)
        {
            var texts = TextsOf(paragraph);
            texts.ForEach(t => t.Value = t == texts[0] ? text : "");
        }

        /// <summary>
        /// The lines of each page of a PDF, a line being the text one operator of the page's
        /// content shows.
        /// </summary>
        private static List<List<string>> Pages(FileData file)
        {
            using (var pdf = PdfReader.Open(new MemoryStream(file.Content), PdfDocumentOpenMode.Import))
                return pdf.Pages.Cast<PdfPage>().Select(page => ContentReader.ReadContent(page).Select(op => string.Concat(Strings(op))).Where(l => l.Length > 0).ToList()).ToList();
        }

        /// <summary>
        /// Pages of lines (a null page holds the picture) as a Word document (Auto, Docx: a
        /// paragraph of each page, its lines broken), a PowerPoint deck (Pptx: a slide of each page),
        /// an Excel workbook (Xlsx: a sheet of each page, a row of each line) or a PNG picture
        /// (Image: the lines of each page below those of the page before).
        /// </summary>
        private static FileData Office(string name, List<List<string>> pages, FileData picture, TgtFileTypeForPdfOrImage tgtType)
        {
            var stream = new MemoryStream();
            if (tgtType == TgtFileTypeForPdfOrImage.Auto || tgtType == TgtFileTypeForPdfOrImage.Docx)
                ToDocx(stream, pages, picture);
            else if (tgtType == TgtFileTypeForPdfOrImage.Pptx)
                ToPptx(stream, pages, picture);
            else if (tgtType == TgtFileTypeForPdfOrImage.Xlsx)
                ToXlsx(stream, pages, picture);
            else if (tgtType == TgtFileTypeForPdfOrImage.Image)
                ToPng(stream, pages);
            else
                throw new NotSupportedException($"The stand-in server does not convert into {tgtType}.");
            var type = tgtType == TgtFileTypeForPdfOrImage.Auto ? "docx" : tgtType == TgtFileTypeForPdfOrImage.Image ? "png" : tgtType.ToString().ToLowerInvariant();
            return new FileData { Name = Path.ChangeExtension(name, "." + type), Content = stream.ToArray() };
        }

        /// <summary>
        /// The pages of lines as one picture: each page an A4 page at 72 dpi (taller when its lines
        /// need it), its lines drawn from its top margin down.
        /// </summary>
        private static void ToPng(Stream stream, List<List<string>> pages)
        {
            using (var font = new Font("Arial", 11))
            {
                var line = font.Height * 1.5;
                var heights = pages.Select(page => Math.Max(842, (int)(2 * PageMargin + page.Count * line))).ToList();
                using (var picture = new Bitmap(595, heights.Sum()))
                using (var graphics = Graphics.FromImage(picture))
                {
                    graphics.Clear(Color.White);
                    for (int i = 0, top = 0; i < pages.Count; top += heights[i++])
                        for (var j = 0; j < pages[i].Count; j++)
                            graphics.DrawString(pages[i][j], font, Brushes.Black, (float)PageMargin, (float)(top + PageMargin + j * line));
                    picture.Save(stream, ImageFormat.Png);
                }
            }
        }

        private static void ToDocx(Stream stream, List<List<string>> pages, FileData picture)
        {
            using (var docx = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document))
            {
                var main = docx.AddMainDocumentPart();
                main.Document = new W.Document(new W.Body(pages.Select(page => page == null
                    ? new W.Paragraph($"<w:p {Ns}><w:r><w:drawing><wp:inline><wp:extent {Extent(picture)}/><wp:docPr id='1' name='Picture'/><a:graphic>"
                        + $"<a:graphicData uri='http://schemas.openxmlformats.org/drawingml/2006/picture'>{Pic(main, picture, "pic")}</a:graphicData></a:graphic></wp:inline></w:drawing></w:r></w:p>")
                    : new W.Paragraph(page.Select((line, i) => new W.Run(new OpenXmlElement[] { new W.Break(), new W.Text(line) }.Skip(i == 0 ? 1 : 0)))))));
            }
        }

        private static void ToPptx(Stream stream, List<List<string>> pages, FileData picture)
        {
            using (var pptx = PresentationDocument.Create(stream, PresentationDocumentType.Presentation))
            {
                var presentation = pptx.AddPresentationPart();
                var master = presentation.AddNewPart<SlideMasterPart>();
                var layout = master.AddNewPart<SlideLayoutPart>();
                layout.AddPart(master);
                Feed(presentation.AddPart(master.AddNewPart<ThemePart>()), Theme);
                Feed(layout, $"<p:sldLayout {Ns}>{Shapes("")}</p:sldLayout>");
                Feed(master, $"<p:sldMaster {Ns}>{Shapes("")}<p:clrMap bg1='lt1' tx1='dk1' bg2='lt2' tx2='dk2' accent1='accent1' accent2='accent2' accent3='accent3' accent4='accent4' "
                    + $"accent5='accent5' accent6='accent6' hlink='hlink' folHlink='folHlink'/><p:sldLayoutIdLst><p:sldLayoutId id='2147483649' r:id='{master.GetIdOfPart(layout)}'/></p:sldLayoutIdLst></p:sldMaster>");
                var slides = pages.Select((page, i) =>
                {
                    var slide = presentation.AddNewPart<SlidePart>();
                    slide.AddPart(layout);
                    Feed(slide, $"<p:sld {Ns}>" + Shapes(page == null ? Pic(slide, picture, "p", "<p:nvPr/>")
                        : "<p:sp><p:nvSpPr><p:cNvPr id='2' name='Text'/><p:cNvSpPr txBox='1'/><p:nvPr/></p:nvSpPr><p:spPr><a:xfrm><a:off x='457200' y='457200'/><a:ext cx='8229600' cy='5943600'/></a:xfrm>"
                        + "<a:prstGeom prst='rect'><a:avLst/></a:prstGeom></p:spPr><p:txBody><a:bodyPr/><a:lstStyle/>"
                        + string.Concat(page.DefaultIfEmpty("").Select(line => $"<a:p><a:r><a:t>{SecurityElement.Escape(line)}</a:t></a:r></a:p>")) + "</p:txBody></p:sp>") + "</p:sld>");
                    return $"<p:sldId id='{256 + i}' r:id='{presentation.GetIdOfPart(slide)}'/>";
                }).ToList();
                Feed(presentation, $"<p:presentation {Ns}><p:sldMasterIdLst><p:sldMasterId id='2147483648' r:id='{presentation.GetIdOfPart(master)}'/></p:sldMasterIdLst>"
                    + $"<p:sldIdLst>{string.Concat(slides)}</p:sldIdLst><p:sldSz cx='9144000' cy='6858000'/><p:notesSz cx='6858000' cy='9144000'/></p:presentation>");
            }
        }

        private static void ToXlsx(Stream stream, List<List<string>> pages, FileData picture)
        {
            using (var xlsx = SpreadsheetDocument.Create(stream, SpreadsheetDocumentType.Workbook))
            {
                var book = xlsx.AddWorkbookPart();
                book.Workbook = new S.Workbook(new S.Sheets(pages.Select((page, i) =>
                {
                    var sheet = book.AddNewPart<WorksheetPart>();
                    sheet.Worksheet = new S.Worksheet(new S.SheetData((page ?? new List<string>()).Select(line =>
                        new S.Row(new S.Cell { DataType = S.CellValues.InlineString, InlineString = new S.InlineString(new S.Text(line)) }))));
                    if (page == null)
                    {
                        var drawing = sheet.AddNewPart<DrawingsPart>();
                        Feed(drawing, $"<xdr:wsDr {Ns}><xdr:oneCellAnchor><xdr:from><xdr:col>0</xdr:col><xdr:colOff>0</xdr:colOff><xdr:row>0</xdr:row><xdr:rowOff>0</xdr:rowOff></xdr:from>"
                            + $"<xdr:ext {Extent(picture)}/>{Pic(drawing, picture, "xdr")}<xdr:clientData/></xdr:oneCellAnchor></xdr:wsDr>");
                        sheet.Worksheet.Append(new S.Drawing { Id = sheet.GetIdOfPart(drawing) });
                    }
                    return new S.Sheet { Name = $"Page {i + 1}", SheetId = (uint)i + 1, Id = book.GetIdOfPart(sheet) };
                })));
            }
        }

        /// <summary>
        /// A picture element (prefix pic, p or xdr) showing the picture at its size, whose image is
        /// added to the part that holds it.
        /// </summary>
        private static string Pic(OpenXmlPart part, FileData picture, string prefix, string nvPr = "")
        {
            var type = Path.GetExtension(picture.Name).ToLowerInvariant().Substring(1);
            var image = part.AddNewPart<ImagePart>("image/" + (type == "jpg" || type == "jfif" ? "jpeg" : type), null);
            image.FeedData(new MemoryStream(picture.Content));
            return $"<{prefix}:pic><{prefix}:nvPicPr><{prefix}:cNvPr id='2' name='Picture'/><{prefix}:cNvPicPr/>{nvPr}</{prefix}:nvPicPr><{prefix}:blipFill><a:blip r:embed='{part.GetIdOfPart(image)}'/>"
                + $"<a:stretch><a:fillRect/></a:stretch></{prefix}:blipFill><{prefix}:spPr><a:xfrm><a:off x='0' y='0'/><a:ext {Extent(picture)}/></a:xfrm><a:prstGeom prst='rect'><a:avLst/></a:prstGeom></{prefix}:spPr></{prefix}:pic>";
        }

        /// <summary>
        /// The picture's size in EMU (12700 a point), as the attributes cx and cy.
        /// </summary>
        private static string Extent(FileData picture)
        {
            var image = XImage.FromStream(new MemoryStream(picture.Content));
            return $"cx='{(long)(image.PointWidth * 12700)}' cy='{(long)(image.PointHeight * 12700)}'";
        }

        /// <summary>
        /// A slide's (or its master's or layout's) shape tree holding the shapes.
        /// </summary>
        private static string Shapes(string shapes)
        {
            return $"<p:cSld><p:spTree><p:nvGrpSpPr><p:cNvPr id='1' name=''/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/>{shapes}</p:spTree></p:cSld>";
        }

        private static void Feed(OpenXmlPart part, string xml)
        {
            part.FeedData(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
        }

        private static string Html(string title, string body)
        {
            return $"<!DOCTYPE html><html><head><meta charset='utf-8'><title>{WebUtility.HtmlEncode(title)}</title></head><body><h1>{WebUtility.HtmlEncode(title)}</h1>{body}</body></html>";
        }

        /// <summary>
        /// The strings a page's content shows, in content order.
        /// </summary>
        private static IEnumerable<string> Strings(CObject content)
        {
            return content is CString text ? new[] { text.Value } : content is COperator op ? op.Operands.SelectMany(Strings)
                : content is CSequence sequence ? sequence.SelectMany(Strings) : Enumerable.Empty<string>();
        }

        private static List<string> Lines(string text)
        {
            return text.Replace("\r\n", "\n").Split('\n').ToList();
        }

        private static L Detect(string text)
        {
            return text.Select(c => Scripts.FirstOrDefault(s => c >= s.From && c <= s.To).Langs).Where(l => l != null)
                .GroupBy(l => l[0]).OrderByDescending(g => g.Count()).Select(g => (L?)g.Key).FirstOrDefault() ?? L.undefined;
        }

        private static string Translate(string text, L tgt)
        {
            return string.IsNullOrWhiteSpace(text) ? text : $"[{tgt}] {text}";
        }

        /// <summary>
        /// The translation alone, or (bilingual) under or over its source line.
        /// </summary>
        private static string Layout(string src, string translated, EBilingualType type)
        {
            if (type == EBilingualType.None || type == 0 || string.IsNullOrWhiteSpace(src))
                return translated;
            return type.ToString().EndsWith("SourceFirst") ? src + "\n" + translated : translated + "\n" + src;
        }

        /// <summary>
        /// "report.txt" translated into en is "report_en.txt"; its first part "report_en_1.txt".
        /// </summary>
        private static string TargetName(string name, L tgt, string suffix)
        {
            return $"{Path.GetFileNameWithoutExtension(name)}_{tgt}{suffix}{Path.GetExtension(name)}";
        }

        private static IEnumerable<T> Sort<T, TKey>(IEnumerable<T> items, bool? isAsc, Func<T, TKey> key)
        {
            return isAsc == null ? null : isAsc.Value ? items.OrderBy(key) : items.OrderByDescending(key);
        }

        private static PageResult<T> Page<T>(IEnumerable<T> items, int pageIndex, int pageSize)
        {
            var list = items.ToList();
            return new PageResult<T> { TotalCount = list.Count, Result = list.Skip(pageIndex * pageSize).Take(pageSize).ToList() };
        }

        private class MemoryLibRecord
        {
            public ulong Id;
            public string Name;
            public ulong UserId;
            public DomainType Domain;
            public ulong DomainId;
        }

        private class MemoryItemRecord : MemoryItem
        {
            internal ulong LibId;
        }

        /// <summary>
        /// A history file: its source document, what a PDF was written as, and its pairs.
        /// </summary>
        private class FileRecord : File
        {
            internal FileData Source;
            internal TgtFileTypeForPdfOrImage TgtType;
            internal List<FileItem> Items;
        }

        /// <summary>
        /// A document translation between its split and its merge.
        /// </summary>
        private class Job
        {
            public Account User;
            public FileData File;
            public TranslateParam Param;
            public List<List<string>> Parts;
        }
    }
}
