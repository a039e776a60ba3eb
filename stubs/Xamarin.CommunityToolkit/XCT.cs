// Stand-in for the Xamarin.CommunityToolkit package (not served here): only the members PelsaTo uses.
namespace Xamarin.CommunityToolkit.Helpers
{
    /// <summary>
    /// Entry point of the toolkit.
    /// </summary>
    public static class XCT
    {
        /// <summary>
        /// Does nothing: there are no platform-specific toolkit parts to initialize here.
        /// </summary>
        public static void Init()
        {
        }
    }
}
