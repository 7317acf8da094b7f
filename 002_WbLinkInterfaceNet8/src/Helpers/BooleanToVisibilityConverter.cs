/*
 * Maps a bool to Visibility for WPF bindings and back: true shows the element, while false or any
 * non-bool value collapses it, so Hidden is never produced.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace WbLinkInterfaceNet8.Helpers
{
    internal class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool isVisible)
            {
                return isVisible ? Visibility.Visible : Visibility.Collapsed;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is Visibility visibility)
            {
                // Only Visible maps back to true; Hidden, Collapsed and any non-Visibility value
                // all give false.
                return visibility == Visibility.Visible;
            }
            return false;
        }
    }
}
