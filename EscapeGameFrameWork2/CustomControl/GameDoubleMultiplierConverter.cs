/*
 * Binding converter that multiplies the bound value by the converter parameter. Both must already
 * be boxed doubles, since unboxing an int or a string throws InvalidCastException. Converting back
 * is not supported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace EscapeGameFrameWork2.CustomControl
{
    public class GameDoubleMultiplierConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (double)parameter * (double)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
