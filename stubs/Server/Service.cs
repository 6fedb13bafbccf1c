// Stand-in for the product's server: implements the client's contract on data kept in memory.
// Translation, language detection, sign-in and file conversion are plain stand-ins computed from
// their input.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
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
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Server
{
    /// <summary>
    /// Users come from the settings; memory libraries, their pairs, history files and uploaded
    /// files live in memory. A translation is the text marked with the target language
    /// ("[en] text"); a language is detected by the script most of the letters are written in.
    /// Documents are translated as plain text, line by line.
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

        private static readonly string[] ImageTypes = { ".jpg", ".jpeg", ".png", ".bmp", ".gif" };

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
            return ServerDomains().Select(d => new Domain { Id = (ulong)d, Content = d.GetDescription() }).ToList();
        }

        /// <summary>
        /// The server's domains: DomainType from OffVersion on names the client's own editions.
        /// </summary>
        private static IEnumerable<DomainType> ServerDomains()
        {
            return Enum.GetValues(typeof(DomainType)).Cast<DomainType>().Where(d => d < DomainType.OffVersion);
        }

        public async Task<List<DomainTypeItem>> GetUserDomainTypesAsync()
        {
            return ServerDomains()
                .Select(d => new DomainTypeItem { Id = (ulong)d, Code = d.ToString(), Content = d.GetDescription(), EnumValue = (int)d }).ToList();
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

        public async Task AddOrUpdateMemoryItemsAsync(ulong domainId, ulong fileLibId, List<MemoryItemForAdd> items)
        {
            var user = User;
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
            var text = Text(file);
            var detected = Detect(text);
            if (param.IsDetectSrcLanguage && detected != L.undefined && !Scripts.Any(s => s.Langs.Contains(detected) && s.Langs.Contains(param.SrcLanguageType)))
                throw new SourceLanguageIsWrongException { DetectedLanguageType = detected };
            var lines = Lines(text);
            var size = (param.SplitPages ?? AutoSplitPages) * LinesPerPage;
            var parts = Enumerable.Range(0, Math.Max(1, (lines.Count + size - 1) / size)).Select(i => lines.Skip(i * size).Take(size).ToList()).ToList();
            _jobs[fileId] = new Job { User = User, File = file, Param = param, Parts = parts, Translated = new string[parts.Count] };
            return parts.Count;
        }

        public async Task<string> TranslatePartAsync(string fileId, int index)
        {
            var job = _jobs[fileId];
            var tgt = job.Param.TgtLanguageType;
            job.Translated[index] = string.Join("\n", job.Parts[index].Select(l => Layout(l, Translate(l, tgt), job.Param.BilingualType)));
            return Store(TargetName(job.File.Name, tgt, $"_{index + 1}"), job.Translated[index]);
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
                Lines = lines,
                Items = lines.Where(l => !string.IsNullOrWhiteSpace(l)).Select(l => new FileItem { Id = NextId(), SrcContent = l, TgtContent = Translate(l, tgt), EngineType = TranslateEngineType.Undefined }).ToList()
            });
            job.User.RemainWords = Math.Max(0, job.User.RemainWords - lines.Sum(l => l.Length));
            _jobs.Remove(fileId);
            return Store(TargetName(job.File.Name, tgt, ""), string.Join("\n", job.Translated));
        }

        public async Task<string> ExportFileLibAsync(ulong fileLibId, bool isBilingual)
        {
            var file = FileLibOf(fileLibId);
            var type = isBilingual ? EBilingualType.CrossParagraphAndSourceFirst : EBilingualType.None;
            var next = 0;
            var text = string.Join("\n", file.Lines.Select(l => string.IsNullOrWhiteSpace(l) ? l : Layout(file.Items[next].SrcContent, file.Items[next++].TgtContent, type)));
            return Store(TargetName(file.Name, file.TgtLanguages[0], ""), text);
        }

        /// <summary>
        /// A PDF becomes a Word document with a paragraph of each page's text; an Office Open XML
        /// document becomes a PDF of its paragraphs' lines, an image a PDF page holding it.
        /// </summary>
        public async Task<string> ConvertFileAsync(string fileId, TgtFileTypeForPdfOrImage tgtType)
        {
            var file = _files[fileId];
            var stream = new MemoryStream();
            if (tgtType == TgtFileTypeForPdfOrImage.Pdf)
                ToPdf(file).Save(stream);
            else if (tgtType == TgtFileTypeForPdfOrImage.Auto || tgtType == TgtFileTypeForPdfOrImage.Docx)
                ToDocx(file, stream);
            else
                throw new NotSupportedException("The stand-in server converts into PDF and Word documents only.");
            return Keep(new FileData { Name = Path.ChangeExtension(file.Name, tgtType == TgtFileTypeForPdfOrImage.Pdf ? ".pdf" : ".docx"), Content = stream.ToArray() });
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
            var lib = new MemoryLibRecord { Id = NextId(), Name = ((DomainType)domainId).GetDescription(), UserId = user.Id, Domain = user.CurrentDomainType, DomainId = domainId };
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

        private string Store(string name, string text)
        {
            return Keep(new FileData { Name = name, Content = Encoding.UTF8.GetBytes(text) });
        }

        private static string Text(FileData file)
        {
            if (file.Content.Contains((byte)0))
                throw new NotSupportedException("The stand-in server reads plain-text files only.");
            return Encoding.UTF8.GetString(file.Content).TrimStart('\uFEFF');
        }

        private static PdfDocument ToPdf(FileData file)
        {
            var pdf = new PdfDocument();
            var page = pdf.AddPage();
            if (ImageTypes.Contains(Path.GetExtension(file.Name).ToLowerInvariant()))
            {
                var image = XImage.FromStream(new MemoryStream(file.Content));
                page.Width = XUnit.FromPoint(image.PointWidth);
                page.Height = XUnit.FromPoint(image.PointHeight);
                using (var graphics = XGraphics.FromPdfPage(page))
                    graphics.DrawImage(image, 0, 0);
                return pdf;
            }
            var font = new XFont("Arial", 11);
            var lines = XGraphics.FromPdfPage(page);
            double y = PageMargin;
            foreach (var paragraph in Paragraphs(file))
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
        /// The text of each paragraph (w:p, a:p) or shared string (si) of an Office Open XML
        /// document (docx, xlsx, pptx), part after part.
        /// </summary>
        private static List<string> Paragraphs(FileData file)
        {
            using (var zip = new ZipArchive(new MemoryStream(file.Content)))
                return zip.Entries.Where(e => e.FullName.EndsWith(".xml")).SelectMany(e => XDocument.Load(e.Open()).Descendants()
                    .Where(x => x.Name.LocalName == "p" || x.Name.LocalName == "si")
                    .Select(p => string.Concat(p.Descendants().Where(t => t.Name.LocalName == "t").Select(t => t.Value)))).ToList();
        }

        private static void ToDocx(FileData file, Stream stream)
        {
            using (var pdf = PdfReader.Open(new MemoryStream(file.Content), PdfDocumentOpenMode.Import))
            using (var docx = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document))
            {
                docx.AddMainDocumentPart().Document = new W.Document(new W.Body(pdf.Pages.Cast<PdfPage>()
                    .Select(page => new W.Paragraph(new W.Run(new W.Text(string.Concat(Strings(ContentReader.ReadContent(page)))))))));
            }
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

        private class FileRecord : File
        {
            internal List<string> Lines;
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
            public string[] Translated;
        }
    }
}
