// Motorcycle result pages: the grids the Motos menu sends its reports to (GridResultados, the dealers' WebForm5, the
// older WebForm2) with their Excel exports, the bike detail (DetalleBike), DealersReport's combo, the pages that only open.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FlexCel.XlsAdapter;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Checks the result pages of the Motos reports. A new instance, and with it a new key between
    /// 600,000,000 and 699,999,999, is made for each test. The constructor seeds the dealer, family
    /// and product, and Bike adds one bike per call at a chosen stage of its life. Every report is
    /// filtered by this test's F/O #, so only these bikes appear. Dispose deletes ids from key to
    /// key + 20, so bike numbers above 20 would leave rows behind.
    /// </summary>
    public class MotosResultsTests : IDisposable
    {
        // this test's dealer (Cliente = NumeroCliente = key, in the dealer users' group 1001), product and F/O # of its bikes;
        // bike n: ASN folio, entrada, pedido and salida key + n, lot consecutivo n
        readonly int key = 600000000 + (int)(DateTime.Now.Ticks / 10000 % 100000000);
        /// <summary>
        /// The two-digit number keeps text order equal to bike order: bike 1 gives "-01" and bike
        /// 10 "-10", so a VIN sort lists 1 to 10, where "-10" would otherwise come before "-2".
        /// </summary>
        string Vin(int n) => "MR" + key + "-" + n.ToString("00");
        /// <summary>
        /// Every bike of a test shares this F/O #, and Report submits it as TBFO to limit each
        /// report to them.
        /// </summary>
        string Fo => "FO" + key;
        /// <summary>
        /// The value (int)stage goes straight into ASNDetalle.BikeStatus for every stage, so Sold
        /// is written as 5.
        /// </summary>
        enum Stage { ToUSWarehouse, InUSWarehouse, Requested, ToDealer, AtStore, Sold } // ToDealer.. = ASNDetalle.BikeStatus 3..5

        public MotosResultsTests()
        {
            // GrupoUsuarios '1001' places this dealer in the dealer users' group, so the dealer
            // logins see its bikes.
            Db.Execute("Cydevex", "INSERT INTO Cliente (Cliente, NumeroCliente, RazonSocial, GrupoUsuarios, TransitTime) VALUES (@p0, @p0, @p1, '1001', 3)", key, "Dealer " + key);
            Db.Execute("Cydevex", "INSERT INTO FamiliaPT (FamiliaPT, Descripcion) VALUES (@p0, 'Touring')", key);
            Db.Execute("Cydevex", "INSERT INTO Producto (Producto, ClaveProducto, Descripcion, FamiliaPT) VALUES (@p0, @p1, 'Street Glide', @p0)", key, "C" + key);
        }

        /// <summary>Bike n of the dealer at a stage of the reports, in the warehouse since <paramref name="days"/> days ago.</summary>
        void Bike(int n, Stage stage, int days = 5)
        {
            // For bike 3, id is key + 3: ASN folio, entrada, pedido and salida all use it, while
            // the stock lot uses consecutivo 3.
            int id = key + n;
            DateTime since = DateTime.Today.AddDays(-days);
            // The delivery date is set from AtStore on and the sale date only for Sold; both take
            // the same day as the arrival.
            object delivered = stage >= Stage.AtStore ? (object)since : null, sold = stage == Stage.Sold ? (object)since : null;
            // Only a bike still on its way to the warehouse has a PENDIENTE ASN; every later stage
            // is RECIBIDO.
            Db.Execute("Cydevex", "INSERT INTO ASN (AñoASN, FolioASN, NumeroDocumento, OrderingDealer, Status) VALUES (2011, @p0, @p1, @p2, @p3)",
                id, "HD" + id, key, stage == Stage.ToUSWarehouse ? "PENDIENTE" : "RECIBIDO");
            Db.Execute("Cydevex", "INSERT INTO ASNDetalle (AñoASN, FolioASN, Producto, Serie, FO#, Model, Color, Wheel, SecuritySystem, ConfigID, BikeStatus, " +
                "PlannedBuildDate, DateReceivedByDealer, DateSelling) VALUES (2011, @p0, @p1, @p2, @p3, 2011, 'Black', 'Cast', 'Smart', @p4, @p5, '2011-03-04', @p6, @p7)",
                id, key, Vin(n), Fo, "CF" + n, (int)stage, delivered, sold);
            // Quantity is 1 only while the bike is in the US warehouse; at every other stage the
            // lot row exists with 0.
            Db.Execute("Cydevex", "INSERT INTO ExistenciaSerieLote (Almacen, Producto, Consecutivo, Serie, Cantidad, FO#) VALUES (1, @p0, @p1, @p2, @p3, @p4)",
                key, n, Vin(n), stage == Stage.InUSWarehouse ? 1 : 0, Fo);
            Db.Execute("Cydevex", "INSERT INTO Entrada (Almacen, AñoEPT, EntradaPT, FLlegada, FEntrada, NumeroControl) VALUES (1, 2011, @p0, @p1, @p1, @p2)", id, since, "IC" + id);
            Db.Execute("Cydevex", "INSERT INTO DetalleEntrada (Almacen, AñoEPT, EntradaPT, Producto, Consecutivo) VALUES (1, 2011, @p0, @p1, @p2)", id, key, n);
            Db.Execute("Cydevex", "INSERT INTO DatosExternosHD (VIN, NoDealer, BikeValue, CustomsReleaseDate, DateShippedFormMexicanBorder) VALUES (@p0, @p1, 15000, @p2, @p2)",
                Vin(n), key, since);
            // The first two stages stop here; from Requested on, the bike also has an order.
            if (stage < Stage.Requested) return;
            Db.Execute("Cydevex", "INSERT INTO Pedido (Empresa, Pedido, AñoPed, Cliente, ClientePedido, PedidoCliente, Origen, Status) VALUES (1, @p0, 2011, @p1, @p1, @p2, 'W', @p3)",
                id, key, Vin(n), stage == Stage.Requested ? "PENDIENTE" : "SURTIDO");
            // A requested bike has a pending order with its line and a reservation of its lot, but
            // no shipment.
            if (stage == Stage.Requested)
            {
                Db.Execute("Cydevex", "INSERT INTO DetallePedido (Empresa, Pedido, AñoPed, Producto) VALUES (1, @p0, 2011, @p1)", id, key);
                Db.Execute("Cydevex", "INSERT INTO PedidoApartadoPT (Empresa, Pedido, AñoPed, Almacen, Producto, Consecutivo) VALUES (1, @p0, 2011, 1, @p1, @p2)", id, key, n);
                return;
            }
            // From ToDealer on, the order is SURTIDO and a shipment with its detail line takes the
            // lot out.
            Db.Execute("Cydevex", "INSERT INTO Salida (Almacen, AñoSPT, SalidaPT, Status) VALUES (1, 2011, @p0, 'SURTIDO')", id);
            Db.Execute("Cydevex", "INSERT INTO DetalleSalida (Almacen, AñoSPT, SalidaPT, Producto, Consecutivo) VALUES (1, 2011, @p0, @p1, @p2)", id, key, n);
        }

        public void Dispose()
        {
            // Ranges cover the ids key to key + 20 written by Bike; the other tables are cleared
            // by product, dealer or customer, which all equal key.
            foreach (var sql in new[] {
                "DELETE FROM ASN WHERE FolioASN BETWEEN @p0 AND @p0 + 20", "DELETE FROM ASNDetalle WHERE FolioASN BETWEEN @p0 AND @p0 + 20",
                "DELETE FROM ExistenciaSerieLote WHERE Producto = @p0", "DELETE FROM DetalleEntrada WHERE Producto = @p0",
                "DELETE FROM Entrada WHERE EntradaPT BETWEEN @p0 AND @p0 + 20", "DELETE FROM DatosExternosHD WHERE NoDealer = @p0",
                "DELETE FROM Pedido WHERE Cliente = @p0", "DELETE FROM DetallePedido WHERE Producto = @p0", "DELETE FROM PedidoApartadoPT WHERE Producto = @p0",
                "DELETE FROM Salida WHERE SalidaPT BETWEEN @p0 AND @p0 + 20", "DELETE FROM DetalleSalida WHERE Producto = @p0",
                "DELETE FROM Producto WHERE Producto = @p0", "DELETE FROM FamiliaPT WHERE FamiliaPT = @p0", "DELETE FROM Cliente WHERE Cliente = @p0" })
                Db.Execute("Cydevex", sql, key);
        }

        static Browser LoggedIn(string user)
        {
            var b = new Browser();
            b.Login(user, "pam" + user);
            return b;
        }

        /// <summary>Motos menu -> reports -> <paramref name="link"/> -> Bt_Reporte for this test's F/O #.</summary>
        void Report(Browser b, string link)
        {
            // Each call starts again from the menu page, so the same Browser can run several
            // reports in a row.
            b.Get("WebForm1Motos.aspx");
            b.PostBack(eventTarget: "ln_Consulta");
            b.PostBack(eventTarget: link);
            b.Submit("Bt_Reporte", new Dictionary<string, string> { ["TBFO"] = Fo });
        }

        /// <summary>
        /// A row's VIN is its first cell starting with "MR"; a row without one makes First throw.
        /// </summary>
        static string[] Vins(Browser b, string grid) => Rows(b, grid).Select(r => r.Cells.First(c => c.StartsWith("MR"))).ToArray();
        static string Text(string html) => Browser.Text(html).Trim();
        static string Span(Browser b, string id) => Text(Regex.Match(b.Html, "<span id=\"" + id + "\"[^>]*>(.*?)</span>", RegexOptions.Singleline).Groups[1].Value);
        /// <summary>
        /// The match stops at the first closing table tag after the grid's opening tag.
        /// </summary>
        static string Table(Browser b, string id) => Regex.Match(b.Html, "<table[^>]*id=\"" + id + "\".*?</table>", RegexOptions.Singleline).Value;

        /// <summary>The data rows of a grid: the row's style and its cells' texts.</summary>
        static List<(string Style, string[] Cells)> Rows(Browser b, string grid) =>
            Regex.Matches(Table(b, grid), "<tr([^>]*)>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>().Skip(1)
                .Select(m => (m.Groups[1].Value, Regex.Matches(m.Groups[2].Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Cast<Match>()
                    .Select(c => Text(c.Groups[1].Value)).ToArray())).Where(r => r.Item2.Length > 1).ToList();

        /// <summary>The postback target of the link <paramref name="link"/> (raw html) inside the element <paramref name="scope"/>, in the row holding <paramref name="row"/>.</summary>
        static string Target(string scope, string link, string row = null)
        {
            // The tempered pattern keeps the match inside one row, so the link found belongs to
            // the row holding that text.
            if (row != null) scope = Regex.Match(scope, "<tr[^>]*>(?:(?!</tr>).)*" + Regex.Escape(row) + "(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Value;
            // Links render as __doPostBack with &#39; for quotes; the captured first argument is
            // the event target that a later PostBack sends.
            var m = Regex.Match(scope, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\"[^>]*>" + Regex.Escape(link) + "</a>");
            Assert.True(m.Success, "no link " + link + " in the row of " + row);
            return m.Groups[1].Value;
        }

        /// <summary>The exported sheet's rows below its header row (the one holding "VIN"), as header -> cell text.</summary>
        static List<Dictionary<string, string>> Sheet(byte[] body)
        {
            var xls = new XlsFile();
            xls.Open(new MemoryStream(body));
            // Convert.ToString turns an empty cell into "", so empty cells compare as empty text.
            Func<int, int, string> cell = (r, c) => Convert.ToString(xls.GetCellValue(r, c));
            // The header is the first row with a cell reading "VIN"; without one, First throws.
            int header = Enumerable.Range(1, xls.RowCount).First(r => Enumerable.Range(1, xls.ColCount).Any(c => cell(r, c) == "VIN"));
            var names = Enumerable.Range(1, xls.ColCount).ToDictionary(c => c, c => cell(header, c));
            // Rows run from header + 1 to RowCount; columns with an empty header are skipped and
            // rows with no VIN dropped, so totals or blank lines are not counted.
            return Enumerable.Range(header + 1, xls.RowCount - header)
                .Select(r => names.Where(n => n.Value != "").ToDictionary(n => n.Value, n => cell(r, n.Key))).Where(d => d["VIN"] != "").ToList();
        }

        /// <summary>Exports the grid page's report and checks the sheet holds exactly the bikes given, each with its own values.</summary>
        void AssertExport(Browser b, params int[] bikes)
        {
            b.Submit("Button2");
            // The export answers with the sheet itself, application/excel, and not with a page.
            Assert.Equal("application/excel", b.ContentType);
            var rows = Sheet(b.Body);
            // Both lists are sorted, so the check does not depend on the order of rows in the
            // sheet.
            Assert.Equal(bikes.Select(Vin).OrderBy(v => v), rows.Select(r => r["VIN"]).OrderBy(v => v));
            foreach (var r in rows)
                Assert.Equal(new[] { "Black", "2011", "Dealer " + key, Fo, "Smart" }, new[] { r["Color"], r["Year"], r["OrderingDealer"], r["FO"], r["SecuritySystem"] });
        }

        [Fact]
        public void GridResultadosShowsEachReportWithItsExportAndVinDetail()
        {
            // Each tuple holds the link, the title it must show, the stage of its bike and its
            // grid; At Store and Sold share DGResultado5.
            var reports = new[] { ("ln_Rep5", "Bikes In Transit To US Warehouse", Stage.ToUSWarehouse, "DGResultado"),
                ("ln_Rep2", "Bikes In US Warehouse", Stage.InUSWarehouse, "DGResultado2"), ("ln_Rep3", "Requested Bikes In Process", Stage.Requested, "DGResultado3"),
                ("ln_Rep4", "Bikes In Transit To Dealers", Stage.ToDealer, "DGResultado4"), ("lnBikesAtStore", "Bikes At Store", Stage.AtStore, "DGResultado5"),
                ("lnBikesSold", "Bikes Sold", Stage.Sold, "DGResultado5") };
            // Bike number is stage + 1, so each report finds exactly one bike of its own, numbered
            // 1 to 6.
            foreach (var r in reports) Bike((int)r.Item3 + 1, r.Item3);
            var b = LoggedIn("administrator");
            foreach (var (link, title, stage, grid) in reports)
            {
                Report(b, link);
                string vin = Vin((int)stage + 1);
                Assert.Equal(("GridResultados.aspx", title), (b.Page, Span(b, "Label1")));
                Assert.Equal(new[] { vin }, Vins(b, grid));
                // The detail target is read before the export, whose response is the sheet rather
                // than the grid.
                string detail = Target(Table(b, grid), "Detail", vin);
                AssertExport(b, (int)stage + 1);
                b.PostBack(eventTarget: detail);
                Assert.Equal(("DetalleBike.aspx", vin), (b.Page, Span(b, "lblVin")));
            }
        }

        [Fact]
        public void ResultGridsSortPageAndMarkOldBikes()
        {
            // Eleven warehouse bikes with ages of 5, 10, up to 55 days, one more than the ten rows
            // a page shows.
            for (int n = 1; n <= 11; n++) Bike(n, Stage.InUSWarehouse, days: n * 5);
            const string grid = "DGResultado2";
            foreach (var (user, page) in new[] { ("hdm", "GridResultados.aspx"), ("dealerRequest", "WebForm5.aspx") })
            {
                var b = LoggedIn(user);
                Report(b, "ln_Rep2");
                // The first page holds 10 of the 11 bikes for both hdm on GridResultados and
                // dealerRequest on WebForm5.
                Assert.Equal((page, 10), (b.Page, Rows(b, grid).Count));
                string sortByVin = Target(Table(b, grid), "VIN #");
                b.PostBack(eventTarget: sortByVin);
                // Clicking the VIN # header sorts ascending, so the first page holds bikes 1 to
                // 10.
                Assert.Equal(Enumerable.Range(1, 10).Select(Vin), Vins(b, grid));
                // Cell 10 holds the days in the warehouse; bike 7 at 35 days is red, bike 6 at 30
                // is not.
                if (user == "hdm") // more than 30 days in the warehouse (bikes 7..11): red
                    Assert.All(Rows(b, grid), r => Assert.Equal(int.Parse(r.Cells[10]) > 30, r.Style.Contains("Firebrick")));
                // A second click on the same header reverses the order, putting bike 11 first.
                b.PostBack(eventTarget: sortByVin);
                Assert.Equal(Vin(11), Vins(b, grid)[0]);
                // The next-page link renders as &gt;, and the second page holds the one bike left
                // over.
                b.PostBack(eventTarget: Target(Table(b, grid), "&gt;"));
                Assert.Single(Vins(b, grid));
            }
        }

        [Fact]
        public void DealersGridShowsItsReportsWithTheirExports()
        {
            // Bike 1 sits 40 days in the warehouse; bikes 2 and 3 have reached the store, and 3
            // has been sold.
            Bike(1, Stage.InUSWarehouse, days: 40);
            Bike(2, Stage.AtStore);
            Bike(3, Stage.Sold);
            var b = LoggedIn("dealer");
            foreach (var (link, title, grid, bikes) in new[] { ("ln_Rep2", "Bikes In US Warehouse", "DGResultado2", new[] { 1 }),
                ("ln_Rep3", "Bikes Delivered To Dealer", "DGResultado4", new[] { 2, 3 }), ("lnBikesAtStore", "Bikes At Store", "DGResultado4", new[] { 2 }),
                ("lnBikesSold", "Bikes Sold", "DGResultado4", new[] { 3 }) })
            {
                Report(b, link);
                Assert.Equal(("WebForm5.aspx", title), (b.Page, Span(b, "Label1")));
                Assert.Equal(bikes.Select(Vin), Vins(b, grid).OrderBy(v => v));
                AssertExport(b, bikes);
            }
        }

        [Fact]
        public void WebForm2ListsTheLastReportAndItsVinOpensTheBikeDetail()
        {
            // The sale date is 9 days back, which lblDateSold must show.
            Bike(1, Stage.Sold, days: 9);
            var b = LoggedIn("administrator");
            Report(b, "lnBikesSold");
            // WebForm2 shows the report the same Browser ran last, with its title and rows.
            b.Get("WebForm2.aspx");
            Assert.Equal("Bikes Sold", Span(b, "Label1"));
            Assert.Single(Rows(b, "DgResultado"));
            b.PostBack(eventTarget: Target(Table(b, "DgResultado"), "Detail", Vin(1)));
            var shown = new[] { "lblVin", "lblModel", "lblColor", "lblFamily", "lblYear", "lbOrderingDealer1", "lblInvoiceNumber", "lblBikeValue", "lblBikeStatus", "lblFO", "lblDateSold" }
                .Select(id => Span(b, id));
            // The invoice is bike 1's ASN document "HD" + (key + 1), 15000 is printed with two
            // decimals, status 5 is Sold, and the date uses the invariant "MMM dd, yy" format.
            Assert.Equal(new[] { Vin(1), "Street Glide", "Black", "Touring", "2011", "Dealer " + key, "HD" + (key + 1), "15000.00", "5", Fo,
                DateTime.Today.AddDays(-9).ToString("MMM dd, yy", System.Globalization.CultureInfo.InvariantCulture) }, shown);
        }

        [Fact]
        public void DealersReportFillsItsDealerCombo()
        {
            // No login is made; DealersReport still fills its combo after the ln_Rep1 postback.
            var b = new Browser();
            b.Get("DealersReport.aspx");
            b.PostBack(eventTarget: "ln_Rep1");
            var options = Regex.Matches(Regex.Match(b.Html, "<select name=\"cmb_Dealer\".*?</select>", RegexOptions.Singleline).Value, "<option[^>]*value=\"([^\"]*)\">([^<]*)</option>")
                .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            // The first option is the " No Selection" entry, with its leading space, ahead of any
            // dealer.
            Assert.Equal(" No Selection", options.First().Value);
            // Options are keyed by value, so this test's dealer is found by its number whatever
            // its position.
            Assert.Equal("Dealer " + key, options[key.ToString()]);
            Assert.Contains("value=\"Bikes In US Warehouse\"", Regex.Match(b.Html, "<input[^>]*name=\"Bt_Reporte\"[^>]*>").Value);
        }

        [Fact]
        public void PagesWithEmptyHandlersOpenWithTheirControls()
        {
            foreach (var page in new[] { "Consult", "DealerSold", "Dealers", "DetalleBike2", "ListaVIN", "ListaVinRoja", "ListaVinDealer", "ListaVinRojaDealer",
                "BikesDeliveredToDealer", "Reporting", "SoldBikes", "WebForm3", "SwapOptions", "WebForm7" })
            {
                var b = new Browser();
                b.Get(page + ".aspx");
                // The ids come from the page's markup file: every asp: or tms: control there must
                // show up by id in the rendered html.
                var ids = Regex.Matches(File.ReadAllText(Path.Combine(Repo.Root, "001_CancelaFolioPAM", "web", page + ".aspx")), "<(?:asp|tms):\\w+ id=\"(\\w+)\"")
                    .Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                // An empty list would let Assert.All pass without checking anything, so at least
                // one control is required.
                Assert.NotEmpty(ids);
                Assert.All(ids, id => Assert.Contains("id=\"" + id + "\"", b.Html));
            }
        }
    }
}
