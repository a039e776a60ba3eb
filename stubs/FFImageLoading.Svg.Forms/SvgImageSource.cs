// Stand-in for the FFImageLoading.Svg.Forms package (not served here): only the members PelsaTo uses.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
    /// <summary>
    /// Image source holding the text of an SVG read from an embedded resource.
    /// </summary>
    public class SvgImageSource : ImageSource
    {
        private SvgImageSource(string resource, string svg)
        {
            Resource = resource;
            Svg = svg;
        }

        /// <summary>
        /// Manifest resource name the source was created from.
        /// </summary>
        public string Resource { get; }

        /// <summary>
        /// The SVG text, or null when the assembly has no such resource.
        /// </summary>
        public string Svg { get; }

        /// <summary>
        /// Reads the embedded resource <paramref name="resource"/> (its full manifest name) from
        /// <paramref name="resolvingAssembly"/>, or from the calling assembly when null. The size,
        /// unit and replacement arguments are accepted and not used: nothing is rendered here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SvgImageSource FromResource(string resource, Assembly resolvingAssembly = null,
            int vectorWidth = 0, int vectorHeight = 0, bool useDipUnits = true,
            Dictionary<string, string> replaceStringMap = null)
        {
            var assembly = resolvingAssembly ?? Assembly.GetCallingAssembly();
            return new SvgImageSource(resource, ReadResource(assembly, resource));
        }

        private static string ReadResource(Assembly assembly, string resource)
        {
            if (assembly == null || string.IsNullOrEmpty(resource))
            {
                return null;
            }

            using (var stream = assembly.GetManifestResourceStream(resource))
            {
                if (stream == null)
                {
                    return null;
                }

                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
