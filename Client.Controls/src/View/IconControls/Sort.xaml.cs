/*
 * Grid icon that shows a sort direction through two arrow elements. The nullable SortPara
 * dependency property drives the arrows from its change callback, so setting it in code or by
 * binding updates them at once. True shows only the ascending arrow, false only the descending
 * one, and null hides both.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// Sort.xaml 的交互逻辑
    /// </summary>
    public partial class Sort : Grid
    {



        public Sort()
        {
            InitializeComponent();
        }


        /// <summary>
        /// 排序参数 true 升序，false 降序
        /// </summary>
        public bool? SortPara
        {
            get { return (bool?)GetValue(SortParaProperty); }
            set { SetValue(SortParaProperty, value); }
        }

        // Using a DependencyProperty as the backing store for SortPara.This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SortParaProperty =
            DependencyProperty.Register("SortPara", typeof(bool?), typeof(Sort), new PropertyMetadata(null,
                                            (sender, e) =>
                                            {
                                                // The callback is static, so sender is the Sort
                                                // whose value changed. It is cast back to reach that
                                                // instance's named arrows.
                                                Sort uc = sender as Sort;
                                                // The callback runs only when the value changes.
                                                // Until SortPara first leaves its default of null,
                                                // the arrows keep whatever visibility the XAML gives
                                                // them.
                                                if (e.NewValue == null)
                                                {
                                                    uc.SortArrowAsc1.Visibility = Visibility.Collapsed;
                                                    uc.SortArrowDes1.Visibility = Visibility.Collapsed;
                                                }
                                                else
                                                {
                                                    // NewValue here is a boxed bool, so ToString gives
                                                    // "True" or "False" and Parse recovers it. For
                                                    // example, SortPara = false leaves only
                                                    // SortArrowDes1 visible.
                                                    if (Boolean.Parse(e.NewValue.ToString()))
                                                    {
                                                        uc.SortArrowAsc1.Visibility = Visibility.Visible;
                                                        uc.SortArrowDes1.Visibility = Visibility.Collapsed;
                                                    }
                                                    else
                                                    {
                                                        uc.SortArrowAsc1.Visibility = Visibility.Collapsed;
                                                        uc.SortArrowDes1.Visibility = Visibility.Visible;
                                                    }
                                                }


                                            }));



    }
}
