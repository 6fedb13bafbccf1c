/*
 * A selectable function entry with a name and image that names the view it stands for through its
 * ViewEnum value. Each setter stores the value and calls RaisePropertyChanged with a literal name
 * on every set, matching the property name exactly.
 */
using Client.Base.ModelBase;
using Client.Modules.Components.Enums;

namespace Client.Modules.Components.Models
{
    public class FunctionModel : ModelBase
    {
        private bool isselected;
        public bool IsSelected { set { isselected = value; RaisePropertyChanged("IsSelected"); } get { return isselected; } }
        private string name;
        public string Name { set { name = value; RaisePropertyChanged("Name"); } get { return name; } }
        private string imagePath;
        public string ImagePath { set { imagePath = value; RaisePropertyChanged("ImagePath"); } get { return imagePath; } }
        private ViewEnum _ViewEnum;
        public ViewEnum ViewEnum
        {
            set { _ViewEnum = value; RaisePropertyChanged("ViewEnum");}
            get { return _ViewEnum; }
        }
    }
}
