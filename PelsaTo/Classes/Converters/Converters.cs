/*
 * Value converters for XAML bindings: one negates a boolean, one upper-cases text and one picks a
 * button background colour from the application resources.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace PelsaTo.Classes.Converters
{
    /// <summary>
    /// Invierte un valor booleano.
    /// </summary>
    public class InvertedBoolConverter : IValueConverter
    {
        /// <summary>
        /// Anything that is not a true bool, including null or another type, counts as false, so
        /// the result is true. Only true gives false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);

        /// <summary>
        /// Negation is its own inverse, so the back direction uses the same rule.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }

    /// <summary>
    /// Convierte un texto a mayúsculas.
    /// </summary>
    public class UpperCaseConverter : IValueConverter
    {
        /// <summary>
        /// Null stays null. Other values use their ToString text with invariant upper-casing, so
        /// the culture argument never changes the letters.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value?.ToString().ToUpperInvariant();

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
    }

    /// <summary>
    /// Fondo de un botón azul: azul habilitado, gris deshabilitado.
    /// </summary>
    public class IsEnabledBluebuttonBackConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true selects BlueColor. False, null or any other value falls to
            // LightGrayColor, and both keys must exist in the application resources or the
            // dictionary lookup throws.
            return Application.Current.Resources[value is bool enabled && enabled ? "BlueColor" : "LightGrayColor"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
