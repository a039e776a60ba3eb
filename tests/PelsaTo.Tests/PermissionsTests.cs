/*
 * Covers the additional-permissions area: requesting a role in one application, requesting access
 * to a new NIT and a user with no company roles. OpenPermissions waits for the signed-in home
 * before opening the area. The NIT test meets each check in turn: no NIT, no role, an unregistered
 * NIT, and then a successful request that later shows as pending.
 */
using System.Text.Json.Nodes;
using Xunit;

namespace PelsaTo.Tests
{
    /// <summary>
    /// Jobs: review the permissions per application, ask for more roles, ask for a new NIT.
    /// </summary>
    public class PermissionsTests
    {
        /// <summary>
        /// Waiting for the company name makes sure the home has loaded before the permissions
        /// button is tapped.
        /// </summary>
        private static Session OpenPermissions(Session session)
        {
            session.Expect("Constructora Andina");
            session.Tap("PERMISOS ADICIONALES");
            session.Expect("CONFIGURAR PERMISOS");
            return session;
        }

        [Fact]
        public void ARequestedRoleIsConfirmedAndComesBackPending()
        {
            using var session = OpenPermissions(SessionTests.SignIn());
            session.Tap("CONCRETO");
            session.Expect("PERMISOS DE CONCRETO");
            // The screen lists a switch as its numbered line below its caption; here element 4
            // starts off.
            Assert.Contains("Certificados de calidad\n[4] switch: off", session.Phone.Screen());

            session.Under("Certificados de calidad", "toggle");
            session.Tap("SOLICITAR");
            session.Expect("Guardado Correctamente");
            session.Do("answer ok");
            session.Do("back");
            session.Tap("CONCRETO");

            // A requested role returns switched on but disabled while it waits for approval.
            session.Expect("Certificados de calidad\n[4] switch: on (disabled)");
        }

        [Fact]
        public void ANewNitIsCheckedAndThenRequested()
        {
            using var session = OpenPermissions(SessionTests.SignIn());
            session.Tap("SOLICITAR NUEVO NIT");
            session.Expect("Número de NIT");

            session.Tap("SOLICITAR PERMISOS");
            session.Expect("Debes ingresar un nit");
            session.Do("answer ok");

            // A NIT is now present, so the next refusal is for the missing role; "111" is refused
            // later as not a client.
            session.Under("Número de NIT", "type", "111");
            session.Tap("SOLICITAR PERMISOS");
            session.Expect("Debes seleccionar un Rol");
            session.Do("answer ok");

            session.Under("Toma de pedidos", "toggle");
            session.Tap("SOLICITAR PERMISOS");
            session.Expect("El NIT ingresado no se encuentra registrado como cliente.");
            session.Do("answer ok");

            session.Under("Número de NIT", "type", "860456789");
            session.Tap("SOLICITAR PERMISOS");
            session.Expect("Guardado Correctamente");
            session.Do("answer ok");
            // After a successful request the NIT entry is shown empty again.
            Assert.Contains("entry \"Ingresar\": \n", session.Phone.Screen());

            session.Do("back");
            session.Tap("CONCRETO");
            session.Expect("PENDIENTE DE APROBACIÓN - Obras Civiles del Caribe");
        }

        [Fact]
        public void AUserWithNoCompanyRolesSeesTheServiceMessageAndGoesBack()
        {
            // An empty roles array for the first seeded user; sign-in is done by hand instead of
            // with SignedIn.
            using var session = Session.Start(seed => seed["users"][0]["roles"] = new JsonArray());
            session.Tap("X");
            session.Do("web https://cologin.portal.example/?request=token-ana");
            session.Tap("PERMISOS ADICIONALES");

            session.Expect("intermitencia en el servicio");
            session.Do("answer ok");

            // The screen shows the home page's name once the user is sent back.
            session.Expect("TordeRaHomePage");
        }
    }
}
