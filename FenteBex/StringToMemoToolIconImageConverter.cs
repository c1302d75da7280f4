using System;
using System.Xml.Serialization;
using Xamarin.Forms;
using SkiaSharp;

namespace FenteBex
{
    /// <summary>
    /// UI文字画像切替用IValueConverter
    /// </summary>
    public class StringToMemoToolIconImageConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The icon is "on" only when the bound value equals the parameter text. For example,
            // value "Pen" with parameter "Pen" loads FenteBex.Resources.Pen_on.png. A null value
            // throws.
            string onoff = (value.Equals(System.Convert.ToString(parameter)) ? "on" : "off");
            return ImageSource.FromResource(string.Format("FenteBex.Resources.{0}_{1}.png", parameter, onoff));
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
