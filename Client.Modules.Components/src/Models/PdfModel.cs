/*
 * One PDF file's row in the converter lists. It extends ConvertModel with what those views show
 * and use: display and file names, a first-page thumbnail path, progress, size text, page count,
 * language and file type, open and edit passwords, a check flag and a command. Every setter stores
 * the value and calls RaisePropertyChanged on each set.
 */
using Client.Base.ModelBase;
using System;
using System.Windows.Input;

namespace Client.Modules.Components.Models
{
    public class PdfModel : ConvertModel
    {
        private string _displayName;

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; RaisePropertyChanged("DisplayName"); }
        }

        private string _pdfFirstPageThumbnail;
        public string PdfFirstPageThumbnail
        {
            get { return _pdfFirstPageThumbnail; }
            set { _pdfFirstPageThumbnail = value; RaisePropertyChanged("PdfFirstPageThumbnail"); }
        }

        /// <summary>
        /// Percent is stored as given, with no clamping.
        /// </summary>
        private int _percent;
        public int Percent
        {
            get { return _percent; }
            set { _percent = value; RaisePropertyChanged("Percent"); }
        }

        /// <summary>
        /// The field _name backs FileName; there is no Name property here.
        /// </summary>
        private string _name;
        public string FileName
        {
            get { return _name; }
            set { _name = value; RaisePropertyChanged("FileName"); }
        }
        /// <summary>
        /// Size is text, so it is shown exactly as it was formatted by whoever set it.
        /// </summary>
        private string _Size;

        public string Size
        {
            get => _Size; set
            {
                _Size = value;
                RaisePropertyChanged(nameof(Size));
            }
        }

        private int _Pages;

        public int Pages
        {
            get => _Pages; set
            {
                _Pages = value;
                RaisePropertyChanged(nameof(Pages));
            }
        }

        /// <summary>
        /// When decrypting, PdfCryptoViewModel treats a null or empty EditPwd as absent and opens
        /// the file with OpenPwd instead.
        /// </summary>
        private string _openPwd;

        public string OpenPwd
        {
            get => _openPwd; set
            {
                _openPwd = value;
                RaisePropertyChanged(nameof(OpenPwd));
            }
        }
        private string _editPwd;

        public string EditPwd
        {
            get => _editPwd; set
            {
                _editPwd = value;
                RaisePropertyChanged(nameof(EditPwd));
            }
        }

        private string _LanguageCode;

        public string LanguageCode
        {
            get { return _LanguageCode; }
            set { _LanguageCode = value; RaisePropertyChanged("LanguageCode"); }
        }

        private string _FileType;

        public string FileType
        {
            get => _FileType; set
            {
                _FileType = value;
                RaisePropertyChanged(nameof(FileType));
            }
        }

        /// <summary>
        /// IsChecked is a separate flag from the inherited IsSelected; setting one leaves the other
        /// unchanged.
        /// </summary>
        private bool _IsChecked;

        public bool IsChecked
        {
            get { return _IsChecked; }
            set { _IsChecked = value; RaisePropertyChanged("IsChecked"); }
        }
        private ICommand _Action;

        public ICommand Action
        {
            get { return _Action; }
            set { _Action = value; RaisePropertyChanged("Action"); }
        }
    }
}
