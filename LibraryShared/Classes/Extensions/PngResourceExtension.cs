/*
 * XAML markup extension that loads an embedded PNG through ImageSource; Source="Icons.logo"
 * resolves to LibraryShared.Resources.Images.Icons.logo.png.
 */
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryShared.Classes.Extensions
{
    /// <summary>
    /// Imagen PNG incrustada en LibraryShared.Resources.Images: Source="Carpeta.nombre".
    /// </summary>
    [ContentProperty(nameof(Source))]
    public class PngResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Source == null) return null;
            // The folder part of Source uses dots, because embedded resource names join folders
            // with dots.
            return ImageSource.FromResource($"LibraryShared.Resources.Images.{Source}.png", typeof(PngResourceExtension).GetTypeInfo().Assembly);
        }
    }
}
