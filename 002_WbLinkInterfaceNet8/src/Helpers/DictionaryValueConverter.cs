/*
 * Looks a string key up in a settable Dictionary and returns that key's list of values joined with
 * a comma and a space, so ["A","B"] becomes "A, B". The conversion is one-way, since ConvertBack
 * always throws.
 */
using System.Collections.Generic;
using System.Windows.Data;

namespace WbLinkInterfaceNet8.Helpers
{
    internal class DictionaryValueConverter : IValueConverter
    {
        public Dictionary<string, List<string>> Dictionary { get; set; }

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string key && Dictionary != null)
            {
                if (Dictionary.ContainsKey(key))
                {
                    // Return the List<string> as a comma-separated string
                    return string.Join(", ", Dictionary[key]);
                }
            }
            // A non-string value, a null Dictionary or a missing key all give an empty string
            // rather than null.
            return string.Empty;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
