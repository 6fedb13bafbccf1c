/*
 * A lighter PDF row on top of ConvertModel that adds a page count, a file name and an all-checked
 * flag. Each setter calls RaisePropertyChanged with a literal name on every set, and IsAllChecked
 * is stored, not computed.
 */
using Client.Base.ModelBase;

namespace Client.Modules.Components.Models
{
    public class SimplePdfModel : ConvertModel
    {
        private int pagesCount;
        private string _fileName;


        public int PagesCount
        {
            get { return pagesCount; }
            set { pagesCount = value; RaisePropertyChanged("PagesCount"); }
        }

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; RaisePropertyChanged("FileName"); }
        }

        private bool _isallchecked;

        public bool IsAllChecked
        {
            get { return _isallchecked; }
            set { _isallchecked = value; RaisePropertyChanged("IsAllChecked"); }
        }


    }
}
