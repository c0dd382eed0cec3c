// Motorcycle pages: requests (WebForm4, SubmitOrder), approvals (ApproveRequest), swaps (SwapOption), border and
// dealer shipping (ShipmentInformation, CapturaTijuana), the dealer's receipt (ReceiveMotosDealer), the import program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test seeds its own bikes into Cydevex or HDPAM, drives one page as the right login,
    /// then checks the tables, files and mails the page leaves. xUnit builds a new instance per
    /// test, so each test gets its own key. Dispose then clears every row, file and workbook
    /// carrying that key.
    /// </summary>
    public class BikeFlowTests : IDisposable
    {
        // bike n of this test: producto / ASN folio / entrada = key + n, VIN = "BF<key>-<n>" unless given
        readonly int key = 400000000 + (int)(DateTime.Now.Ticks / 10000 % 100000000);
        /// <summary>
        /// key is the milliseconds of DateTime.Now.Ticks modulo 100,000,000, plus 400,000,000. It
        /// lies between 400000000 and 499999999, so key + 20 still fits an int. With key 412345678,
        /// bike 0 gets VIN "BF412345678-0", which Dispose finds with LIKE "BF412345678-%".
        /// </summary>
        string Vin(int n) => "BF" + key + "-" + n;
        /// <summary>
        /// Ped is the shipment number. It names the proof-of-delivery file and the ASPPAM lines
        /// that Dispose removes.
        /// </summary>
        string Ped => "BP" + key;
        // two VINs of the fixed list the "WCM Status" request query shows
        static readonly string[] ListVins = { "5HD1PR8C1AB950061", "5HD1JM5A9AB012770" };
        // the files the pages write under their Windows paths: one plain file name each in run/, the web host's folder
        string Pod => Path.Combine(Repo.Run, @"c:\yamahapa\Bdp_Cydevex_Dalverex  Ver 2.2\POD\1001-" + Ped + ".pdf");
        /// <summary>
        /// The import test keeps files whose plain name starts with this text and that were written
        /// after its mail button, since the rest of the name is not fixed here.
        /// </summary>
        const string BookPrefix = @"C:\yamahapa\Bdp_Cydevex_Dalverex  Ver 2.2\BikesReadyToImport\BikesReadyToImport";

        /// <summary>A bike in catalog <paramref name="db"/>: ASN of its own for the dealer, in stock (unless status 4) with its entry.</summary>
        void Bike(string db, int n, string vin, int dealer, int status, bool stock = true)
        {
            // One id serves as the family, product, ASN folio and entry number, so bike n owns key
            // + n in every table. Dispose's range key..key + 20 covers n from 0 to 20.
            int id = key + n;
            Db.Execute(db, "INSERT INTO FamiliaPT (FamiliaPT, Descripcion) VALUES (@p0, 'Touring')", id);
            Db.Execute(db, "INSERT INTO Producto (Producto, ClaveProducto, Descripcion, FamiliaPT) VALUES (@p0, @p1, @p2, @p0)", id, "C" + id, "Model " + id);
            // Both the ordering and the tagged dealer are set to the given dealer. The swap test
            // checks that both change.
            Db.Execute(db, "INSERT INTO ASN (AñoASN, FolioASN, NumeroDocumento, OrderingDealer, TaggedDealer) VALUES (2095, @p0, @p1, @p2, @p2)", id, "BI" + id, dealer);
            Db.Execute(db, "INSERT INTO ASNDetalle (AñoASN, FolioASN, Producto, Serie, FO#, Model, Color, Wheel, SecuritySystem, BikeStatus) " +
                "VALUES (2095, @p0, @p0, @p1, @p2, 2011, 'Black', 'Cast', 'Smart', @p3)", id, vin, "FO" + id, status);
            // With stock false the bike has only its ASN rows, as the receiving shipment needs.
            if (!stock) return;
            Db.Execute(db, "INSERT INTO ExistenciaSerieLote (Almacen, Producto, Consecutivo, Serie, Cantidad, FO#, ModelYear, Color, Wheel, SecuritySystem) " +
                "VALUES (1, @p0, 1, @p1, 1, @p2, 2011, 'Black', 'Cast', 'Smart')", id, vin, "FO" + id);
            // The entry's arrival and entry dates are what the grids show after the FO number.
            Db.Execute(db, "INSERT INTO Entrada (Almacen, AñoEPT, EntradaPT, FLlegada, FEntrada) VALUES (1, 2095, @p0, '2011-03-01', '2011-03-02')", id);
            Db.Execute(db, "INSERT INTO DetalleEntrada (Almacen, AñoEPT, EntradaPT, Producto, Consecutivo) VALUES (1, 2095, @p0, @p0, 1)", id);
        }

        public void Dispose()
        {
            // Both catalogs get the same deletes, because tests seed bikes in either one. Each
            // statement receives all four values and uses only those it names. Salida goes first
            // because its rows are found through DetalleSalida, which a later statement deletes.
            // Pedido rows are matched by the VIN they were requested for.
            foreach (var db in new[] { "Cydevex", "HDPAM" })
                foreach (var sql in new[] {
                    "DELETE FROM Salida WHERE EXISTS (SELECT 1 FROM DetalleSalida ds WHERE ds.Almacen = Salida.Almacen AND ds.AñoSPT = Salida.AñoSPT " +
                    "AND ds.SalidaPT = Salida.SalidaPT AND ds.Producto BETWEEN @p0 AND @p0 + 20)",
                    "DELETE FROM Pedido WHERE PedidoCliente LIKE @p1 OR PedidoCliente IN (@p2, @p3)",
                    "DELETE FROM DetallePedido WHERE Producto BETWEEN @p0 AND @p0 + 20", "DELETE FROM PedidoApartadoPT WHERE Producto BETWEEN @p0 AND @p0 + 20",
                    "DELETE FROM ApartadoPT WHERE Producto BETWEEN @p0 AND @p0 + 20", "DELETE FROM DetalleSalida WHERE Producto BETWEEN @p0 AND @p0 + 20",
                    "DELETE FROM DetalleEntrada WHERE Producto BETWEEN @p0 AND @p0 + 20", "DELETE FROM Entrada WHERE EntradaPT BETWEEN @p0 AND @p0 + 20",
                    "DELETE FROM ExistenciaSerieLote WHERE Producto BETWEEN @p0 AND @p0 + 20", "DELETE FROM ASNDetalle WHERE FolioASN BETWEEN @p0 AND @p0 + 20",
                    "DELETE FROM ASN WHERE FolioASN BETWEEN @p0 AND @p0 + 20", "DELETE FROM Producto WHERE Producto BETWEEN @p0 AND @p0 + 20",
                    "DELETE FROM FamiliaPT WHERE FamiliaPT BETWEEN @p0 AND @p0 + 20", "DELETE FROM DatosExternosHD WHERE VIN LIKE @p1",
                    "DELETE FROM Cliente WHERE Cliente = @p0" })
                    Db.Execute(db, sql, key, "BF" + key + "-%", ListVins[0], ListVins[1]);
            // Tables that exist in only one catalog are cleared outside the loop.
            Db.Execute("Cydevex", "DELETE FROM BikesReadyToImportTemp WHERE VIN LIKE @p0", "BF" + key + "-%");
            Db.Execute("HDPAM", "DELETE FROM ASPPAM WHERE Pedimento = @p0", Ped);
            // File.Delete raises no error when the file was never written.
            File.Delete(Pod);
            // book is set only by the import test.
            if (book != null) File.Delete(book);
        }
        string book;

        /// <summary>
        /// Every seeded login's password is "pam" + the user name. The menu is loaded so that one
        /// of its links can be followed by postback.
        /// </summary>
        static Browser Menu(string user, string menu = "WebForm1Motos.aspx")
        {
            var b = new Browser();
            b.Login(user, "pam" + user);
            b.Get(menu);
            return b;
        }

        /// <summary>The text of an element by id (up to the end of its table or span).</summary>
        static string Part(Browser b, string id) => Browser.Text(Regex.Match(b.Html, "<[^>]*id=\"" + id + "\".*?(</table>|</span>|</textarea>)", RegexOptions.Singleline).Value);
        /// <summary>The postback target of the link showing <paramref name="link"/>, in the first table row holding <paramref name="row"/> (any row when null).</summary>
        static string Target(Browser b, string link, string row = null)
        {
            // With a row text given, the search narrows to the first <tr> holding it. The tempered
            // patterns stop at </tr>, so the match stays inside one row.
            string scope = row == null ? b.Html : Regex.Match(b.Html, "<tr[^>]*>(?:(?!</tr>).)*" + Regex.Escape(row) + "(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Value;
            // The link text must fill the anchor right after ">". So "Approve" never matches the
            // "Not Approve" link, where ">" is followed by "Not".
            var m = Regex.Match(scope, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\"[^>]*>" + Regex.Escape(link) + "</a>");
            Assert.True(m.Success, "no link " + link + " in the row of " + row);
            return m.Groups[1].Value;
        }
        static Dictionary<string, string> Form(params string[] pairs)
        {
            var d = new Dictionary<string, string>();
            // Names and values alternate. A later duplicate name overwrites the earlier one, and
            // an odd count throws when the last value is read.
            for (int i = 0; i < pairs.Length; i += 2) d[pairs[i]] = pairs[i + 1];
            return d;
        }
        /// <summary>
        /// Callers convert the scalar themselves, e.g. with Convert.ToInt32, before comparing it.
        /// </summary>
        static object Value(string db, string sql, params object[] values) => Db.Scalar(db, sql, values);

        /// <summary>The message the SMTP sink kept that holds all the texts (waits a little for the sink).</summary>
        static string Mail(params string[] texts) => Mail(DateTime.MinValue, texts);
        static string Mail(DateTime since, params string[] texts)
        {
            // The loop runs up to 50 passes with a 100 ms pause after each, about five seconds in
            // all, so a mail the sink stores after the page has answered is still found.
            for (int i = 0; i < 50; i++, System.Threading.Thread.Sleep(100))
                foreach (string m in Repo.MailsSince(since))
                    if (texts.All(m.Contains)) return m;
            throw new Xunit.Sdk.XunitException("no mail with " + string.Join(", ", texts));
        }

        [Fact]
        public void DealerRequestsABikeCancelsSortsAndConfirmsWithReservationAndMail()
        {
            // Both VINs come from the fixed list the request page's query shows, so the seeded
            // bikes appear in it.
            Bike("Cydevex", 0, ListVins[0], 2344, 2);
            Bike("Cydevex", 1, ListVins[1], 2344, 2);
            var b = Menu("dealerRequest");
            // On the Motos menu, LinkButton2 opens WebForm4.
            b.PostBack(eventTarget: "LinkButton2");
            Assert.Equal("WebForm4.aspx", b.Page);
            string grid = Part(b, "dgResultados2");
            // Part turns the grid into its cell text: family, year, model, color, VIN, wheel,
            // security system, FO number, arrival date.
            Assert.Contains("Touring 2011 Model " + key + " Black " + ListVins[0] + " Cast Smart FO" + key + " Mar 01, 11", grid);
            // VIN: ascending (the menu left " DESC"), then descending
            b.PostBack(eventTarget: Target(b, "VIN"));
            grid = Part(b, "dgResultados2");
            // As text, ListVins[1] sorts first because "5HD1J" comes before "5HD1P".
            Assert.True(grid.IndexOf(ListVins[1]) < grid.IndexOf(ListVins[0]));
            b.PostBack(eventTarget: Target(b, "VIN"));
            grid = Part(b, "dgResultados2");
            Assert.True(grid.IndexOf(ListVins[0]) < grid.IndexOf(ListVins[1]));

            // Request shows the confirmation grid in place of the list. Cancel returns to the list
            // without writing a Pedido.
            b.PostBack(eventTarget: Target(b, "Request", ListVins[0]));
            Assert.Contains(ListVins[0], Part(b, "dgConfirma"));
            Assert.DoesNotContain("id=\"dgResultados2\"", b.Html);
            b.Submit("BtCancel");
            Assert.Contains(ListVins[0], Part(b, "dgResultados2"));
            Assert.Null(Value("Cydevex", "SELECT Pedido FROM Pedido WHERE PedidoCliente = @p0", ListVins[0]));

            b.PostBack(eventTarget: Target(b, "Request", ListVins[0]));
            // OK writes a Pedido keyed by the VIN in PedidoCliente, with status PENDIENTE, origin
            // W and Scaneado N, and reserves the product in ApartadoPT.
            b.Submit("BtOK");
            Assert.Equal("PENDIENTE W N", string.Join(" ", Db.Query("Cydevex", "SELECT Status, Origen, Scaneado FROM Pedido WHERE PedidoCliente = @p0", ListVins[0]).Rows[0].ItemArray));
            Assert.Equal(1, Convert.ToInt32(Value("Cydevex", "SELECT COUNT(*) FROM ApartadoPT WHERE Producto = @p0", key)));
            grid = Part(b, "dgResultados2");
            Assert.DoesNotContain(ListVins[0], grid);   // reserved
            Assert.Contains(ListVins[1], grid);
            string mail = Mail("Subject: Requested Bike", "VIN #: " + ListVins[0], "Model: Model " + key);
            Assert.Contains("To: <dealerrequest@pam.example>", mail);
            Assert.Contains("Dear Dealer 1001 Dealer:", mail);
            // once the session has expired, confirming leads to the login and orders nothing
            b.PostBack(eventTarget: Target(b, "Request", ListVins[1]));
            b.ExpireSession();
            b.Submit("BtOK");
            // On this page an expired session ends on WebForm1.aspx.
            Assert.Equal("WebForm1.aspx", b.Page);
            Assert.Null(Value("Cydevex", "SELECT Pedido FROM Pedido WHERE PedidoCliente = @p0", ListVins[1]));
        }

        [Fact]
        public void OrderStatusApprovesAndRefusesRequestsSortsPagesAndOpensTheBike()
        {
            // eleven pending web requests of dealer 1001; VINs "ZZ..." sort above the others
            string Zz(int n) => "ZZ" + key + "-" + n.ToString("00");
            for (int n = 0; n < 11; n++)
            {
                Bike("Cydevex", n, Zz(n), 2344, 2);
                // The stored procedure files each VIN as a pending web request of dealer 1001, and
                // the grid then shows that dealer.
                Db.Execute("Cydevex", "EXEC sp_WebHDSubePedidos @p0, @p1, @p2", "1001", Zz(n), "Model");
            }
            // The try/finally is needed because Dispose matches Pedido rows only by "BF<key>-%"
            // and the two fixed VINs, never by "ZZ".
            try
            {
                var b = Menu("administrator");
                b.PostBack(eventTarget: "lnStatus");
                Assert.Equal("ApproveRequest.aspx", b.Page);
                // VIN # descending (two clicks from the menu's " DESC"): ten of ours on page one, the eleventh on page two
                b.PostBack(eventTarget: Target(b, "VIN #"));
                b.PostBack(eventTarget: Target(b, "VIN #"));
                string grid = Part(b, "DGResultado");
                // Page one holds ten rows, from Zz(10) down to Zz(1). Zz(0) falls on page two.
                Assert.True(grid.IndexOf(Zz(10)) < grid.IndexOf(Zz(9)) && grid.Contains(Zz(1)) && !grid.Contains(Zz(0)));
                Assert.Contains("Dealer 1001 Touring 2011 Model " + (key + 3) + " Black Pending Approved Cast Smart FO" + (key + 3), grid);
                // "&gt;" and "&lt;" are the pager links as written in the HTML. The test goes back
                // to page one before approving.
                b.PostBack(eventTarget: Target(b, "&gt;"));
                grid = Part(b, "DGResultado");
                Assert.True(grid.Contains(Zz(0)) && !grid.Contains(Zz(10)));
                b.PostBack(eventTarget: Target(b, "&lt;"));

                // approving after a sort (the confirmation reads the unsorted statement)
                b.PostBack(eventTarget: Target(b, "Approve", Zz(3)));
                // Approving sets Scaneado to S and mails the request's dealer.
                Assert.Equal("The bike has been requested and approved.", Part(b, "lbConfirma").Trim());
                Assert.Contains("Dealer 1001 Touring 2011 Model " + (key + 3) + " Black " + Zz(3), Part(b, "dgConfirma"));
                Assert.Equal("S", Value("Cydevex", "SELECT Scaneado FROM Pedido WHERE PedidoCliente = @p0", Zz(3)));
                string mail = Mail("Subject: Requested has been approved.", "VIN #: " + Zz(3));
                Assert.Contains("To: <dealer1001@pam.example>", mail);
                Assert.Contains("has been requested by dealer 1001 Dealer 1001 and approved", mail);
                // OK returns to the grid, where the row now reads Approved.
                b.Submit("BtOK");
                Assert.Contains("Model " + (key + 3) + " Black Approved Cast", Part(b, "DGResultado"));

                // Not Approve deletes the Pedido and its reservation, and the row leaves the grid.
                b.PostBack(eventTarget: Target(b, "Not Approve", Zz(4)));
                Assert.Null(Value("Cydevex", "SELECT Pedido FROM Pedido WHERE PedidoCliente = @p0", Zz(4)));
                Assert.Equal(0, Convert.ToInt32(Value("Cydevex", "SELECT COUNT(*) FROM ApartadoPT WHERE Producto = @p0", key + 4)));
                Assert.DoesNotContain(Zz(4), Part(b, "DGResultado"));
                Assert.Contains("but not approved.", Mail("Subject: Requested not approved.", "VIN #: " + Zz(4)));
                // once the session has expired, approving leads to the login and approves nothing
                var late = Menu("administrator");
                late.PostBack(eventTarget: "lnStatus");
                late.PostBack(eventTarget: Target(late, "VIN #"));
                late.PostBack(eventTarget: Target(late, "VIN #"));
                late.ExpireSession();
                late.PostBack(eventTarget: Target(late, "Approve", Zz(5)));
                Assert.Equal("WebForm1.aspx", late.Page);
                // Scaneado still N shows the expired press approved nothing.
                Assert.Equal("N", Value("Cydevex", "SELECT Scaneado FROM Pedido WHERE PedidoCliente = @p0", Zz(5)));

                // Detail opens DetalleBike, showing the bike's model and VIN.
                b.PostBack(eventTarget: Target(b, "Detail", Zz(3)));
                Assert.Equal("DetalleBike.aspx", b.Page);
                Assert.Contains("Model " + (key + 3), Browser.Text(b.Html));
                Assert.Contains(Zz(3), Browser.Text(b.Html));
            }
            finally { Db.Execute("Cydevex", "DELETE FROM Pedido WHERE PedidoCliente LIKE @p0", "ZZ" + key + "-%"); }
        }

        [Fact]
        public void SubmitOrderListsTheBikesButItsOrderCommandFailsOnItsFormat()
        {
            Bike("Cydevex", 0, Vin(0), 1001, 2);
            // There is no login, and ThrowOnError is off. The test reads the 500 status and the
            // exception name from the page that comes back.
            var b = new Browser { ThrowOnError = false };
            b.Get("SubmitOrder.aspx");
            // This grid shows the entry date in short numeric form.
            Assert.Contains("Touring 2011 " + Vin(0) + " Model " + key + " FO" + key + " Black Cast Smart 3/2/2011", Part(b, "DGMotosDisponibles"));
            // String.Format with three placeholders and two values (left as written: the third value is not in the code)
            b.PostBack(eventTarget: Target(b, "Order", Vin(0)));
            Assert.Equal(500, b.Status);
            Assert.Contains("FormatException", b.Html);
        }

        [Fact]
        public void DealerSwapsABikeToAnotherDealerAfterCancelAndSort()
        {
            // Both bikes are seeded in HDPAM at status 4 for dealer 1001.
            Bike("HDPAM", 0, Vin(0), 1001, 4);
            Bike("HDPAM", 1, Vin(1), 1001, 4);
            // The Cliente row makes key a dealer the swap list offers, with the text "Swap " +
            // key.
            Db.Execute("HDPAM", "INSERT INTO Cliente (Cliente, NumeroCliente, RazonSocial, GrupoUsuarios) VALUES (@p0, @p0, @p1, 'other')", key, "Swap " + key);
            var b = Menu("dealer", "WebForm1PAM.aspx");
            b.PostBack(eventTarget: "lnSwap");
            Assert.Equal("SwapOption.aspx", b.Page);
            string grid = Part(b, "dgResultados2");
            Assert.Contains("Swap Touring 2011 Model " + key + " Black " + Vin(0) + " Cast Smart FO" + key, grid);
            // Here the first VIN click sorts ascending, bike 0 before bike 1, and the second click
            // reverses it.
            b.PostBack(eventTarget: Target(b, "VIN"));
            grid = Part(b, "dgResultados2");
            Assert.True(grid.IndexOf(Vin(0)) < grid.IndexOf(Vin(1)));
            b.PostBack(eventTarget: Target(b, "VIN"));
            grid = Part(b, "dgResultados2");
            Assert.True(grid.IndexOf(Vin(1)) < grid.IndexOf(Vin(0)));

            b.PostBack(eventTarget: Target(b, "Swap", Vin(0)));
            // The confirmation shows the entry date after the FO number.
            Assert.Contains(Vin(0) + " Cast Smart FO" + key + " Mar 02, 11", Part(b, "dgConfirma"));
            Assert.Contains("<option value=\"" + key + "\">Swap " + key + "</option>", b.Html);
            b.Submit("BtCancel");
            Assert.Contains(Vin(0), Part(b, "dgResultados2"));
            // After Cancel, OrderingDealer is still 1001.
            Assert.Equal(1001, Convert.ToInt32(Value("HDPAM", "SELECT OrderingDealer FROM ASN WHERE FolioASN = @p0", key)));

            b.PostBack(eventTarget: Target(b, "Swap", Vin(0)));
            b.Submit("BtOK", Form("cmb_Dealer", key.ToString()));
            // OK moves both OrderingDealer and TaggedDealer to the picked dealer.
            Assert.Equal(key + " " + key, string.Join(" ", Db.Query("HDPAM", "SELECT OrderingDealer, TaggedDealer FROM ASN WHERE FolioASN = @p0", key).Rows[0].ItemArray));
            grid = Part(b, "dgResultados2");
            Assert.DoesNotContain(Vin(0), grid);
            Assert.Contains(Vin(1), grid);
            // once the session has expired, confirming leads to the login and swaps nothing
            b.PostBack(eventTarget: Target(b, "Swap", Vin(1)));
            b.ExpireSession();
            b.Submit("BtOK", Form("cmb_Dealer", key.ToString()));
            // On this page an expired session ends on Inicio4.aspx, not on WebForm1.aspx.
            Assert.Equal("Inicio4.aspx", b.Page);
            Assert.Equal(1001, Convert.ToInt32(Value("HDPAM", "SELECT OrderingDealer FROM ASN WHERE FolioASN = @p0", key + 1)));
        }

        [Fact]
        public void ShipmentInformationSavesStatusCommentsAndTheReceivedDate()
        {
            foreach (int n in new[] { 0, 1 })
            {
                // Status 3 plus a DetalleSalida row put both bikes in the shipment list.
                Bike("Cydevex", n, Vin(n), 1001, 3);
                Db.Execute("Cydevex", "INSERT INTO DetalleSalida (Almacen, AñoSPT, SalidaPT, Producto, Consecutivo) VALUES (1, 2095, @p0, @p0, 1)", key + n);
            }
            var admin = Menu("administrator");
            admin.PostBack(eventTarget: "lnShipment");
            // The administrator's page has no additional-capture button. The operator's page has
            // one.
            Assert.False(admin.Inputs.ContainsKey("btAditionalCapture"));

            var b = Menu("operator");   // Laura Ortiz
            b.PostBack(eventTarget: "lnShipment");
            Assert.Equal("ShipmentInformation.aspx", b.Page);
            Assert.Equal("submit", b.Inputs["btAditionalCapture"]);
            Assert.Matches("<option[^>]* value=\"" + Vin(1) + "\">", b.Html);

            // no date picked: status and comments only
            b.PostBack(Form("cmbVIN", Vin(0)), "cmbVIN");
            b.Submit("Bt_Reporte", Form("tbStatusShipped", "Left Tijuana", "tbCommentsShipped", "Truck 7", "tbStatusReceived", "At dealer", "tbCommentsReceived", "No damage"));
            // With no date picked, the status stays 3 and DateReceivedByDealer stays null.
            // string.Join writes the null as nothing, hence the trailing space.
            Assert.Equal("3 Left Tijuana Truck 7 At dealer No damage ", string.Join(" ", Db.Query("Cydevex", "SELECT BikeStatus, StatusShippedFromMexicanBorder, " +
                "CommentsShippedFromMexicanBorder, StatusReceivedByDealer, CommentsReceivedByDealer, DateReceivedByDealer FROM ASNDetalle WHERE Serie = @p0", Vin(0)).Rows[0].ItemArray));
            b.PostBack(Form("cmbVIN", Vin(0)), "cmbVIN");
            string shipped = Regex.Match(b.Html, "<input[^>]*name=\"tbStatusShipped\"[^>]*>").Value;   // saved values are shown read-only
            Assert.Contains("value=\"Left Tijuana\"", shipped);
            Assert.Contains("disabled", shipped);

            // a received date: the bike is delivered to the dealer (status 4) and leaves the list
            b.PostBack(Form("cmbVIN", Vin(1)), "cmbVIN");
            // Posting dpDateReceived stores the date and moves the bike to status 4.
            b.Submit("Bt_Reporte", Form("tbStatusReceived", "Received", "dpDateReceived", "2011-04-05"));
            Assert.Equal(new object[] { 4, "Received", new DateTime(2011, 4, 5) }, Db.Query("Cydevex",
                "SELECT BikeStatus, StatusReceivedByDealer, DateReceivedByDealer FROM ASNDetalle WHERE Serie = @p0", Vin(1)).Rows[0].ItemArray);
            Assert.DoesNotMatch("<option[^>]* value=\"" + Vin(1) + "\">", b.Html);

            b.Submit("btAditionalCapture");
            Assert.Equal("CapturaTijuana.aspx", b.Page);

            // once the session has expired, the button leads to the login and saves nothing
            admin.ExpireSession();
            admin.Submit("Bt_Reporte", Form("cmbVIN", Vin(0), "tbStatusReceived", "Lost"));
            Assert.Equal("Inicio4.aspx", admin.Page);
            // "At dealer" is unchanged, so the expired press saved nothing.
            Assert.Equal("At dealer", Value("Cydevex", "SELECT StatusReceivedByDealer FROM ASNDetalle WHERE Serie = @p0", Vin(0)));
        }

        [Fact]
        public void CapturaTijuanaShowsTheBikeAndSavesItsDataSkippingUnpickedDates()
        {
            Bike("Cydevex", 0, Vin(0), 1001, 2);
            // The existing external row gives the page an invoice and a crossing date to load.
            Db.Execute("Cydevex", "INSERT INTO DatosExternosHD (VIN, InvoiceNumber, DateCrossedIntoMexico) VALUES (@p0, 'OLD', '2011-02-03')", Vin(0));
            var b = Menu("operator");
            b.PostBack(eventTarget: "lnShipment");
            b.Submit("btAditionalCapture");
            Assert.Equal("CapturaTijuana.aspx", b.Page);
            Assert.Matches("<option[^>]* value=\"" + Vin(0) + "\">", b.Html);

            // The list here is named "cmbVin", not "cmbVIN" as on ShipmentInformation.
            b.PostBack(Form("cmbVin", Vin(0)), "cmbVin");
            Assert.Equal("Model " + key, Part(b, "lblModel").Trim());
            Assert.Equal(Vin(0), Part(b, "lblVin").Trim());
            Assert.Equal("Touring", Part(b, "lblFamily").Trim());
            Assert.Equal("OLD", b.Fields["tbInvoiceNumber"]);
            // The date box shows the stored date as yyyy-MM-dd.
            Assert.Equal("2011-02-03", b.Fields["dpDateCrossedIntoMexico"]);

            // the crossing date cleared (not picked: kept in the database), two dates picked
            b.Submit("Bt_Reporte", Form("tbInvoiceNumber", "INV-" + key, "tbBikeValue", "15250.50", "tbPedimento", "PED-1", "tbMexicanFreightBill", "MFB-1",
                "dpDateCrossedIntoMexico", "", "dpCustomsRealeseDate", "2011-05-06", "dpDateOutWarehouse", "2011-05-09"));
            var row = Db.Query("Cydevex", "SELECT InvoiceNumber, BikeValue, PedimentoNumber, MexicanFreightBill, DateCrossedIntoMexico, CustomsReleaseDate, " +
                "DateShippedFormMexicanBorder, DateOutWarehouse FROM DatosExternosHD WHERE VIN = @p0", Vin(0)).Rows[0];
            // BikeValue is read back as a decimal. DateShippedFormMexicanBorder was never posted,
            // so it stays null.
            Assert.Equal(new object[] { "INV-" + key, 15250.50m, "PED-1", "MFB-1", new DateTime(2011, 2, 3), new DateTime(2011, 5, 6), DBNull.Value, new DateTime(2011, 5, 9) }, row.ItemArray);
            // After the save, the invoice box is emptied.
            Assert.Equal("", b.Fields["tbInvoiceNumber"]);
        }

        /// <summary>Shipment Ped of dealer 1001: invoice BI&lt;key&gt; (bike n in transit to the dealer), lines A (2 pieces) and B (3).</summary>
        void Shipment()
        {
            // The bike is in transit (status 3) and has no stock rows. Its ASN document number,
            // "BI" + key, equals the InvoiceNumber of the lines below.
            Bike("Cydevex", 0, Vin(0), 1001, 3, stock: false);
            // Quantities are stored as the text '2.00' and '3.00', which the grid shows as 2 and
            // 3.
            Db.Execute("HDPAM", "INSERT INTO ASPPAM (Pedimento, OrderingDealer, InvoiceNumber, PartNo, OrderNumber, LineItemNumber, DesEsp, CantRenglon) " +
                "VALUES (@p0, '1001', @p1, 'PN-A', 'ORD-A', 1, 'Moto A', '2.00'), (@p0, '1001', @p1, 'PN-B', 'ORD-B', 2, 'Moto B', '3.00')", Ped, "BI" + key);
        }

        Browser Receiving()
        {
            var b = Menu("dealer");
            b.PostBack(eventTarget: "lnDealers");
            Assert.Equal("ReceiveMotosDealer.aspx", b.Page);
            // The option text is the dealer, " /", then the shipment number.
            Assert.Contains("<option value=\"" + Ped + "\">1001 /" + Ped + "</option>", b.Html);
            b.PostBack(Form("cmbInvoice", Ped), "cmbInvoice");
            Assert.Equal(Ped, Part(b, "lbPedimento").Trim());
            Assert.Equal("1001", Part(b, "lbDealer").Trim());
            // editable cells: 3 received, 7 damaged
            Assert.Contains("ORD-A PN-A Moto A 2 " + Ped + " 1001 1 ORD-B PN-B Moto B 3 " + Ped + " 1001 2", Part(b, "DynGrid21"));
            // Fields are named DynGrid21$row$column, and rows 0 and 1 are lines A and B. The
            // received box of A starts at the shipped 2.
            Assert.Equal("2", b.Fields["DynGrid21$0$3"]);
            Assert.Equal("0", b.Fields["DynGrid21$1$7"]);
            return b;
        }

        [Fact]
        public void DealerReceivesAShipmentWithDifferencesAndGetsTheProofOfDelivery()
        {
            Shipment();
            var b = Receiving();
            b.Submit("Bt_Reporte", Form("DynGrid21$0$3", "1", "DynGrid21$1$7", "1"));   // one piece of A missing, one of B damaged
            // The reply is the PDF itself. It is byte-for-byte the file written at Pod and the
            // copy served under hd3/POD.
            Assert.Equal("application/pdf", b.ContentType);
            Assert.Equal(b.Body, File.ReadAllBytes(Pod));
            var served = new Browser();
            served.Get("hd3/POD/1001-" + Ped + ".pdf");
            Assert.Equal(b.Body, served.Body);
            string pdf = Repo.PdfText(Pod);
            // The heading says the delivery has differences, because the posted quantities differ
            // from those shipped.
            Assert.Contains("Dealer User 1001 /" + Ped + " ENTREGA CON DIFERENCIAS", pdf);
            Assert.Contains("Moto A PN-A 1 ORD-A", pdf);
            Assert.Contains("Moto B PN-B 2 ORD-B", pdf);
            Assert.Contains("ORD-A Moto A PN-A 1.00 Faltante", pdf);
            Assert.Contains("ORD-B Moto B PN-B 1.00 Dañado", pdf);

            var lines = Db.Query("HDPAM", "SELECT PartNo, QuantityReceivedAtDealer, CantidadDañada, NameReceivedAtDealer, POD, FReciboDealer FROM ASPPAM WHERE Pedimento = @p0 ORDER BY PartNo", Ped);
            // Line A has 1 received and a null damage count, hence the double space. Its POD
            // column holds the file name.
            Assert.Equal("PN-A 1  Dealer User 1001-" + Ped + ".pdf", string.Join(" ", lines.Rows[0].ItemArray.Take(5)));
            // Line B keeps its received count at the shipped 3, and 1 is damaged.
            Assert.Equal("PN-B 3 1 Dealer User 1001-" + Ped + ".pdf", string.Join(" ", lines.Rows[1].ItemArray.Take(5)));
            // FReciboDealer is set to about now.
            Assert.True(DateTime.Now - (DateTime)lines.Rows[1]["FReciboDealer"] < TimeSpan.FromMinutes(5));
            Assert.Equal(4, Convert.ToInt32(Value("Cydevex", "SELECT BikeStatus FROM ASNDetalle WHERE Serie = @p0", Vin(0))));   // spMarcaMotoReceivedByDealer

            string mail = Mail("Subject: Order " + Ped + " with diferences.");
            Assert.Contains("To: <dealer1001@pam.example>", mail);
            Assert.Contains("Order # " + Ped + " for dealer 1001 has been delivered with diferences", mail);
            Assert.Matches("PN-A +Moto A +1.00  Faltante  ORD-A", mail);
            Assert.Matches("PN-B +Moto B +1.00  Dañado +ORD-B", mail);
        }

        [Fact]
        public void ReceivingRefusesMoreDamagedThanReceivedWithoutReceivingThenTakesTheCorrectedEntryOnce()
        {
            Shipment();
            var b = Receiving();
            // Line B reports 4 damaged against 3 received.
            b.Submit("Bt_Reporte", Form("DynGrid21$1$7", "4"));
            // The reply stays HTML, and no PDF is produced.
            Assert.Equal("text/html", b.ContentType.Split(';')[0]);
            Assert.Contains("The amount of damage can not exceed the total amount received. Please check: \rPart No. \rPN-B", b.Fields["tbAviso"]);
            // Nothing is written: there is no file, no line is dated and the bike stays at 3.
            Assert.False(File.Exists(Pod));
            Assert.Equal(0L, Convert.ToInt64(Value("HDPAM", "SELECT count(*) FROM ASPPAM WHERE Pedimento = @p0 AND (FReciboDealer IS NOT NULL OR POD IS NOT NULL)", Ped)));
            Assert.Equal(3, Convert.ToInt32(Value("Cydevex", "SELECT BikeStatus FROM ASNDetalle WHERE Serie = @p0", Vin(0))));
            // once the session has expired, the button leads to the login and receives nothing
            var late = Receiving();
            late.ExpireSession();
            late.Submit("Bt_Reporte");
            Assert.Equal("WebForm1.aspx", late.Page);
            Assert.Equal(0L, Convert.ToInt64(Value("HDPAM", "SELECT count(*) FROM ASPPAM WHERE Pedimento = @p0 AND (FReciboDealer IS NOT NULL OR POD IS NOT NULL)", Ped)));

            // btBack returns to the grid, so the corrected entry is sent from b.
            b.Submit("btBack");
            b.Submit("Bt_Reporte", Form("DynGrid21$1$7", "1"));
            Assert.Equal("application/pdf", b.ContentType);
            Assert.Equal(b.Body, File.ReadAllBytes(Pod));
            Assert.Equal(4, Convert.ToInt32(Value("Cydevex", "SELECT BikeStatus FROM ASNDetalle WHERE Serie = @p0", Vin(0))));

            // Pressing again reports the shipment as already received and offers btBackEntregado.
            b.Submit("Bt_Reporte");
            Assert.Equal("The shipment number 1001/" + Ped + " has been already received at the dealer", Part(b, "lbAviso").Trim());
            Assert.Equal("submit", b.Inputs["btBackEntregado"]);
        }

        [Fact]
        public void ImportProgramPutsTheChosenBikeOnAPickListAndMailsTheSavedWorkbook()
        {
            Bike("Cydevex", 0, Vin(0), 1001, 2);
            var b = Menu("hdmc");
            // With the hdmc login, lnSwap on the Motos menu opens ProgramaImportacion.
            b.PostBack(eventTarget: "lnSwap");
            Assert.Equal("ProgramaImportacion.aspx", b.Page);
            // our row of the stock grid (TOP 10): its selection box and its editable Consignee (1), Destination (2), Comments (3)
            string row = Regex.Match(b.Html, "<tr>(?:(?!</tr>).)*" + Vin(0) + "(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Value;
            Assert.Contains("Dealer 1001 Model " + key + " " + Vin(0) + " Touring 2011 Black Cast Smart FO" + key + " Mar 01, 11", Browser.Text(row));
            // r is the value of the row's selection box, and the editable cells are then named
            // DynGrid21$r$column.
            string r = Regex.Match(row, "name=\"DynGrid21\\$sel\" value=\"(\\d+)\"").Groups[1].Value;
            var choice = Form("DynGrid21$sel", r, "DynGrid21$" + r + "$1", "1001", "DynGrid21$" + r + "$2", "1001", "DynGrid21$" + r + "$3", "By truck " + key);

            // ImageButton1 writes the chosen row into BikesReadyToImportTemp and shows it in
            // DGResultado.
            b.Click("ImageButton1", choice);
            Assert.Equal("1001 1001 By truck " + key, string.Join(" ", Db.Query("Cydevex", "SELECT Consignee, Destination, Comments FROM BikesReadyToImportTemp WHERE VIN = @p0", Vin(0)).Rows[0].ItemArray));
            Assert.Contains(Vin(0) + " Cast Smart Dealer 1001 Dealer 1001 By truck " + key, Part(b, "DGResultado"));
            // ImageButton2 returns to the stock grid and hides DGResultado.
            b.Click("ImageButton2");
            Assert.Contains(Vin(0), Part(b, "DynGrid21"));
            Assert.DoesNotContain("id=\"DGResultado\"", b.Html);

            // The bike is chosen again, so the mail has a bike to send.
            b.Click("ImageButton1", choice);
            var before = DateTime.Now.AddSeconds(-1);
            // btMail creates a pick list, a Salida with status PENDIENTE.
            b.Click("btMail");
            Assert.Equal("PENDIENTE", Value("Cydevex", "SELECT s.Status FROM Salida s INNER JOIN DetalleSalida ds ON ds.Almacen = s.Almacen AND ds.AñoSPT = s.AñoSPT " +
                "AND ds.SalidaPT = s.SalidaPT WHERE ds.Producto = @p0", key));   // spCreaPickListHD
            // Single keeps exactly one file, among those written since, whose cells hold this VIN.
            // Storing it in book lets Dispose delete it.
            book = Directory.GetFiles(Repo.Run).Where(f => Path.GetFileName(f).StartsWith(BookPrefix) && File.GetLastWriteTime(f) >= before)
                .Single(f => Cells(File.ReadAllBytes(f)).Contains(Vin(0)));
            Assert.Contains("By truck " + key, Cells(File.ReadAllBytes(book)));
            // the mail goes to spCorreosBikesToImportLdo's users with that workbook attached
            string mail = Mail(before, "Subject: Bikes ready to import in Laredo warehouse");
            Assert.Matches("X-Sink-To: .*<hdmc@pam.example>", mail);
            Assert.Matches("X-Sink-To: .*<3pl@pam.example>", mail);
            // The pattern captures the attachment's base64 text together with its line breaks,
            // which Convert.FromBase64String ignores as whitespace.
            var attached = Regex.Match(mail, "Content-Disposition: attachment;.*\\r?\\nContent-Transfer-Encoding: base64\\r?\\n\\r?\\n([A-Za-z0-9+/=\\r\\n]+)", RegexOptions.IgnoreCase);
            byte[] workbook = Convert.FromBase64String(attached.Groups[1].Value);
            Assert.Contains(Vin(0), Cells(workbook));
            // The attachment is byte-for-byte the saved workbook.
            Assert.Equal(File.ReadAllBytes(book), workbook);
            // once the session has expired, the button leads to the login and lists nothing
            b.ExpireSession();
            // A new comment lets a row stored by the expired press be told apart.
            choice["DynGrid21$" + r + "$3"] = "Late " + key;
            b.Click("ImageButton1", choice);
            Assert.Equal("Inicio4.aspx", b.Page);
            Assert.Null(Value("Cydevex", "SELECT VIN FROM BikesReadyToImportTemp WHERE Comments = @p0", "Late " + key));
        }

        static string Cells(byte[] xls)
        {
            using (var f = new MemoryStream(xls))
            {
                // HSSFWorkbook reads the binary .xls format, and only the first sheet is read.
                var sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(f).GetSheetAt(0);
                var text = new List<string>();
                // Rows between FirstRowNum and LastRowNum can be absent, and GetRow returns null
                // for them.
                for (int i = sheet.FirstRowNum; i <= sheet.LastRowNum; i++)
                    if (sheet.GetRow(i) != null) text.AddRange(sheet.GetRow(i).Cells.Select(c => c.ToString()));
                // Cells are joined with " | ", so Contains can look for any one cell's text.
                return string.Join(" | ", text);
            }
        }
    }
}
