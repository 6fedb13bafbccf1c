using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Client.Controls.Themes
{
    /// <summary>
    /// Theme holder that the GenericV2.xaml dictionary exposes under the key "paletteManager". The
    /// palette itself is kept static and shared.
    /// </summary>
    public class PaletteManager : DependencyObject
    {
        #region CallBack

        public static void SetThemeColor(string colorName)
        {
            // Dispatcher.Invoke blocks the caller until the UI thread has swapped the palette, so
            // a call from a background thread is allowed.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Single throws if there is no merged dictionary, or more than one, whose source
                // contains GenericV2.xaml, and X.Source must not be null.
                var genericV2Dictionary = Application.Current.Resources.MergedDictionaries.Single(X => X.Source.OriginalString.ToLower().Contains("GenericV2.xaml".ToLower()));
                var defaultItem = genericV2Dictionary["paletteManager"]  as PaletteManager;
                // The colour name maps to a file name, e.g. "Dark" gives
                // .../PallettedColors/Normal/Dark.xaml.
                _Pallette = new Pallette() { Source = new Uri("/Client.Controls;component/Themes/PallettedColors/Normal/" + colorName+".xaml", UriKind.RelativeOrAbsolute) };
                if (defaultItem.Pallette != null)
                {
                    // The setter ignores its value; the new palette has already been stored in the
                    // static field above, and takes the old one's place in GenericV2.xaml, so the
                    // brushes change everywhere.
                    defaultItem.Pallette = _Pallette;
                    genericV2Dictionary.MergedDictionaries[0] = _Pallette;
                }
            }));

        }
        #endregion

        #region Apply

        /// <summary>
        /// 初始化
        /// </summary>
        public static void Initialize()
        {
        }
        public static List<Pallette> AllPallettes { get; set; }
        public static Pallette _Pallette = new Pallette() { Source = new Uri(@"/Client.Controls;component/Themes/PallettedColors/Normal/Normal.xaml", UriKind.RelativeOrAbsolute) };
        /// <summary>
        /// The getter always returns the shared static palette, so every instance reports the same
        /// one.
        /// </summary>
        public Pallette Pallette { get { return _Pallette; } set { } }

        public bool IsImage
        {
            get { return (bool)GetValue(IsImageProperty); }
            set { SetValue(IsImageProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IsImage.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsImageProperty =
            DependencyProperty.Register("IsImage", typeof(bool), typeof(PaletteManager), new PropertyMetadata(false));
       
        public double ImageOpacity
        {
            get { return (double)GetValue(ImageOpacityProperty); }
            set { SetValue(ImageOpacityProperty, value); }
        }

        // Using a DependencyProperty as the backing store for ImageOpacity.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ImageOpacityProperty =
            DependencyProperty.Register("ImageOpacity", typeof(double), typeof(PaletteManager), new PropertyMetadata(1.0));
        
        public bool IsDisConnected
        {
            get { return (bool)GetValue(IsDisConnectedProperty); }
            set { SetValue(IsDisConnectedProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IsDisConnected.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsDisConnectedProperty =
            DependencyProperty.Register("IsDisConnected", typeof(bool), typeof(PaletteManager), new PropertyMetadata(false, (sender, e) =>
            {
                if(e.NewValue==null)
                {
                    return;
                }
                // Only a change from disconnected to connected (false) triggers a refresh, and
                // only when the current view has finished loading successfully.
                var isDisConnected = bool.Parse(e.NewValue.ToString());
                
                if(!isDisConnected )
                {
                    //重连后刷新当前页面数据
                    if(Client.Service.StaticService.CacheService.Current.ViewProcess== Service.StaticService.CurrentViewProcess.Sucess)
                    {
                        Common.Base.MessageBase.NotifyCallBack("LoginAction", () => { },"ReConnected");
                    }
                        
                }    
            }));



        /// <summary>
        /// 预置多套主题可选
        /// </summary>
        public static IEnumerable<Pallette> CustomPallettes { get; private set; }


        #endregion
    }
}
