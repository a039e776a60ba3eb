// Stand-in for the Xamarin.Essentials package (its netstandard build throws on every device call): only the members PelsaTo uses.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// The answer to a permission request.
    /// </summary>
    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Disabled,
        Granted,
        Restricted
    }

    /// <summary>
    /// Runtime permission prompts; here every request is recorded and granted.
    /// </summary>
    public static class Permissions
    {
        /// <summary>
        /// Type names of the permissions requested so far, oldest first (thread-safe).
        /// </summary>
        public static IList<string> Requested { get; } = new SynchronizedList<string>();

        /// <summary>
        /// Records the request in <see cref="Requested"/> and answers Granted.
        /// </summary>
        public static Task<PermissionStatus> RequestAsync<TPermission>()
            where TPermission : BasePermission, new()
        {
            Requested.Add(typeof(TPermission).Name);
            return Task.FromResult(PermissionStatus.Granted);
        }

        /// <summary>
        /// Base of every permission kind.
        /// </summary>
        public abstract class BasePermission
        {
        }

        /// <summary>
        /// Reading the network state.
        /// </summary>
        public class NetworkState : BasePermission
        {
        }

        /// <summary>
        /// Phone access.
        /// </summary>
        public class Phone : BasePermission
        {
        }
    }
}
