/*
 * Maps each ViewEnum value to what the converter UI needs. The template selector picks a
 * DataTemplate, and ConverterViewConverter builds a fresh view. IconViewConverter builds the
 * matching icon and links its colour-inversion attached properties to the enclosing RadioButton's
 * hover and checked states. IconMenuConverter does the same for one fixed menu icon, and
 * ViewEnumCommandContentConverter gives the localized caption for the action button. All four
 * converters are one-way, and each ConvertBack throws.
 */
using Client.Controls.Base;
using Client.Modules.Components.Enums;
using Client.Modules.Components.Views.ConverterViews;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Client.Modules.Components.Views
{
    #region 视图木板选择
    /// <summary>
    /// Each template property is expected to be assigned in XAML; any left unset makes its case
    /// return null.
    /// </summary>
    public class MainContentTemplateSelector : System.Windows.Controls.DataTemplateSelector
    {
        public DataTemplate PdfConvertViewTemplate { get; set; }
        public DataTemplate OfficeToPdfViewTemplate { get; set; }
        public DataTemplate PdfCombinedSplitViewTemplate { get; set; }
        public DataTemplate EditableToNotViewTemplate { get; set; }
        public DataTemplate PdfRotateViewTemplate { get; set; }
        public DataTemplate PdfExtractViewTemplate { get; set; }
        public DataTemplate PdfCryptoViewTemplate { get; set; }
        public DataTemplate CompareViewTemplate { get; set; }
        public DataTemplate WordCombinedSplitViewTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate selectedTemplate = null;

            // A null or non-ViewEnum item skips the switch, so null is returned.
            if (item != null && item is ViewEnum viewModelBase)
            {
                switch (viewModelBase)
                {
                    case ViewEnum.PdfConvertView:
                        selectedTemplate = PdfConvertViewTemplate;
                        break;
                    case ViewEnum.OfficeToPdfView:
                        selectedTemplate = OfficeToPdfViewTemplate;
                        break;
                    case ViewEnum.PdfCombinedSplitView:
                        selectedTemplate = PdfCombinedSplitViewTemplate;
                        break;
                    case ViewEnum.EditableToNotView:
                        selectedTemplate = EditableToNotViewTemplate;
                        break;
                    case ViewEnum.PdfRotateView:
                        selectedTemplate = PdfRotateViewTemplate;
                        break;
                    case ViewEnum.PdfExtractView:
                        selectedTemplate = PdfExtractViewTemplate;
                        break;
                    case ViewEnum.PdfCryptoView:
                        selectedTemplate = PdfCryptoViewTemplate;
                        break;
                    case ViewEnum.CompareView:
                        selectedTemplate = CompareViewTemplate;
                        break;
                    case ViewEnum.WordCombinedSplitView:
                        selectedTemplate = WordCombinedSplitViewTemplate;
                        break;
                    // An enum member with no case here also yields null. A new ViewEnum member
                    // therefore needs both a template property and a case.
                    default:
                        break;
                }
            }
            return selectedTemplate;
        }

    }
    #endregion
    #region //转换器模板互转
    /// <summary>
    /// Every Convert call constructs a new view instance, so whenever the binding is evaluated
    /// again, the previous view and its state are replaced.
    /// </summary>
    public class ConverterViewConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            FrameworkElement tr = null;
            // A value that is not a ViewEnum, including null, returns null, and the bound content
            // stays empty.
            if (value is ViewEnum)
            {
                switch ((ViewEnum)value)
                {
                    case ViewEnum.PdfConvertView:
                        tr = new PdfConvertView();
                        break;
                    case ViewEnum.OfficeToPdfView:
                        tr = new OfficeToPdfView();
                        break;
                    case ViewEnum.PdfCombinedSplitView:
                        tr = new PdfCombinedSplitView();
                        break;
                    case ViewEnum.EditableToNotView:
                        tr = new EditableToNotView();
                        break;
                    case ViewEnum.PdfRotateView:
                        tr = new PdfRotateView();
                        break;
                    case ViewEnum.PdfExtractView:
                        tr = new PdfExtractView();
                        break;
                    case ViewEnum.PdfCryptoView:
                        tr = new PdfCryptoView();
                        break;
                    case ViewEnum.WordCombinedSplitView:
                        tr = new WordCombinedSplitView();
                        break;
                    case ViewEnum.CompareView:
                        tr = new CompareView();
                        break;
                    // A member without a case returns null here too, so this switch must be kept
                    // in step with the template selector and the icon converter.
                    default:
                        break;
                }
            }
            return tr;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings are supported; a two-way binding would throw when the target
            // pushes a value back.
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Same mapping as ConverterViewConverter, but it produces the icon controls used on the view's
    /// selection buttons.
    /// </summary>
    public class IconViewConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            FrameworkElement tr = null;
            if (value is ViewEnum)
            {
                switch ((ViewEnum)value)
                {
                    case ViewEnum.PdfConvertView:
                        tr = new Controls.View.IconControls.PdfConvertViewIcon();
                        break;
                    case ViewEnum.OfficeToPdfView:
                        tr = new Controls.View.IconControls.OfficeToPdfViewIcon();
                        break;
                    case ViewEnum.PdfCombinedSplitView:
                        tr = new Controls.View.IconControls.PdfCombinedSplitViewIcon();
                        break;
                    case ViewEnum.EditableToNotView:
                        tr = new Controls.View.IconControls.EditableToNotViewIcon();
                        break;
                    case ViewEnum.PdfRotateView:
                        tr = new Controls.View.IconControls.PdfRotateViewIcon();
                        break;
                    case ViewEnum.PdfExtractView:
                        tr = new Controls.View.IconControls.PdfExtractViewIcon();
                        break;
                    case ViewEnum.PdfCryptoView:
                        tr = new Controls.View.IconControls.PdfCryptoViewIcon();
                        break;
                    case ViewEnum.WordCombinedSplitView:
                        tr = new Controls.View.IconControls.WordCombinedSplitViewIcon();
                        break;
                    case ViewEnum.CompareView:
                        tr = new Controls.View.IconControls.CompareViewIcon();
                        break;
                    default:
                        break;
                }
            }
            // When no icon was built, nothing is bound and null is returned.
            if (tr != null)
            {
                // IsInverseColor2 follows IsMouseOver of the nearest RadioButton ancestor. Without
                // such an ancestor the binding finds no source and the property keeps its default.
                tr.SetBinding(Controls.View.IconControls.IconChnageColorAttched.IsInverseColor2Property, new Binding()
                {
                    RelativeSource = new RelativeSource() { AncestorType = typeof(RadioButton), Mode = RelativeSourceMode.FindAncestor },
                    Path = new PropertyPath(UIElement.IsMouseOverProperty)
                });
                // IsInverseColor follows IsChecked of the same RadioButton, so the icon reacts to
                // selection as well as to hover.
                tr.SetBinding(Controls.View.IconControls.IconChnageColorAttched.IsInverseColorProperty, new Binding()
                {
                    RelativeSource = new RelativeSource() { AncestorType = typeof(RadioButton), Mode = RelativeSourceMode.FindAncestor },
                    Path = new PropertyPath(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty)
                });
            }

            return tr;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// The bound value is ignored, and every call returns a new ConverterMenuIcon with the same two
    /// RadioButton bindings as IconViewConverter.
    /// </summary>
    public class IconMenuConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            FrameworkElement tr = new Controls.View.IconControls.ConverterMenuIcon();
            // This check always passes, since the icon was constructed on the line above.
            if (tr != null)
            {
                tr.SetBinding(Controls.View.IconControls.IconChnageColorAttched.IsInverseColor2Property, new Binding()
                {
                    RelativeSource = new RelativeSource() { AncestorType = typeof(RadioButton), Mode = RelativeSourceMode.FindAncestor },
                    Path = new PropertyPath(UIElement.IsMouseOverProperty)
                });
                tr.SetBinding(Controls.View.IconControls.IconChnageColorAttched.IsInverseColorProperty, new Binding()
                {
                    RelativeSource = new RelativeSource() { AncestorType = typeof(RadioButton), Mode = RelativeSourceMode.FindAncestor },
                    Path = new PropertyPath(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty)
                });
            }

            return tr;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back is unsupported, as in the other converters here.
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Picks the caption key per view: both merge-and-split views use Merge, rotate and extract use
    /// Export, crypto uses Encrypt, and the rest use Submit.
    /// </summary>
    public class ViewEnumCommandContentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is ViewEnum)
            {
                switch ((ViewEnum)value)
                {
                    case ViewEnum.PdfConvertView:
                        // Each case returns directly, so no break is needed; the key's text comes
                        // from ToAllMatchLangString.
                        return Client.Controls.Base.LangHelperExtessions.ToAllMatchLangString("StringView_ConverterSubmit");
                    case ViewEnum.OfficeToPdfView:
                        return Client.Controls.Base.LangHelperExtessions.ToAllMatchLangString("StringView_ConverterSubmit");
                    case ViewEnum.PdfCombinedSplitView:
                        return Client.Controls.Base.LangHelperExtessions.ToAllMatchLangString("StringView_ConverterMerge");
                    case ViewEnum.EditableToNotView:
                        return Client.Controls.Base.LangHelperExtessions.ToAllMatchLangString("StringView_ConverterSubmit");
                    case ViewEnum.PdfRotateView:
                        return Client.Controls.Base.LangHelperExtessions.ToAllMatchLangString("StringView_ConverterExport");
                    case ViewEnum.PdfExtractView:
                        return Client.Controls.Base.LangHelperExtessions.ToAllMatchLangString("StringView_ConverterExport");
                    case ViewEnum.PdfCryptoView:
                        return Client.Controls.Base.LangHelperExtessions.ToAllMatchLangString("StringView_ConverterEncrypt");
                    case ViewEnum.CompareView:
                        return Client.Controls.Base.LangHelperExtessions.ToAllMatchLangString("StringView_ConverterSubmit");
                    case ViewEnum.WordCombinedSplitView:
                        return Client.Controls.Base.LangHelperExtessions.ToAllMatchLangString("StringView_ConverterMerge");
                    default:
                        break;
                }
            }
            // Null, a non-ViewEnum value or an unlisted member gives an empty string rather than
            // null, so the button shows a blank caption.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion
}
