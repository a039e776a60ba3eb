// Stand-in for the FFImageLoading.Svg.Forms package (not served here): only the members PelsaTo uses.
namespace FFImageLoading.Svg.Forms
{
    /// <summary>
    /// SVG support registration.
    /// </summary>
    public static class SvgImage
    {
        /// <summary>
        /// A no-op here: nothing needs registering, and nothing is recorded.
        /// </summary>
        public static void RegisterAssembly()
        {
        }
    }
}
