/*
 * A WinForms dialog that lists a folder's subfolders and its filtered files together and allows
 * multiple selection. OnLoad splits Filer into parallel label and pattern lists and picks the
 * start folder. The filter box, Enter in the path box, activating a folder item and the '..'
 * button all go through Browse, which moves SelectPath and refills the list. OK fills FileNames
 * and closes with DialogResult.OK only when at least one name results.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Client.Controls.Controls
{
    /// <summary>
    /// A picker that takes files and folders at once: the user browses to a folder (SelectPath)
    /// and selects any of its subfolders and of its files that match the chosen filter. FileNames
    /// holds the selected names relative to SelectPath.
    /// </summary>
    public class OpenFileDialogEx : Form
    {
        private readonly TextBox _pathBox = new TextBox { Dock = DockStyle.Fill };
        private readonly ListView _list = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.List, MultiSelect = true };
        private readonly ComboBox _filterBox = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Label _label = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly TextBox _selectBox = new TextBox { Dock = DockStyle.Fill };
        /// <summary>
        /// Entry i holds the patterns of the filter box's item i, so both are filled from the same
        /// parsed parts.
        /// </summary>
        private string[][] _filters = new string[0][];

        public OpenFileDialogEx()
        {
            var up = new Button { Text = "..", AutoSize = true };
            var ok = new Button { Text = "OK", AutoSize = true };
            var cancel = new Button { Text = "Cancel", AutoSize = true, DialogResult = DialogResult.Cancel };
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4, RowCount = 4 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            layout.Controls.Add(up, 0, 0);
            layout.Controls.Add(_pathBox, 1, 0);
            layout.SetColumnSpan(_pathBox, 3);
            layout.Controls.Add(_list, 0, 1);
            layout.SetColumnSpan(_list, 4);
            layout.Controls.Add(_label, 0, 2);
            layout.Controls.Add(_selectBox, 1, 2);
            layout.Controls.Add(ok, 2, 2);
            layout.Controls.Add(cancel, 3, 2);
            layout.Controls.Add(_filterBox, 1, 3);
            Controls.Add(layout);
            Width = 640;
            Height = 480;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = ok;
            CancelButton = cancel;

            // Path.GetDirectoryName returns null at a drive root, so '..' then re-lists the same
            // folder.
            up.Click += (sender, e) => Browse(Path.GetDirectoryName(SelectPath) ?? SelectPath);
            _pathBox.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.SuppressKeyPress = true;
                    // Browse ignores a path that does not exist, leaving the current listing and
                    // SelectPath unchanged.
                    Browse(_pathBox.Text);
                }
            };
            // Setting SelectedIndex in OnLoad also triggers the first listing through this
            // handler.
            _filterBox.SelectedIndexChanged += (sender, e) => Browse(SelectPath);
            _list.ItemActivate += (sender, e) =>
            {
                // Only a single activated folder item opens; activating a file or several items
                // does nothing.
                if (_list.SelectedItems.Count == 1 && _list.SelectedItems[0].Tag is DirectoryInfo)
                    Browse(Path.Combine(SelectPath, _list.SelectedItems[0].Text));
            };
            ok.Click += (sender, e) =>
            {
                // Names are item texts relative to SelectPath, such as { "a.doc", "Sub" }. With no
                // selection, the typed name is used unless it is blank.
                FileNames = _list.SelectedItems.Count > 0
                    ? _list.SelectedItems.Cast<ListViewItem>().Select(item => item.Text).ToArray()
                    : new[] { SelectText }.Where(name => !string.IsNullOrWhiteSpace(name)).ToArray();
                // With no name the dialog stays open, because the OK button carries no
                // DialogResult of its own.
                if (FileNames.Length > 0)
                    DialogResult = DialogResult.OK;
            };
        }

        /// <summary>
        /// The folder every picker opens at; the callers keep the last one confirmed here.
        /// </summary>
        public static string InitialDirectory { get; set; }

        /// <summary>
        /// Label and patterns in turn, separated by '|': "Word|*.doc;*.docx|Pdf|*.pdf".
        /// </summary>
        public string Filer { get; set; }

        /// <summary>
        /// The name typed in the box under the list, taken when nothing in the list is selected.
        /// </summary>
        public string SelectText { get => _selectBox.Text; set => _selectBox.Text = value; }

        public string DisplayLabelText { get => _label.Text; set => _label.Text = value; }

        public string SelectPath { get; private set; }

        public string[] FileNames { get; private set; } = new string[0];

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Without a Filer, every file is listed. Parts pair as label then patterns, and
            // integer division drops an odd trailing part. For example,
            // "Word|*.doc;*.docx|Pdf|*.pdf" gives the labels Word and Pdf with the patterns
            // [*.doc, *.docx] and [*.pdf].
            var parts = (Filer ?? "*.*|*.*").Split('|').Select(part => part.Trim()).ToArray();
            _filters = Enumerable.Range(0, parts.Length / 2)
                .Select(i => parts[2 * i + 1].Split(';').Select(p => p.Trim()).Where(p => p.Length > 0).ToArray()).ToArray();
            _filterBox.Items.AddRange(Enumerable.Range(0, parts.Length / 2).Select(i => (object)parts[2 * i]).ToArray());
            // A start folder that no longer exists falls back to the Desktop.
            SelectPath = Directory.Exists(InitialDirectory) ? InitialDirectory : Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // If no pair was parsed, no index is set and the folder is listed directly with the
            // "*.*" fallback.
            if (_filterBox.Items.Count > 0)
                _filterBox.SelectedIndex = 0;
            else
                Browse(SelectPath);
        }

        /// <summary>
        /// Lists the folder's subfolders, then its files that match the chosen filter.
        /// </summary>
        private void Browse(string path)
        {
            if (!Directory.Exists(path))
                return;
            SelectPath = path;
            _pathBox.Text = path;
            var patterns = _filterBox.SelectedIndex >= 0 ? _filters[_filterBox.SelectedIndex] : new[] { "*.*" };
            var folder = new DirectoryInfo(path);
            _list.Items.Clear();
            try
            {
                // A pattern matches when it equals "*" plus the file's extension (ignoring case);
                // "*" and "*.*" match every file, and other wildcard forms match none. If the
                // folder can't be read, the list stays empty.
                _list.Items.AddRange(folder.GetDirectories().Select(dir => new ListViewItem(dir.Name) { Tag = dir })
                    .Concat(folder.GetFiles().Where(file => patterns.Any(p => p == "*.*" || p == "*" || string.Equals(p, "*" + file.Extension, StringComparison.OrdinalIgnoreCase)))
                        .Select(file => new ListViewItem(file.Name) { Tag = file })).ToArray());
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
