using System;
using Client.Base.ModelBase;
using Core.Model;

namespace Client.MapModels
{
    /// <summary>
    /// An enum value as a checkable list item, named by its description.
    /// </summary>
    public class T_CommonEnumType : ModelBase, IListItem
    {
        private bool _isChecked;

        public T_CommonEnumType(Enum value)
        {
            Value = value;
        }

        public string Name => ((Enum)Value).GetDescription();
        public object Value { get; }
        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }
    }
}
