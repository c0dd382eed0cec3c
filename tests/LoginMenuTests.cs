// The logins (Inicio, Inicio2, Inicio3, Inicio4), the main menus (MainMenu, MainMenu2) and the Motos menus (WebForm1Motos, WebForm1).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives the login pages and menus through Browser and checks where each user lands and which
    /// links each profile gets. Logins use the password "pam" followed by the user name. The key
    /// field is the current time in milliseconds modulo 100,000,000 plus 100,000,000, so it stays
    /// between 100,000,000 and 199,999,999 and fits an int. It serves as the id of every row a test
    /// seeds.
    /// </summary>
    public class LoginMenuTests : IDisposable
    {
        // one bike in the US warehouse for dealer 1001 (and a dealer of another group), removed after each test
        readonly int key = 100000000 + (int)(DateTime.Now.Ticks / 10000 % 100000000);
        string Vin => "LM" + key;
        /// <summary>
        /// Set by SeedBike, so Dispose issues deletes only for the tests that inserted rows; xUnit
        /// calls Dispose after each test.
        /// </summary>
        bool seeded;

        /// <summary>
        /// Every id below is key, so one bike, its product, family, ASN, stock and arrival all
        /// share that number. Dealer 1001 is both ordering and tagged dealer, and the stock row
        /// holds a quantity of 1 in warehouse 1.
        /// </summary>
        void SeedBike()
        {
            seeded = true;
            Db.Execute("Cydevex", "INSERT INTO FamiliaPT (FamiliaPT, Descripcion) VALUES (@p0, 'Touring')", key);
            Db.Execute("Cydevex", "INSERT INTO Producto (Producto, ClaveProducto, Descripcion, FamiliaPT) VALUES (@p0, 'FLHX', 'Street Glide', @p0)", key);
            Db.Execute("Cydevex", "INSERT INTO ASN (AñoASN, FolioASN, NumeroDocumento, OrderingDealer, TaggedDealer, Status) VALUES (2098, @p0, 'INV', 1001, 1001, 'PENDIENTE')", key);
            Db.Execute("Cydevex", "INSERT INTO ASNDetalle (AñoASN, FolioASN, Producto, Serie, Model, Color, BikeStatus) VALUES (2098, @p0, @p0, @p1, 2012, 'Black', 1)", key, Vin);
            Db.Execute("Cydevex", "INSERT INTO ExistenciaSerieLote (Almacen, Producto, Consecutivo, Serie, Cantidad) VALUES (1, @p0, 1, @p1, 1)", key, Vin);
            Db.Execute("Cydevex", "INSERT INTO Entrada (Almacen, AñoEPT, EntradaPT, FLlegada) VALUES (1, 2098, @p0, @p1)", key, DateTime.Now.AddDays(-5));
            Db.Execute("Cydevex", "INSERT INTO DetalleEntrada (Almacen, AñoEPT, EntradaPT, Producto, Consecutivo) VALUES (1, 2098, @p0, @p0, 1)", key);
            // A customer in the group 'other', named "Other " + key, which the administrator's
            // dealer combo lists and the dealer's does not.
            Db.Execute("Cydevex", "INSERT INTO Cliente (Cliente, NumeroCliente, RazonSocial, GrupoUsuarios) VALUES (@p0, @p0, @p1, 'other')", key, "Other " + key);
        }

        public void Dispose()
        {
            if (!seeded) return;
            // Detail rows are deleted before the rows they hang from: DetalleEntrada before
            // Entrada, ASNDetalle before ASN, and Producto before FamiliaPT.
            foreach (var sql in new[] { "DELETE FROM DetalleEntrada WHERE EntradaPT = @p0", "DELETE FROM Entrada WHERE EntradaPT = @p0",
                "DELETE FROM ExistenciaSerieLote WHERE Producto = @p0", "DELETE FROM ASNDetalle WHERE FolioASN = @p0", "DELETE FROM ASN WHERE FolioASN = @p0",
                "DELETE FROM Producto WHERE Producto = @p0", "DELETE FROM FamiliaPT WHERE FamiliaPT = @p0", "DELETE FROM Cliente WHERE Cliente = @p0" })
                Db.Execute("Cydevex", sql, key);
        }

        /// <summary>
        /// The order here matches the digits of the profile strings in the enabling test: digit i
        /// is 1 when NavLinks[i] is enabled.
        /// </summary>
        static readonly string[] NavLinks = { "ln_Consulta", "LinkButton2", "lnStatus", "lnReporting", "lnDealers", "lnShipment", "lnSelling", "lnAdmon", "lnSwap" };
        static readonly string[] ReportLinks = { "ln_Rep2", "ln_Rep3", "ln_Rep4", "ln_Rep5", "lnBikesAtStore", "lnBikesSold", "ln_BikeStatus" };

        static string Input(Browser b, string name) => Regex.Match(b.Html, "<input[^>]*name=\"" + name + "\"[^>]*>").Value;
        /// <summary>
        /// A link is taken as disabled only when its anchor carries aspNetDisabled; an id that is
        /// absent gives an empty match and so counts as enabled.
        /// </summary>
        static bool Enabled(Browser b, string id) => !Regex.Match(b.Html, "<a[^>]*id=\"" + id + "\"[^>]*>").Value.Contains("aspNetDisabled");
        /// <summary>
        /// Returns the ids that occur in the page, kept in the order of ids, so they can be
        /// compared with an expected array.
        /// </summary>
        static string[] Shown(Browser b, IEnumerable<string> ids) => ids.Where(id => b.Html.Contains("id=\"" + id + "\"")).ToArray();
        /// <summary>
        /// Requires href to come right after the id attribute; without a match it returns an empty
        /// string.
        /// </summary>
        static string Href(Browser b, string id) => Regex.Match(b.Html, "<a id=\"" + id + "\" href=\"([^\"]*)\"").Groups[1].Value;

        /// <summary>
        /// With menu set, a postback with that event target follows, as a click on that menu link
        /// would.
        /// </summary>
        static Browser Motos(string user, string menu = null)
        {
            var b = new Browser();
            b.Login(user, "pam" + user);
            b.Get("WebForm1Motos.aspx");
            if (menu != null) b.PostBack(eventTarget: menu);
            return b;
        }

        [Fact]
        public void Inicio4SendsAGoodLoginToItsMainMenuWhoseLinksOpenTheMotosAndPamMenus()
        {
            var b = new Browser();
            b.Login("hdm", "pamhdm");
            Assert.Equal("MainMenu.aspx", b.Page);
            Assert.Equal("WebForm1Motos.aspx", Href(b, "hlMotos"));
            Assert.Equal("WebForm1PAM.aspx", Href(b, "hlPAM"));
            b.Get(Href(b, "hlMotos"));
            Assert.Contains(">HDM User</span>", b.Html);
            b.Get("MainMenu.aspx");
            b.Get(Href(b, "hlPAM"));
            Assert.Equal("WebForm1PAM.aspx", b.Page);
            Assert.Contains(">HDM User</span>", b.Html);

            b = new Browser();
            b.Login("acounting", "pamacounting");
            // The "acounting" user is sent to MainMenu2 instead of MainMenu, yet gets the same two
            // links.
            Assert.Equal("MainMenu2.aspx", b.Page);
            Assert.Equal("WebForm1Motos.aspx", Href(b, "hlMotos"));
            Assert.Equal("WebForm1PAM.aspx", Href(b, "hlPAM"));
            b.Get(Href(b, "hlMotos"));
            Assert.Contains(">Accounting User</span>", b.Html);
        }

        [Fact]
        public void Inicio4WarnsOnABadLoginAndStillTakesAGoodOne()
        {
            var b = new Browser();
            b.Get("Inicio4.aspx");
            Assert.DoesNotContain("no se ha autenticado", b.Html);
            // Click posts the image button with the given field values while staying on the page.
            b.Click("btLogin", new Dictionary<string, string> { ["edUser"] = "hdm", ["edPassword"] = "wrong" });
            Assert.Equal("Inicio4.aspx", b.Page);
            Assert.Contains("Usted no se ha autenticado en el sistema", b.Html);
            // A failed login empties the user box as well as showing the warning.
            Assert.Equal("", b.Fields["edUser"]);
            b.Click("btLogin", new Dictionary<string, string> { ["edUser"] = "hdm", ["edPassword"] = "pamhdm" });
            Assert.Equal("MainMenu.aspx", b.Page);

            b = new Browser();
            // Three failures in the same Browser, each from a fresh page load, are enough for the
            // correct password to be refused afterwards.
            for (int i = 0; i < 3; i++)
            {
                b.Get("Inicio4.aspx");
                b.Click("btLogin", new Dictionary<string, string> { ["edUser"] = "hdm", ["edPassword"] = "wrong" });
            }
            b.Get("Inicio4.aspx");
            b.Click("btLogin", new Dictionary<string, string> { ["edUser"] = "hdm", ["edPassword"] = "pamhdm" });
            Assert.Equal("Inicio4.aspx", b.Page);
        }

        [Fact]
        public void Inicio3ShowsItsLinksAfterALoginAndDisablesTheButtonAfterThreeFailures()
        {
            var b = new Browser();
            b.Get("Inicio3.aspx");
            Assert.DoesNotContain("id=\"hlMotos\"", b.Html);
            // Inicio3 stays in place after a good login: it shows the Motos and PAM links and
            // hides the login form.
            b.Submit("btLogin", new Dictionary<string, string> { ["edUser"] = "hdmc", ["edPassword"] = "pamhdmc" });
            Assert.Equal("WebForm1PAM.aspx", Href(b, "hlPAM"));
            Assert.DoesNotContain("name=\"edUser\"", b.Html);
            b.Get(Href(b, "hlMotos"));
            Assert.Contains(">HDMC User</span>", b.Html);

            b = new Browser();
            b.Get("Inicio3.aspx");
            // The button is checked before each of the three failures, so it is still enabled
            // after the second and disabled only after the third.
            for (int i = 1; i <= 3; i++)
            {
                Assert.DoesNotContain("disabled", Input(b, "btLogin"));
                b.Submit("btLogin", new Dictionary<string, string> { ["edUser"] = "hdmc", ["edPassword"] = "wrong" });
                Assert.Contains("Usted no se ha autenticado en el sistema", b.Html);
                Assert.DoesNotContain("id=\"hlMotos\"", b.Html);
            }
            Assert.Contains("disabled", Input(b, "btLogin"));
            // A fresh GET still renders the button disabled, so the failure count outlives the
            // page's own postbacks.
            b.Get("Inicio3.aspx");
            Assert.Contains("disabled", Input(b, "btLogin"));
        }

        [Fact]
        public void InicioLogsInThroughItsWiredButtonAndInicio2Opens()
        {
            var b = new Browser();
            b.Get("Inicio.aspx");
            // Inicio names its password box edPass, unlike the other logins, and logs in through
            // Button1.
            b.Submit("Button1", new Dictionary<string, string> { ["edUser"] = "hdm", ["edPass"] = "wrong" });
            Assert.Contains("id=\"lblMensaje\"", b.Html);
            Assert.DoesNotContain("id=\"liMotos\"", b.Html);
            b.Submit("Button1", new Dictionary<string, string> { ["edUser"] = "hdm", ["edPass"] = "pamhdm" });
            Assert.DoesNotContain("id=\"lblMensaje\"", b.Html);
            // After a good login Inicio renders its own liPAM and liMotos links in place of the
            // message label.
            Assert.Equal("WebForm1PAM.aspx", Href(b, "liPAM"));
            b.Get(Href(b, "liMotos"));
            Assert.Contains(">HDM User</span>", b.Html);

            b.Get("Inicio2.aspx");
            Assert.Equal(200, b.Status);
            Assert.True(b.Inputs.ContainsKey("edUser") && b.Inputs.ContainsKey("edPassword"));
        }

        [Fact]
        public void WebForm1MotosEnablesItsLinksByProfileAndSendsNoSessionToTheLogin()
        {
            // Each string is read against NavLinks; for "dealer", 100010101 enables ln_Consulta
            // (digit 0), lnDealers (4), lnSelling (6) and lnSwap (8).
            var expected = new Dictionary<string, string> {
                ["administrator"] = "111111111", ["acounting"] = "111111111", ["dealer"] = "100010101", ["dealerRequest"] = "110010101",
                ["hdm"] = "100110101", ["hdmc"] = "111110111", ["3pl"] = "111111101", ["asp"] = "000000000", ["operator"] = "000001000" };
            foreach (var profile in expected)
            {
                var b = Motos(profile.Key);
                Assert.Equal(profile.Value, string.Concat(NavLinks.Select(id => Enabled(b, id) ? "1" : "0")));
            }
            var anonymous = new Browser();
            anonymous.Get("WebForm1Motos.aspx");
            // Without a login the Motos menu sends the request on to the Inicio4 login page.
            Assert.Equal("Inicio4.aspx", anonymous.Page);
        }

        [Fact]
        public void WebForm1MotosShowsTheReportLinksByProfileAndEachFillsTheDealerCombo()
        {
            SeedBike();
            var b = Motos("administrator", "ln_Consulta");
            // The administrator sees all seven report links, in the order of ReportLinks.
            Assert.Equal(ReportLinks, Shown(b, ReportLinks));
            foreach (var link in ReportLinks)
            {
                // The link's visible text is captured, as the report button is expected to take it
                // as its caption.
                string caption = Regex.Match(b.Html, "id=\"" + link + "\"[^>]*>([^<]*)<").Groups[1].Value;
                b.PostBack(eventTarget: link);
                Assert.Contains("value=\"" + caption + "\"", Input(b, "Bt_Reporte"));
                // Every report except Bike Status fills the dealer combo, and for the
                // administrator it includes the 'other' group's customer seeded above.
                if (link != "ln_BikeStatus")
                    Assert.Contains("<option value=\"" + key + "\">Other " + key + "</option>", b.Html);
            }
            b.PostBack(eventTarget: "lnDealers");
            // After lnDealers the menu narrows the report links to the four a dealer has.
            Assert.Equal(new[] { "ln_Rep2", "ln_Rep3", "lnBikesAtStore", "lnBikesSold" }, Shown(b, ReportLinks));

            b = Motos("dealer", "ln_Consulta");
            Assert.Equal(new[] { "ln_Rep2", "ln_Rep3", "lnBikesAtStore", "lnBikesSold" }, Shown(b, ReportLinks));
            // For a dealer, ln_Rep3 carries the caption "Bikes Delivered To Dealer".
            Assert.Contains(">Bikes Delivered To Dealer</a>", b.Html);
            b.PostBack(eventTarget: "ln_Rep2");
            Assert.Contains("<option value=\"1001\">Dealer 1001</option>", b.Html);
            // The dealer's combo lists dealer 1001 and leaves out the customer of the other group.
            Assert.DoesNotContain("Other " + key, b.Html);
        }

        [Fact]
        public void BtReporteRunsTheReportOnGridResultadosOrOnWebForm5ForADealer()
        {
            SeedBike();
            var b = Motos("administrator", "ln_Consulta");
            b.PostBack(eventTarget: "ln_Rep2");
            // With a dealer chosen in cmb_Dealer, the administrator's report opens on
            // GridResultados.
            b.Submit("Bt_Reporte", new Dictionary<string, string> { ["cmb_Dealer"] = "1001" });
            Assert.Equal("GridResultados.aspx", b.Page);
            Assert.Contains("Bikes In US Warehouse", b.Html);
            Assert.Contains(Vin, b.Html);

            b = Motos("dealer", "ln_Consulta");
            b.PostBack(eventTarget: "ln_Rep2");
            // A dealer posts no combo value, and the report opens on WebForm5 instead.
            b.Submit("Bt_Reporte");
            Assert.Equal("WebForm5.aspx", b.Page);
            Assert.Contains(Vin, b.Html);
        }

        [Fact]
        public void BikeStatusOpensDetalleBikeForAKnownVinOnly()
        {
            SeedBike();
            var b = Motos("hdmc", "ln_Consulta");
            b.PostBack(eventTarget: "ln_BikeStatus");
            // An unknown VIN keeps the user on the menu and empties the VIN box.
            b.Submit("Bt_Reporte", new Dictionary<string, string> { ["TBVIN"] = "NO" + Vin });
            Assert.Equal("WebForm1Motos.aspx", b.Page);
            Assert.Equal("", b.Fields["TBVIN"]);
            b.Submit("Bt_Reporte", new Dictionary<string, string> { ["TBVIN"] = Vin });
            Assert.Equal("DetalleBike.aspx", b.Page);
            Assert.Contains("Street Glide", b.Html);

            b = Motos("hdm", "ln_Consulta");
            b.PostBack(eventTarget: "ln_BikeStatus");
            // The hdm profile stays on the menu even with a VIN that exists, so opening the detail
            // depends on the profile as well.
            b.Submit("Bt_Reporte", new Dictionary<string, string> { ["TBVIN"] = Vin });
            Assert.Equal("WebForm1Motos.aspx", b.Page);
        }

        [Fact]
        public void WebForm1MotosMenuLinksOpenTheirPages()
        {
            // Each tuple names the user whose profile has the link, the link, and the page it must
            // open; LinkButton1 leads to WebForm1PAM for the administrator and WebForm10PAM for
            // acounting.
            var targets = new[] {
                ("administrator", "LinkButton2", "WebForm4.aspx"), ("administrator", "lnStatus", "ApproveRequest.aspx"),
                ("administrator", "lnReporting", "Reporteador.aspx"), ("administrator", "lnShipment", "ShipmentInformation.aspx"),
                ("dealer", "lnSelling", "Selling.aspx"), ("administrator", "lnAdmon", "UserAdmon.aspx"),
                ("hdmc", "lnSwap", "ProgramaImportacion.aspx"), ("administrator", "btChangePassword", "ChangePassword.aspx"),
                ("administrator", "btMail", "MailSugerencias.aspx"), ("dealer", "lnDealers", "ReceiveMotosDealer.aspx"),
                ("administrator", "LinkButton1", "WebForm1PAM.aspx"), ("acounting", "LinkButton1", "WebForm10PAM.aspx"),
                ("administrator", "logout", "Inicio4.aspx") };
            foreach (var (user, link, page) in targets)
            {
                var b = Motos(user, link);
                // The message names the user, link and actual page, so a failure shows which of
                // the thirteen pairs went wrong.
                Assert.True(page == b.Page, user + " " + link + " -> " + b.Page);
            }
        }

        [Fact]
        public void WebForm1LogsInInlineAndRunsADealerReportOnWebForm5()
        {
            SeedBike();
            var b = new Browser();
            b.Get("WebForm1.aspx");
            // WebForm1 takes its login from the Ed_Login and Ed_Pass boxes through a postback of
            // ln_Go.
            b.PostBack(new Dictionary<string, string> { ["Ed_Login"] = "dealer", ["Ed_Pass"] = "wrong" }, "ln_Go");
            Assert.DoesNotContain(">Dealer User</span>", b.Html);
            b.PostBack(new Dictionary<string, string> { ["Ed_Login"] = "dealer", ["Ed_Pass"] = "pamdealer" }, "ln_Go");
            Assert.Contains(">Dealer User</span>", b.Html);
            // Once logged in, the inline login boxes are no longer rendered.
            Assert.False(b.Inputs.ContainsKey("Ed_Login"));
            // On WebForm1 the dealer gets ln_Consulta disabled and LinkButton2 enabled, the
            // reverse of the dealer's digits on WebForm1Motos.
            Assert.False(Enabled(b, "ln_Consulta"));
            Assert.True(Enabled(b, "LinkButton2"));
            b.PostBack(eventTarget: "lnDealers");
            b.PostBack(eventTarget: "ln_Rep2");
            // Reports are reached through lnDealers here, and Bt_Reporte then opens WebForm5 with
            // the seeded bike.
            b.Submit("Bt_Reporte");
            Assert.Equal("WebForm5.aspx", b.Page);
            Assert.Contains(Vin, b.Html);
        }
    }
}
