/*
 * Holds shared timing resources: a static instance taken from the TimeSpanManager key of
 * GenericV2.xaml, a KeyTimeUnit loaded from TimeSpanManager/Normal.xaml, and an IsZero flag.
 */
using System;
using System.Windows;

namespace Client.Controls.Themes
{
    public class TimeSpanManager : DependencyObject
    {

        /// <summary>
        /// 时隔管理
        /// </summary>
        public static TimeSpanManager TimeManger { get; set;  } = (Application.LoadComponent(new Uri("/Client.Controls;component/Themes/GenericV2.xaml", UriKind.RelativeOrAbsolute)) as ResourceDictionary)["TimeSpanManager"] as TimeSpanManager;


        public static KeyTimeUnit _Unit = new KeyTimeUnit() { Source = new Uri(@"/Client.Controls;component/Themes/TimeSpanManager/Normal.xaml", UriKind.RelativeOrAbsolute) };
        /// <summary>
        /// The setter ignores its value, so every instance exposes the same static _Unit.
        /// </summary>
        public KeyTimeUnit Unit { get { return _Unit; } set { } }
        public bool IsZero
        {
            get { return (bool)GetValue(IsZeroProperty); }
            set { SetValue(IsZeroProperty, value); }
        }

        public static readonly DependencyProperty IsZeroProperty =
            DependencyProperty.Register("IsZero", typeof(bool), typeof(TimeSpanManager), new PropertyMetadata(false));


    }
}
