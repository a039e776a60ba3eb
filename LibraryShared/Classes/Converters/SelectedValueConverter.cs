using System;
using System.Globalization;
using Xamarin.Forms;

namespace LibraryShared.Classes.Converters
{
    /// <summary>
    /// Texto de un valor elegido en un selector: "Seleccionar" mientras no hay valor (null, texto
    /// vacío, DateTime.MinValue o TimeSpan.MinValue), la fecha como dd/MM/yyyy y la hora como
    /// HH:mm.
    /// </summary>
    public class SelectedValueConverter : IValueConverter
    {
        private const string EmptyText = "Seleccionar";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case null:
                    return EmptyText;
                case string text:
                    return string.IsNullOrWhiteSpace(text) ? EmptyText : text;
                case DateTime date:
                    return date == DateTime.MinValue ? EmptyText : date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                case TimeSpan time:
                    return time == TimeSpan.MinValue ? EmptyText : time.ToString(@"hh\:mm", CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
