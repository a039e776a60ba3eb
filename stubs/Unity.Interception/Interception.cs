// Stand-in for the Unity.Interception package (not served here): only the Interception extension
// PelsaTo adds. It adds no behaviour; the app registers no interception policies.
namespace Unity.Interception
{
    /// <summary>
    /// Container extension that the app adds before its registrations; it changes nothing.
    /// </summary>
    public class Interception : Unity.Extension.UnityContainerExtension
    {
        /// <summary>
        /// Nothing to set up: no interceptors, behaviours or policies exist here.
        /// </summary>
        protected override void Initialize()
        {
        }
    }
}
