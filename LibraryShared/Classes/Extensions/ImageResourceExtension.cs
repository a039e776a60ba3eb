/*
 * XAML markup extension that loads an embedded SVG from this assembly; Source="Icons.home"
 * resolves to LibraryShared.Resources.Images.Icons.home.svg.
 */
using System;
using System.Reflection;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryShared.Classes.Extensions
{
    /// <summary>
    /// Imagen SVG incrustada en LibraryShared.Resources.Images: Source="Carpeta.nombre".
    /// </summary>
    [ContentProperty(nameof(Source))]
    public class ImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // No Source yields no image.
            if (Source == null) return null;
            // Only resources embedded in the assembly that defines this extension are found.
            return SvgImageSource.FromResource($"LibraryShared.Resources.Images.{Source}.svg", typeof(ImageResourceExtension).GetTypeInfo().Assembly);
        }
    }
}
