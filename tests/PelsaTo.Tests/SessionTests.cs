/*
 * Checks sign-in through the portal page with known and unknown tokens, a restart with a stored
 * user, changing the company, module access by role and the payment-status app link. SignIn starts
 * a new session and signs in, and other test classes reuse it. Stored values are read through
 * Preferences under TOKEN_LOGIN and CURRENT_NIT.
 */
using System.Text.Json.Nodes;
using Xamarin.Essentials;
using Xunit;

namespace PelsaTo.Tests
{
    /// <summary>
    /// Jobs: sign in through the portal page, restart with a stored user, the TordeRa home
    /// (company, modules) and the payment-status app link.
    /// </summary>
    public class SessionTests
    {
        /// <summary>
        /// The sign-in page's address; the screen shows an open web page as a "[web address]" line.
        /// </summary>
        private const string Portal = "https://cologin.portal.example/";

        /// <summary>
        /// Starts as a new user, closes the help and signs in with the token.
        /// </summary>
        internal static Session SignIn(string token = "token-ana")
        {
            return Session.Start().SignedIn(token);
        }

        [Fact]
        public void ASeededTokenSignsInAndShowsTheHomeWithTheCompany()
        {
            using var session = SignIn();
            session.Expect("Constructora Andina");
            session.Expect("PERMISOS ADICIONALES");
            // The app log must hold the success line, not only the screen.
            Assert.Contains(session.Phone.Log, line => line.Contains("Ingreso exitoso"));
        }

        [Fact]
        public void AnUnknownTokenShowsTheErrorAndAFreshSignInPage()
        {
            using var session = SignIn("token-desconocido");
            session.Expect("ALERT");
            session.Do("answer ok");
            session.Expect("[web " + Portal + "]");
            // After the refused token nothing is stored under TOKEN_LOGIN.
            Assert.True(string.IsNullOrEmpty(Preferences.Get("TOKEN_LOGIN", null)));
        }

        [Fact]
        public void ARestartWithAStoredUserChecksTheTokenAgainAndEndsTheSession()
        {
            using var session = SignIn();
            session.Expect("Constructora Andina");

            // Restart keeps the data folder, so the app starts with the stored user and checks its
            // token again; the session ends on the sign-in page.
            session.Restart();

            session.Expect("[web " + Portal + "]");
            Assert.True(string.IsNullOrEmpty(Preferences.Get("TOKEN_LOGIN", null)));
        }

        [Fact]
        public void ChangingTheCompanyShowsTheChosenOneOnTheHome()
        {
            using var session = SignIn();
            session.Tap("Constructora Andina");
            session.Expect("SELECCIONA TU CLIENTE");

            session.Tap("Inversiones El Roble");

            session.Expect("Inversiones El Roble");
            Assert.DoesNotContain("Constructora Andina", session.Phone.Screen());
            // The chosen company's NIT becomes CURRENT_NIT.
            Assert.Equal("800234567", Preferences.Get("CURRENT_NIT", null));
        }

        [Fact]
        public void TheModulesOpenForAUserWithTheirRolesAndTheConcreteTitleBarGoesHome()
        {
            using var session = SignIn();
            session.Tap("Concreto");
            session.Expect("ConcretContainerPage");

            session.Tap("INICIO");
            session.Expect("PERMISOS ADICIONALES");

            session.Tap("Cemento");
            session.Expect("CementContainerPage");
        }

        [Fact]
        public void AUserWithoutTheConcreteRoleIsSentToRequestPermission()
        {
            // The token-luis user lacks the concrete role.
            using var session = SignIn("token-luis");
            session.Tap("Concreto");
            session.Expect("No tienes permisos");
        }

        [Fact]
        public void APaymentStatusLinkOpensTheWebSitePageAndOtherLinksDoNothing()
        {
            using var session = Session.Start();
            session.Tap("X");
            // A link with another host is ignored and the sign-in page stays.
            session.Do("link mirelor://otro.example/payment-status-app?id=7");
            session.Expect("[web " + Portal + "]");

            session.Do("link mirelor://portal.example/payment-status-app?id=7");

            // The portal.example link opens the same path and query over https.
            session.Expect("[web https://portal.example/payment-status-app?id=7]");
        }
    }
}
