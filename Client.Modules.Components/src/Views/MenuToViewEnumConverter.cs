/*
 * Turns a collection of FunctionModel into a list of their ViewEnum values in the same order, for
 * one-way bindings.
 */
using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// 菜单列表转换为界面列表
    /// </summary>
    public class MenuToViewEnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ICollection<FunctionModel> list = value as ICollection<FunctionModel>;
            // Null or any value that is not an ICollection of FunctionModel gives null.
            if (list != null)
            {
                // ToList takes a snapshot, so later changes to the source collection show only
                // when the binding converts again.
                return list.Select(X => X.ViewEnum).ToList();
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Two-way bindings through this converter throw here.
            throw new NotImplementedException();
        }
    }
}
