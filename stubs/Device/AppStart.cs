// The only app-specific part of the phone: what the platform head registers, and the app it
// starts. Switching to another app is the one line in CreateApp.
using Common.Base.Dependencies.Handlers;
using Common.Base.Dependencies.Networking;
using Common.Base.Dependencies.Preferences;
using LibraryShared.Classes.Dependencies;
using Prism;
using Prism.Ioc;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DeviceStandIn
{
    internal static class AppStart
    {
        public static Application CreateApp()
        {
            return new PelsaTo.App(new PlatformInitializer());
        }
    }

    /// <summary>The registrations a phone's head project makes before the app's own.</summary>
    internal sealed class PlatformInitializer : IPlatformInitializer
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<IUserPreferencesDependency, PreferencesStore>();
            containerRegistry.RegisterSingleton<IFirebaseDependency, AnalyticsLog>();
            containerRegistry.RegisterSingleton<INetworkDependency, NetworkState>();
            containerRegistry.RegisterSingleton<ITlsClientHandler, TlsClientHandler>();
            containerRegistry.RegisterSingleton<IFileService, FileService>();
        }
    }

    /// <summary>User preferences kept by Xamarin.Essentials.Preferences (a file in the app data folder).</summary>
    internal sealed class PreferencesStore : IUserPreferencesDependency
    {
        public void StoreStringValue(string key, string value)
        {
            Preferences.Set(key, value);
        }

        public string GetStoredStringValue(string key)
        {
            return Preferences.Get(key, (string)null);
        }

        public void StoreBoolValue(string key, bool value)
        {
            Preferences.Set(key, value);
        }

        public bool GetStoredBoolValue(string key)
        {
            return Preferences.Get(key, false);
        }

        public void StoreIntValue(string key, int value)
        {
            Preferences.Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    /// <summary>Analytics that only writes a line to the log.</summary>
    internal sealed class AnalyticsLog : IFirebaseDependency
    {
        public void SendEvent(string category, string action)
        {
            Phone.RecordOnCurrent($"analytics: {category} / {action}");
        }

        public void SetUserId(string userId)
        {
            Phone.RecordOnCurrent($"analytics: user {userId}");
        }
    }

    /// <summary>The network state the WS repositories are handed (a marker here).</summary>
    internal sealed class NetworkState : INetworkDependency
    {
    }

    /// <summary>The platform TLS handler the WS repositories are handed (a marker here).</summary>
    internal sealed class TlsClientHandler : ITlsClientHandler
    {
    }
}
