// Pages reached from the Motos menu (UserAdmon and ChangePassword also from the PAM menu): UserAdmon, ChangePassword, MailSugerencias, Reporteador (+ Aviso), Selling, GetLastError.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class AdminPagesTests
    {
        /// <summary>
        /// Key is the time of day down to milliseconds as nine digits, e.g. "143015250". It is
        /// taken once when the class is first used, so every test here shares it and keeps its ids
        /// apart with its own prefix ("ua", "ub", "uc", "pw").
        /// </summary>
        static readonly string Key = DateTime.Now.ToString("HHmmssfff");

        /// <summary>Logs in, opens the Motos menu (MainMenu's hlMotos), or the PAM menu, and follows one of its links.</summary>
        static Browser Open(string user, string password, string link, string menu = "WebForm1Motos.aspx")
        {
            // Each call builds a new Browser, so the login, the menu and the link are all followed
            // in that one browser, and the caller gets it back on the page the link opened.
            var b = new Browser();
            b.Login(user, password);
            b.Get(menu);
            // The menu's link buttons are pressed as a postback whose event target is the link's
            // control id. The menu must have been loaded just before, so the postback is sent from
            // that page.
            b.PostBack(eventTarget: link);
            return b;
        }

        /// <summary>The page a login on Inicio4 ends on: its menu, or Inicio4 itself when refused.</summary>
        static string PageAfterLogin(string user, string password)
        {
            // A separate Browser keeps this login check away from the session the test is working
            // in. Page is the name of the page the login ended on.
            var b = new Browser();
            b.Login(user, password);
            return b.Page;
        }

        /// <summary>
        /// The password is always "pw" + id and the name "Name " + id, and the tests read both
        /// back. The dealer number fills GrupoUsuarios (as text) and DealerNo, and a null dealer
        /// leaves both null. 'N' inserts the user unblocked.
        /// </summary>
        static void AddUser(string id, string profile, int? dealer) =>
            Db.Execute("Cydevex", "INSERT INTO usuariosweb (UserId, Password, Nombre, Perfil, GrupoUsuarios, DealerNo, UserEmail, Bloqueado) " +
                "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, 'N')", id, "pw" + id, "Name " + id, profile, dealer?.ToString(), dealer, id + "@pam.example");

        /// <summary>Presses the grid's Select link of the row that shows this user id.</summary>
        static void SelectUser(Browser b, string id)
        {
            // The pattern finds the Select link whose row shows the user id two cells later, with
            // the quotes encoded as &#39;. It captures the grid control id, e.g.
            // "dgResultados2$ctl03$ctl00". Only the first matching row counts.
            var m = Regex.Match(b.Html, "__doPostBack\\(&#39;(dgResultados2\\$ctl\\d+\\$ctl00)&#39;,&#39;&#39;\\)\">Select</a></td><td>[^<]*</td><td>" + id + "</td>");
            // Failing here names the missing id instead of posting back with an empty target.
            Assert.True(m.Success, "no row for " + id);
            b.PostBack(eventTarget: m.Groups[1].Value);
        }

        [Fact]
        public void UserAdmonListsDealerUsersAndSavesTheOneLoadedIntoTheEditPanel()
        {
            string id = "ua" + Key;
            AddUser(id, "dealer", 1001);
            var b = Open("hdmc", "pamhdmc", "lnAdmon");
            // The dealer login shows with its password in clear and dealer 1001, while no cell
            // holds exactly "hdmc", the id of the signed-in account.
            Assert.Contains("<td>dealer</td><td>pamdealer</td><td>1001</td>", b.Html);
            Assert.DoesNotContain("<td>hdmc</td>", b.Html);
            SelectUser(b, id);
            // Selecting loads the stored row into the edit panel, including the "pw" + id password
            // that AddUser set.
            Assert.Equal(id, b.Fields["tbUserId"]);
            Assert.Equal("pw" + id, b.Fields["tbPassword"]);
            Assert.Equal("1001", b.Fields["tbDealer"]);
            Assert.Equal("dealer", b.Fields["cmb_Perfil"]);
            // Only three fields are posted with new values. "on" ticks the blocked box, which the
            // table stores as "S".
            b.Submit("btChanges", new Dictionary<string, string> {
                ["tbUserName"] = "Renamed", ["cmb_Perfil"] = "dealerRequest", ["cbBloqueado"] = "on" });
            Assert.Contains("User Id " + id + " succesfully updated.", b.Html);
            var row = Db.Query("Cydevex", "SELECT Nombre, Perfil, Bloqueado FROM usuariosweb WHERE UserId = @p0", id).Rows[0];
            // ItemArray follows the SELECT list: name, profile, then the blocked flag.
            Assert.Equal(new object[] { "Renamed", "dealerRequest", "S" }, row.ItemArray);
        }

        [Theory]
        [InlineData("WebForm1Motos.aspx")]
        [InlineData("WebForm1PAM.aspx")]
        public void UserAdmonCreatesAUserInTheDealersGroupWhoLogsInAndDeletesIt(string menu)
        {
            // menu[8] is the character after "WebForm1", 'M' or 'P', so the two runs of this
            // theory add "ubM" + Key and "ubP" + Key and never clash.
            string id = "ub" + menu[8] + Key;
            var b = Open("hdmc", "pamhdmc", "lnAdmon", menu);
            // btNewUser opens the new-user panel, whose dealer list must already offer dealer
            // 1001.
            b.Submit("btNewUser");
            Assert.Contains("<option value=\"1001\">Dealer 1001</option>", b.Html);
            b.Submit("Button1", new Dictionary<string, string> {
                ["tbUserName2"] = "New " + id, ["tbUserId2"] = id, ["tbPassword2"] = "pw", ["cmb_Dealer"] = "1001",
                ["tbEmail2"] = id + "@pam.example", ["cmb_perfil2"] = "dealer" });
            Assert.Contains("User Id " + id + " succesfully added.", b.Html);
            // The dealer picked in cmb_Dealer becomes the user's GrupoUsuarios, stored as the text
            // "1001".
            Assert.Equal("1001", Db.Scalar("Cydevex", "SELECT GrupoUsuarios FROM usuariosweb WHERE UserId = @p0", id));
            // A login in a fresh browser proves the new account works before the test deletes it.
            Assert.Equal("MainMenu.aspx", PageAfterLogin(id, "pw"));
            // The grid in b already lists the added user, so it is selected without reopening the
            // page.
            SelectUser(b, id);
            b.Submit("btDeleteUser");
            Assert.Contains("User Id " + id + " has been deleted.", b.Html);
            // Zero rows shows the delete removed the record, leaving nothing behind for later
            // runs.
            Assert.Equal(0, Db.Query("Cydevex", "SELECT 1 FROM usuariosweb WHERE UserId = @p0", id).Rows.Count);
        }

        [Fact]
        public void UserAdmonRefusesAMissingDealerOrUser()
        {
            string id = "uc" + Key;
            AddUser(id, "dealer", 1001);
            var b = Open("hdmc", "pamhdmc", "lnAdmon");
            SelectUser(b, id);
            // Only the dealer box changes, to a number no dealer has. The refusal text below keeps
            // the page's double space.
            b.Submit("btChanges", new Dictionary<string, string> { ["tbDealer"] = "9999" });
            Assert.Contains("because there is no  dealer with number 9999", b.Html);
            // Selecting again reloads the stored values before the next attempt.
            SelectUser(b, id);
            // The delete acts on whatever id is in tbUserId, here one that no row has, so it is
            // refused.
            b.Submit("btDeleteUser", new Dictionary<string, string> { ["tbUserId"] = "nobody" + Key });
            Assert.Contains("because there is not an existing user with user id nobody" + Key, b.Html);
            b.Submit("btNewUser");
            // Adding is refused for an id that already exists, even with a valid dealer picked.
            b.Submit("Button1", new Dictionary<string, string> { ["tbUserId2"] = id, ["cmb_Dealer"] = "1001" });
            Assert.Contains("because there is an existing user with user id " + id, b.Html);
            // DealerNo still being 1001 shows that none of the three refused actions wrote to the
            // row.
            Assert.Equal(1001, Db.Scalar("Cydevex", "SELECT DealerNo FROM usuariosweb WHERE UserId = @p0", id));
        }

        [Theory]
        [InlineData("WebForm1Motos.aspx")]
        [InlineData("WebForm1PAM.aspx")]
        public void ChangePasswordChangesTheLoginsPasswordOnlyWhenBothBoxesMatch(string menu)
        {
            // The id gets the same 'M' or 'P' suffix as in the creation theory. Profile "hdmc"
            // with no dealer gives a login whose password is "pw" + id.
            string id = "pw" + menu[8] + Key;
            AddUser(id, "hdmc", null);
            var b = Open(id, "pw" + id, "btChangePassword", menu);
            // The current password is shown only as eight asterisks and never in clear.
            Assert.Contains(">********<", b.Html);
            Assert.DoesNotContain("pw" + id + "<", b.Html);
            // Different boxes are refused, and the stored password stays "pw" + id.
            b.Submit("btActualizaPassword", new Dictionary<string, string> { ["tbPassword"] = "a", ["tbConfirmaPassword"] = "b" });
            Assert.Contains("Password can not be changed", b.Html);
            Assert.Equal("pw" + id, Db.Scalar("Cydevex", "SELECT Password FROM usuariosweb WHERE UserId = @p0", id));
            b.Submit("btActualizaPassword", new Dictionary<string, string> { ["tbPassword"] = "new", ["tbConfirmaPassword"] = "new" });
            Assert.Contains("Password has been changed", b.Html);
            Assert.Equal("new", Db.Scalar("Cydevex", "SELECT Password FROM usuariosweb WHERE UserId = @p0", id));
            // A second change made from the same page must also be saved.
            b.Submit("btActualizaPassword", new Dictionary<string, string> { ["tbPassword"] = "newer", ["tbConfirmaPassword"] = "newer" });
            Assert.Contains("Password has been changed", b.Html);
            Assert.Equal("newer", Db.Scalar("Cydevex", "SELECT Password FROM usuariosweb WHERE UserId = @p0", id));
            // After the changes only the last password logs in. The first one lands back on
            // Inicio4.aspx.
            Assert.Equal("MainMenu.aspx", PageAfterLogin(id, "newer"));
            Assert.Equal("Inicio4.aspx", PageAfterLogin(id, "pw" + id));
        }

        [Fact]
        public void MailSugerenciasMailsTheSuggestionToSupport()
        {
            // The body carries Key so that this message can be picked out among the sink's others.
            string body = "Suggestion " + Key;
            var b = Open("hdmc", "pamhdmc", "btMail");
            // One second earlier than now, so a mail stamped within the same second still counts
            // as sent after this point.
            var before = DateTime.Now.AddSeconds(-1);
            b.Submit("Bt_Reporte", new Dictionary<string, string> { ["tbBodyMail"] = body });
            Assert.Contains("Your e-mail has been sent. Thank You.", b.Html);
            // Single fails when no message holds this body, and also when more than one does.
            var mail = Repo.MailsSince(before).Single(t => t.Contains(body));
            Assert.Contains("X-Sink-From: <soporte@company.example>", mail);
            Assert.Contains("X-Sink-To: <comments@company.example>", mail);
            Assert.Contains("Subject: Web Site HD. Comments Suggestions.", mail);
            // once the session has expired, the button leads to the login and sends nothing
            var late = Open("hdmc", "pamhdmc", "btMail");
            // The session expires after the page has opened, so the button press is the first
            // request made without it.
            late.ExpireSession();
            late.Submit("Bt_Reporte", new Dictionary<string, string> { ["tbBodyMail"] = "Late " + body });
            Assert.Equal("WebForm1.aspx", late.Page);
            // The same start time is used, so any mail holding "Late " + body would fail the test.
            Assert.DoesNotContain(Repo.MailsSince(before), t => t.Contains("Late " + body));
        }

        [Fact]
        public void ReporteadorSavesTheRequestWithItsFieldsAndDatesThenAvisoGoesBack()
        {
            // Dropping Key's first digit leaves eight digits, e.g. "143015250" gives 43015250.
            // That number serves as both the family and the product number.
            int n = int.Parse(Key.Substring(1));
            string email = "rep" + Key + "@pam.example";
            // The new family and product give the page's family and model lists an entry the test
            // can look for.
            Db.Execute("Cydevex", "INSERT INTO familiapt (familiapt, descripcion) VALUES (@p0, @p1)", n, "Family " + Key);
            Db.Execute("Cydevex", "INSERT INTO producto (producto, claveproducto, descripcion, familiapt) VALUES (@p0, @p1, @p2, @p3)", n, "K" + Key, "Model " + Key, n);
            var b = Open("administrator", "pamadministrator", "lnReporting");
            Assert.Contains("<option value=\"1001\">Dealer 1001</option>", b.Html);
            Assert.Contains("<option value=\"" + n + "\">Family " + Key + "</option>", b.Html);
            Assert.Contains("<option value=\"" + n + "\">Model " + Key + "</option>", b.Html);
            // cbCampos$0 and cbCampos$2 tick the first and third field boxes. The dates are posted
            // as yyyy-MM-dd.
            var form = new Dictionary<string, string> {
                ["cmbDealer"] = "1001", ["cmbFamilia"] = n.ToString(), ["cmbModelo"] = n.ToString(), ["cbCampos$0"] = "Ordering Dealer", ["cbCampos$2"] = "Year",
                ["ClearenceDateIni"] = "2024-03-05", ["ClearenceDateFin"] = "2024-03-05", ["DateInIni"] = "2023-12-24", ["DateInFin"] = "2024-01-31",
                ["DateOutIni"] = "2024-08-01", ["DateOutFin"] = "2024-04-30", ["tbHDNumber"] = "VIN" + Key };
            // The first submit leaves out tbEmail, so the page only asks for it.
            b.Submit("Button1", form);
            Assert.Contains("E-mail is required", b.Html);
            form["tbEmail"] = email;
            b.Submit("Button1", form);
            Assert.Contains("Your report request has been saved.", b.Html);
            var row = Db.Query("Cydevex", "SELECT Usuario, Campos, DealerNumber, Familia, Modelo, HDNumber, ClearenceDateIni, ClearenceDateFin, " +
                "DateInIni, DateInFin, DateOutIni, DateOutFin FROM ReportesWeb WHERE Email = @p0", email).Rows.Cast<System.Data.DataRow>().Single();
            // Campos holds one flag per box, each followed by "|", twelve in all. Ticking boxes 0
            // and 2 therefore gives "1|0|1|0|…". The first six columns are all read back as text,
            // Usuario included.
            Assert.Equal(new object[] { "1", "1|0|1|0|0|0|0|0|0|0|0|0|", "1001", n.ToString(), n.ToString(), "VIN" + Key }, row.ItemArray.Take(6));
            // end dates are stored one day later
            Assert.Equal(new[] { "2024-03-05", "2024-03-06", "2023-12-24", "2024-02-01", "2024-08-01", "2024-05-01" },
                row.ItemArray.Skip(6).Select(d => ((DateTime)d).ToString("yyyy-MM-dd")));
            // After the save, Button1 is pressed with no fields. It leads back to the request
            // form, which again lists dealer 1001.
            b.Submit("Button1");
            Assert.Contains("<option value=\"1001\">Dealer 1001</option>", b.Html);
        }

        [Fact]
        public void SellingListsTheDealersDeliveredBikesShowsTheirCommentsAndMarksOneSold()
        {
            // The same eight-digit number is used as the ASN folio, the product and the exit
            // number.
            int n = int.Parse(Key.Substring(1));
            string sold = "VS" + Key, reserved = "VR" + Key;
            // The ASN is ordered by dealer 1001, the dealer behind the "dealer" login used below.
            Db.Execute("Cydevex", "INSERT INTO ASN (AñoASN, FolioASN, OrderingDealer) VALUES (2024, @p0, 1001)", n);
            // One bike has no selling comment and will be sold. The other already carries a
            // comment and stays reserved.
            foreach (var bike in new[] { Tuple.Create(1, sold, (string)null), Tuple.Create(2, reserved, "Reserved " + Key) })
            {
                // Each bike has stock, a line in detallesalida and an ASNDetalle row at status 4,
                // which is the state the Selling list shows.
                Db.Execute("Cydevex", "INSERT INTO existenciaserielote (Almacen, Producto, Consecutivo, Serie, Cantidad) VALUES (1, @p0, @p1, @p2, 1)", n, bike.Item1, bike.Item2);
                Db.Execute("Cydevex", "INSERT INTO detallesalida (Almacen, AñoSPT, SalidaPT, Producto, Consecutivo) VALUES (1, 2024, @p0, @p0, @p1)", n, bike.Item1);
                Db.Execute("Cydevex", "INSERT INTO ASNDetalle (AñoASN, FolioASN, Producto, Serie, BikeStatus, CommentsSelling) VALUES (2024, @p0, @p0, @p1, 4, @p2)", n, bike.Item2, bike.Item3);
            }
            var b = Open("dealer", "pamdealer", "lnSelling");
            Assert.Matches("<option[^>]* value=\"" + sold + "\">", b.Html);
            // Changing cmbVIN posts back with the list as event target, and this loads that bike's
            // saved comment.
            b.PostBack(new Dictionary<string, string> { ["cmbVIN"] = reserved }, "cmbVIN");
            // A saved comment is shown in a disabled text area, so it cannot be typed over.
            Assert.Matches("<textarea[^>]*disabled[^>]*>\\s*Reserved " + Key, b.Html);
            b.PostBack(new Dictionary<string, string> { ["cmbVIN"] = sold }, "cmbVIN");
            // The bike with no comment gets an empty box.
            Assert.Equal("", b.Fields["tbCommentsShipped"]);
            b.Submit("Bt_Reporte", new Dictionary<string, string> { ["tbCommentsShipped"] = "Sold " + Key });
            Assert.DoesNotContain(sold, b.Html);
            var row = Db.Query("Cydevex", "SELECT BikeStatus, CommentsSelling, DateSelling FROM ASNDetalle WHERE Serie = @p0", sold).Rows[0];
            // Selling moves the bike from status 4 to 5, keeps the comment and stamps DateSelling.
            Assert.Equal(5, row[0]);
            Assert.Equal("Sold " + Key, row[1]);
            Assert.IsType<DateTime>(row[2]);
            // once the session has expired, the button leads to the login and sells nothing
            b.ExpireSession();
            // The reserved bike is posted, so a press that got through would change a row that is
            // still at 4.
            b.Submit("Bt_Reporte", new Dictionary<string, string> { ["cmbVIN"] = reserved });
            Assert.Equal("WebForm1.aspx", b.Page);
            Assert.Equal(4, Db.Scalar("Cydevex", "SELECT BikeStatus FROM ASNDetalle WHERE Serie = @p0", reserved));
        }

        [Fact]
        public void GetLastErrorOpens()
        {
            // There is no login here: an anonymous GET must answer 200.
            var b = new Browser();
            b.Get("GetLastError.aspx");
            Assert.Equal(200, b.Status);
        }
    }
}
