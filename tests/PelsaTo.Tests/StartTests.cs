/*
 * Drives a Session through the app's first launch: help steps, then the portal web view once they
 * are closed, a restart that skips them, and an update prompt triggered by seeded version data.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xamarin.Essentials;
using Xunit;

namespace PelsaTo.Tests
{
    /// <summary>
    /// Job: first start of the app, with its help screens and the version check.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void FirstStartShowsTheHelpThenThePortalAndTheSecondStartGoesStraightToThePortal()
        {
            using var session = Session.Start();
            session.Expect("accescontrol-stepone");
            // The fourth help step is already on the screen while the first is expected, so all
            // steps are present at once.
            Assert.Contains("accescontrol-stepfour", session.Phone.Screen());
            Assert.Contains("NetworkState", Permissions.Requested);

            session.Tap("X");
            session.Expect("[web https://cologin.portal.example/]");

            // The portal still opens straight away after the restart, so the app remembers that
            // the help was seen.
            session.Restart();
            session.Expect("[web https://cologin.portal.example/]");
            Assert.DoesNotContain("accescontrol", session.Phone.Screen());
        }

        [Fact]
        public void ANewerStoreVersionAsksToUpdateAndOpensTheStore()
        {
            using var session = Session.Start(seed => seed["versions"] = new JsonObject { ["iOS"] = "9.1", ["Android"] = "9.1" });
            session.Expect("Hay una nueva versión disponible");
            // Clearing the list here means only URIs opened after the answer count.
            Browser.OpenedUris.Clear();

            session.Do("answer Aceptar");

            // The prompt comes back after Aceptar, and the help screens stay hidden behind it.
            Assert.True(session.Phone.WaitFor("Hay una nueva versión disponible"));
            Assert.Contains(Browser.OpenedUris, uri => uri.Contains("APP_PACKAGE_ID") || uri.Contains("APP_STORE_ID"));
            Assert.DoesNotContain("accescontrol", session.Phone.Screen());
        }
    }
}
