// Stand-in for the FFImageLoading.Svg.Forms package (not served here): only the members PelsaTo uses.
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
    /// <summary>
    /// Image view for SVG sources; the XAML and code set only properties Image already has.
    /// </summary>
    public class SvgCachedImage : Image
    {
    }
}
