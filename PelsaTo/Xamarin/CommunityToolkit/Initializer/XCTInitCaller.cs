using Xamarin.CommunityToolkit.Helpers;

namespace Xamarin.CommunityToolkit.Initializer
{
    /// <summary>
    /// Does the initialization of platform-specific Community Toolkit parts.
    /// </summary>
    sealed class XCTInitCaller
    {
        /// <summary>
        /// Calls <see cref="XCT.Init"/> to do the actual initialization for platform-specific
        /// Community Toolkit parts.
        /// </summary>
        public void CallInit() => XCT.Init();
    }
}
