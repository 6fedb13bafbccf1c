/*
 * Wraps a single string in a dependency property, default null, so a string value can be declared
 * in XAML and used as a binding or style target.
 */
using System;
using System.Windows;

namespace Client.Controls.Themes
{
   public  class StringEx:DependencyObject
    {
        public StringEx()
        {

        }
        public string String
        {

            get { return (string)GetValue(StringProperty); }
            set { SetValue(StringProperty, value); }
           
        }

        public static readonly DependencyProperty StringProperty =
            DependencyProperty.Register("String", typeof(string), typeof(StringEx), new PropertyMetadata(null));


    }
}
