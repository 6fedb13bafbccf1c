/*
 * Holds one file's row in a conversion list: its selection, status, source path, target type and
 * path, position and a cancel command. Every setter except CancelCommand's stores the value and
 * calls RaisePropertyChanged on each set. CancelCommand is a plain auto-property, so replacing it
 * after binding sends no notification. PdfModel and SimplePdfModel derive from it and add their
 * own fields.
 */
using Client.Base.ModelBase;
using Client.Modules.Components.Enums;
using System;
using System.Windows.Input;

namespace Client.Modules.Components.Models
{
    public class ConvertModel : ModelBase
    {
        private bool isSelected;
        private ConvertStatus _status;
        private string _filePath;

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; RaisePropertyChanged("IsSelected"); }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public ConvertStatus Status { set { _status = value; RaisePropertyChanged("Status"); } get { return _status; } }

        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath { set { _filePath = value; RaisePropertyChanged("FilePath"); } get { return _filePath; } }

        /// <summary>
        /// 取消
        /// </summary>
        public ICommand CancelCommand { get; set; }

        private string _TgtType;

        public string TgtType
        {
            get => _TgtType; set
            {
                _TgtType = value; RaisePropertyChanged("TgtType");
            }
        }

        private string _TgtPath;

        public string TgtPath
        {
            get => _TgtPath; set
            {
                _TgtPath = value; RaisePropertyChanged("TgtPath");
            }
        }

        /// <summary>
        /// Index notifies through nameof, so its notification follows a rename, unlike the literal
        /// names above.
        /// </summary>
        private int _Index;

        public int Index
        {
            get => _Index; set
            {
                _Index = value;
                RaisePropertyChanged(nameof(Index));
            }
        }
    }
}
