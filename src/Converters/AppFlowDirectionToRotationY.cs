using System;
using System.Globalization;
using Xamarin.Forms;

namespace MelviRia.Converters
{
    /// <summary>
    /// Turns the back arrows round for a right-to-left language: "ar" gives 180, others 0.
    /// </summary>
    public class AppFlowDirectionToRotationY : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value as string == "ar" ? 180d : 0d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
