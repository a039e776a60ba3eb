// Stand-in for the Xamarin.Essentials package (its netstandard build throws on every device call): only the members PelsaTo uses.
namespace Xamarin.Essentials
{
    /// <summary>
    /// The installed app's version.
    /// </summary>
    public static class VersionTracking
    {
        /// <summary>
        /// The running version, "1.0.0" unless the device stand-in sets another.
        /// </summary>
        public static string CurrentVersion { get; set; } = "1.0.0";
    }
}
