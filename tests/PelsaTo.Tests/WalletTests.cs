/*
 * Walks a signed-in session into the wallet module and checks three things. It checks a project's
 * totals and advances and the company-wide total. It checks the no-permission page when a role is
 * removed from the seed. It checks the statement export, confirming the saved files through the
 * phone log. OpenWallet returns a session that the caller must dispose, which each test does with
 * using.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace PelsaTo.Tests
{
    /// <summary>
    /// Job: wallet status of a project or of the whole company, and the statement export.
    /// </summary>
    public class WalletTests
    {
        /// <summary>
        /// Signs in and picks the given project in the wallet picker, stopping once DETALLE DE
        /// CARTERA is on screen; the caller owns the returned session.
        /// </summary>
        private static Session OpenWallet(string project)
        {
            var session = SessionTests.SignIn();
            session.Tap("Concreto");
            session.Tap("ESTADO DE CARTERA");
            session.Tap("Selecciona tu proyecto");
            session.Tap(project);
            session.Expect("DETALLE DE CARTERA");
            return session;
        }

        [Fact]
        public void AProjectShowsItsBalanceAndAdvancesAndTheWholeCompanyItsTotals()
        {
            using var session = OpenWallet("Torres del Parque");
            session.Tap("DETALLE DE CARTERA");
            session.Expect("Total cartera: $ 78.200.000");
            session.Do("back");
            session.Tap("ANTICIPOS");
            session.Expect("AN-7702");
            session.Do("back");

            // Tapping the current project name reopens the picker, so the whole company can be
            // chosen instead.
            session.Tap("Torres del Parque");
            session.Tap("TODA LA COMPAÑÍA");
            session.Tap("DETALLE DE CARTERA");

            // The company total is larger than the single project's 78.200.000, so the view really
            // switched scope.
            session.Expect("Total cartera: $ 216.800.000");
        }

        [Fact]
        public void WithoutTheWalletRoleThePermissionPageLeadsBackToTheModule()
        {
            // Removes the second role of the first seeded user; this depends on the seed's user
            // and role order.
            using var session = Session.Start(seed => seed["users"][0]["roles"].AsArray().RemoveAt(1)).SignedIn();
            session.Tap("Concreto");
            session.Tap("ESTADO DE CARTERA");
            session.Expect("No tienes permisos para ingresar a Concreto.");

            session.Do("back");
            session.Expect("HACER UN PEDIDO");
        }

        [Fact]
        public void TheStatementIsSavedAsPdfAndXls()
        {
            using var session = OpenWallet("Torres del Parque");
            session.Tap("EXPORTAR ESTADO DE CUENTA");
            // A download that fails on the network lets the next one start.
            System.Environment.SetEnvironmentVariable("PELSATO_API_URL", "http://127.0.0.1:1/");
            session.Tap("DESCARGAR PDF");
            session.Expect("Aceptar");
            // Points the variable back at the test backend, with a trailing slash, before the
            // retry.
            System.Environment.SetEnvironmentVariable("PELSATO_API_URL", session.Backend.Url + "/");
            session.Do("answer ok");
            session.Tap("DESCARGAR PDF");
            session.Expect("Se descargó el archivo");
            session.Do("answer ok");
            session.Tap("DESCARGAR EXCEL");
            session.Expect("Se descargó el archivo");

            // Saved files are found through phone log lines of the form "file: <path>", keeping
            // only the path.
            var files = session.Phone.Log.Select(line => Regex.Match(line, @"^file: (.+)$")).Where(m => m.Success).Select(m => m.Groups[1].Value).ToList();
            // A real PDF starts with the %PDF header.
            Assert.Contains(files, file => file.EndsWith(".pdf") && File.ReadAllText(file).StartsWith("%PDF"));
            // The spreadsheet is read as text and must carry the project name.
            Assert.Contains(files, file => file.EndsWith(".xls") && File.ReadAllText(file).Contains("Torres del Parque"));
        }
    }
}
