// The PAM result grids (GridResultadosPAM, ...PAMDealer, ...PAMRenrovik, ...PAMRenrovik1 served as ...PAMContabilidad1) and DetallePAM.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FlexCel.Core;
using FlexCel.XlsAdapter;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so the constructor seeds eight invoice lines per
    /// test and Dispose removes them by key and invoice.
    /// </summary>
    public class PamResultsTests : IDisposable
    {
        // one PAM invoice of dealer 1001 (its order number too): line n (1..7) is part "<invoice>-n" in PAMStatus n, line 8 a second
        // delivered part; products key + n; ASN 2093/key; bikes (Cydevex) products key + 20.. with VINs "<invoice>V01".. when asked
        readonly int key = 600000000 + (int)(DateTime.Now.Ticks / 10000 % 100000000);
        /// <summary>
        /// The key is 600,000,000 plus the millisecond count modulo 100,000,000, so it lies in
        /// 600,000,000..699,999,999, apart from PamMenuTests' keys. For example, key 612345678
        /// gives invoice PR612345678.
        /// </summary>
        string Invoice => "PR" + key;
        /// <summary>
        /// For example, Part(3) is "PR612345678-3". The parts are also the ClaveProducto of
        /// products key+1..key+8.
        /// </summary>
        string Part(int n) => Invoice + "-" + n;
        static readonly Dictionary<string, string> March = new Dictionary<string, string> { ["DateRecIni"] = "2024-03-01", ["DateRecFin"] = "2024-03-31" };

        public PamResultsTests()
        {
            // The 'XR' country and reason 93 have fixed keys shared by all runs, so each is
            // inserted only when a COUNT finds none. A later run therefore skips the insert.
            foreach (var (table, column, value, sql) in new[] { ("paisesISO", "DigitCode2", (object)"XR", "INSERT INTO paisesISO (DigitCode2, DigitCode3) VALUES ('XR', 'XRR')"),
                ("ReasonForSplit", "Reason", 93, "INSERT INTO ReasonForSplit (Reason, Description) VALUES (93, 'Damaged')") })
                if (Convert.ToInt32(Db.Scalar("HDPAM", "SELECT COUNT(*) FROM " + table + " WHERE " + column + " = @p0", value)) == 0) Db.Execute("HDPAM", sql);
            // ASN 2093/key carries ControlFH "CF"+key. DetallePAM shows it in Label6 and the
            // accounting export puts it under ControlFH.
            Db.Execute("HDPAM", "INSERT INTO ASN (AñoASN, FolioASN, NumeroDocumento, OrderingDealer, TaggedDealer, DateShipped, DateReceivedInWarehouse, InvoiceDate, ControlFH) " +
                "VALUES (2093, @p0, @p1, 1001, 1001, '2024-03-01', '2024-03-04', '2024-02-28', @p2)", key, Invoice, "CF" + key);
            for (int n = 1; n <= 8; n++)
            {
                // Producto holds "Part n" and IdiomaProducto holds "Parte n". The detail page
                // shows "Parte n" for most titles and "Part 4" for the split prior-to-2010 one.
                Db.Execute("HDPAM", "INSERT INTO Producto (Producto, ClaveProducto, Descripcion) VALUES (@p0, @p1, @p2)", key + n, Part(n), "Part " + n);
                Db.Execute("HDPAM", "INSERT INTO IdiomaProducto (Producto, Descripcion) VALUES (@p0, @p1)", key + n, "Parte " + n);
                // Exports read SalesClass "SC" and ProfitCenter "PG" from this row.
                Db.Execute("HDPAM", "INSERT INTO PARTD (ITMID, SLSCLS, PRFTCNTR, PRDGRP) VALUES (@p0, 'SC', 'PC', 'PG')", Part(n));
                Db.Execute("HDPAM", "INSERT INTO ASNDetalle (AñoASN, FolioASN, Producto, PAMStatus, OrderNumber, CustomerPONumber, InvoiceLineNum, Cantidad, QuantitySplit, " +
                    "QuantityShippedFromUSWarehouse, ReasonForSplit, CountryOfOrigin, UnitePrice, TotalValueOfLine, CustomsReleaseDate, DateShippedFromMexicanBorder, " +
                    "DateShippedFromUSWarehouse, Carrier, Pronumber) VALUES (2093, @p0, @p1, @p2, @p3, @p4, @p5, 10, 2, 3, 93, 'XR', 5, 50, '2024-03-08', '2024-03-08', " +
                    "'2024-03-09', 'UPS', 'PRO1')", key, key + n, n == 8 ? 6 : n, Invoice, "PO" + key, n);
                // Every line is scanned as 8 EA against 10 ordered. Exports show QuantityReceived
                // 8, and part 3's discrepancy row reads Shortage.
                Db.Execute("HDPAM", "INSERT INTO EntradaScannerPAM (NoFactura, Producto, Partida, CantidadScanner, Ubicacion, FReciboFactura) " +
                    "VALUES (@p0, @p1, @p2, 8, 'EA', '2024-03-05')", Invoice, key + n, n);
                Db.Execute("HDPAM", "INSERT INTO ASPPAM (Pedimento, OrderingDealer, InvoiceNumber, PartNo, OrderNumber, CantRenglon, QuantityReceivedAtDealer, " +
                    "CantidadDañada, FReciboDealer, POD, UOMComercializacion) VALUES ('PD', '1001', @p0, @p1, @p0, '10.00', 10, @p2, '2024-03-10', 'pod.pdf', 'EA')",
                    Invoice, Part(n), n == 6 ? 1 : 0);
            }
            // Part 4's grouped split row and backup row feed the split prior-to-2010 report.
            Db.Execute("HDPAM", "INSERT INTO CISplit2010Agrupada (Dealer, Invoice, PartNo, Cantidad) VALUES ('Dealer 1001', @p0, @p1, 5)", Invoice, Part(4));
            Db.Execute("HDPAM", "INSERT INTO Split2010Backup (InvoiceNo, PartNo, Qty, DateReceivedAtFHI, FHIHTSCode) VALUES (@p0, @p1, 5, '2009-06-01', 'HTS')", Invoice, Part(4));
        }

        public void Dispose()
        {
            // @p0 is the key, @p1 the invoice and @p2 the LIKE pattern "invoice-%" matching
            // PARTD's part numbers. BETWEEN is inclusive, so key..key+8 covers products
            // key+1..key+8.
            foreach (var sql in new[] { "DELETE FROM Split2010Backup WHERE InvoiceNo = @p1", "DELETE FROM CISplit2010Agrupada WHERE Invoice = @p1",
                "DELETE FROM ASPPAM WHERE InvoiceNumber = @p1", "DELETE FROM EntradaScannerPAM WHERE NoFactura = @p1", "DELETE FROM ASNDetalle WHERE FolioASN = @p0",
                "DELETE FROM ASN WHERE FolioASN = @p0", "DELETE FROM PARTD WHERE ITMID LIKE @p2", "DELETE FROM IdiomaProducto WHERE Producto BETWEEN @p0 AND @p0 + 8",
                "DELETE FROM Producto WHERE Producto BETWEEN @p0 AND @p0 + 8" })
                Db.Execute("HDPAM", sql, key, Invoice, Invoice + "-%");
            // The second database holds rows keyed key+20 only after the bike test inserts them;
            // for the other tests these deletes match nothing.
            foreach (var sql in new[] { "DELETE FROM ASNDetalle WHERE FolioASN = @p0", "DELETE FROM ASN WHERE FolioASN = @p0",
                "DELETE FROM Producto WHERE Producto = @p0", "DELETE FROM FamiliaPT WHERE FamiliaPT = @p0" })
                Db.Execute("Cydevex", sql, key + 20);
        }

        /// <summary>
        /// The lazy match ends at the first &lt;/table&gt; after the id; it returns "" when no such
        /// table exists.
        /// </summary>
        static string Grid(Browser b, string id) => Regex.Match(b.Html, "<table[^>]*id=\"" + id + "\".*?</table>", RegexOptions.Singleline).Value;
        /// <summary>
        /// Table ids in page order, used to check that a result page shows exactly the expected
        /// grids.
        /// </summary>
        static string[] Grids(Browser b) => Regex.Matches(b.Html, "<table[^>]*id=\"(\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        /// <summary>
        /// (?:(?!&lt;/tr&gt;).)*? stops the match from crossing a &lt;/tr&gt; before the text, so
        /// the returned row is the one holding the text. It returns "" when no row does.
        /// </summary>
        static string Row(string grid, string text) => Regex.Match(grid, "<tr[^>]*>(?:(?!</tr>).)*?" + Regex.Escape(text) + ".*?</tr>", RegexOptions.Singleline).Value;
        /// <summary>
        /// Postback target of the anchor whose text is exactly the caption and whose event argument
        /// is empty; "" when there is none.
        /// </summary>
        static string Link(string html, string caption) =>
            Regex.Match(html, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\"[^>]*>" + Regex.Escape(caption) + "</a>").Groups[1].Value;
        /// <summary>
        /// Text of the element with that id, up to the next tag.
        /// </summary>
        static string Label(Browser b, string id) => Regex.Match(b.Html, "id=\"" + id + "\">([^<]*)<").Groups[1].Value;

        /// <summary>The cells of the first sheet of the .xls the page sent.</summary>
        static string[][] Sheet(Browser b)
        {
            // An export answers with an .xls body instead of a page; any other content type fails
            // here.
            Assert.Equal("application/excel", b.ContentType);
            ExcelFile xls = new XlsFile();
            xls.Open(new MemoryStream(b.Body));
            // FlexCel rows and columns are 1-based, so both ranges start at 1. Each cell becomes a
            // string.
            return Enumerable.Range(1, xls.RowCount).Select(r => Enumerable.Range(1, xls.ColCount)
                .Select(c => Convert.ToString(xls.GetCellValue(r, c)) ?? "").ToArray()).ToArray();
        }

        /// <summary>The value under the template's column <paramref name="header"/> in the sheet row that holds <paramref name="text"/>.</summary>
        static string Cell(string[][] sheet, string text, string header)
        {
            // Contains on an array compares whole cells, so the header row is the first row with a
            // cell exactly equal to header. First throws if the header or the text is missing.
            var head = sheet.First(r => r.Contains(header));
            // For example, Cell(sheet, Part(6), "CustomerPONumber") takes the column where that
            // header sits and reads it from part 6's row, giving "PO"+key.
            return sheet.First(r => r.Contains(text))[Array.IndexOf(head, header)];
        }

        /// <summary>Logs in and opens a menu the way users do: the main menu's hyperlink, then for the Motos menu's "PAM" link its postback.</summary>
        static Browser Menu(string user, string menu)
        {
            var b = new Browser();
            b.Login(user, "pam" + user);
            // Follows the href that hlPAM (for the main menu) or hlMotos (otherwise) carries on
            // the page after login.
            b.Get(Regex.Match(b.Html, "id=\"" + (menu == "WebForm1PAM.aspx" ? "hlPAM" : "hlMotos") + "\"[^>]*href=\"([^\"]+)\"").Groups[1].Value);
            // Menu 10 is reached from the Motos menu by posting LinkButton1.
            if (menu == "WebForm10PAM.aspx") b.PostBack(eventTarget: "LinkButton1");
            Assert.Equal(menu, b.Page);
            return b;
        }

        /// <summary>From a PAM menu: shows the reports, picks one, and runs it for this invoice.</summary>
        void Report(Browser b, string link, bool general)
        {
            b.PostBack(eventTarget: "ln_Consulta");
            b.PostBack(eventTarget: link);
            // Every run is limited to March and this invoice; general picks between the two
            // information modes.
            b.Submit("Bt_Reporte", new Dictionary<string, string>(March) { ["TBHDMCInvoice"] = Invoice,
                ["rbInformation"] = general ? "General Information" : "Detailed Information" });
        }

        // link, general?, grid, row colour on GridResultadosPAM / on ...Contabilidad1, line whose Detail opens DetallePAM (0: none), description shown there
        static readonly object[][] Titles = {
            new object[] { "ln_Rep1", true, "DGResultado15", null, null, 0, null }, new object[] { "ln_Rep1", false, "DGResultado7", null, null, 1, "Parte 1" },
            new object[] { "lnPAMinUSWarehouse", true, "DGResultado16", "Firebrick", null, 0, null },
            new object[] { "lnPAMinUSWarehouse", false, "DGResultado8", "Firebrick", null, 2, "Parte 2" },
            new object[] { "ln_Rep3", true, "DGResultado17", "Firebrick", null, 0, null }, new object[] { "ln_Rep3", false, "DGResultado9", "Firebrick", null, 3, "Parte 3" },
            new object[] { "ln_Rep4", true, "DGResultado18", null, null, 0, null }, new object[] { "ln_Rep4", false, "DGResultado10", null, null, 4, "Parte 4" },
            new object[] { "lnRepSplitPrior", true, "DGResultado18", null, null, 0, null }, new object[] { "lnRepSplitPrior", false, "DGResultado10", null, null, 4, "Part 4" },
            new object[] { "ln_Rep5", true, "DGResultado19", null, "Red", 0, null }, new object[] { "ln_Rep5", false, "DGResultado11", null, null, 5, "Parte 5" },
            new object[] { "lnBikesAtStore", true, "DGResultado21", null, null, 0, null }, new object[] { "lnBikesAtStore", false, "DGResultado12", "Yellow", null, 6, "Parte 6" },
            new object[] { "lnBikesSold", true, "DGResultado20", null, null, 0, null }, new object[] { "lnBikesSold", false, "DGResultado13", null, null, 7, "Parte 7" } };

        /// <summary>
        /// Runs every Titles entry from the hdm main menu and from accounting menu 10. Colour
        /// column 3 applies to GridResultadosPAM.aspx and column 4 to the other page.
        /// </summary>
        [Theory]
        [InlineData("hdm", "WebForm1PAM.aspx", "GridResultadosPAM.aspx")]
        [InlineData("acounting", "WebForm10PAM.aspx", "GridResultadosPAMContabilidad1.aspx")]
        public void EachTitleAndChoiceShowsItsGridWhoseDetailOpensThePart(string user, string menu, string page)
        {
            var b = Menu(user, menu);
            foreach (var t in Titles)
            {
                // what labels the run for messages, for example "ln_Rep3 D".
                string link = (string)t[0], grid = (string)t[2], colour = (string)t[page == "GridResultadosPAM.aspx" ? 3 : 4], what = link + (t[1] is true ? " G" : " D");
                int line = (int)t[5];
                Report(b, link, (bool)t[1]);
                // The result page must show exactly one grid, the title's own.
                Assert.True(b.Page == page && Grids(b).SequenceEqual(new[] { grid }), what + ": " + b.Page + " " + string.Join(",", Grids(b)));
                string row = Row(Grid(b, grid), line == 0 ? Invoice : Part(line));
                Assert.True(row != "", what);
                // A null colour means the row has no background colour at all; otherwise the style
                // must be exactly background-color:Name;. The message shows the row's first 80
                // characters.
                Assert.True(colour == null ? !row.Contains("background-color") : row.Contains("background-color:" + colour + ";"), what + ": " + row.Substring(0, Math.Min(80, row.Length)));
                if (line != 0)
                {
                    // Detail opens DetallePAM, whose labels must show the expected description and
                    // this invoice.
                    b.PostBack(eventTarget: Link(row, "Detail"));
                    Assert.True(b.Page == "DetallePAM.aspx" && Label(b, "lblProductDecription") == (string)t[6] && Label(b, "lblInvoiceNumber") == Invoice, what + " detail");
                }
                // Returns to the menu so the next title runs from it.
                b.Get(menu);
            }
        }

        [Fact]
        public void PamResultsSortExportAndGoToThePartDetailAndBack()
        {
            var b = Menu("hdm", "WebForm1PAM.aspx");
            Report(b, "lnBikesAtStore", false);
            // Lists part numbers in grid order. "-\d" takes a single digit, which covers parts
            // 1..8.
            Func<string[]> order = () => Regex.Matches(Grid(b, "DGResultado12"), Regex.Escape(Invoice) + "-\\d").Cast<Match>().Select(m => m.Value).ToArray();
            // The first click on the PartNumber header sorts ascending (6 then 8); the second
            // click sorts descending (8 then 6).
            b.PostBack(eventTarget: Link(Grid(b, "DGResultado12"), "PartNumber"));
            Assert.Equal(new[] { Part(6), Part(8) }, order());
            b.PostBack(eventTarget: Link(Grid(b, "DGResultado12"), "PartNumber"));
            Assert.Equal(new[] { Part(8), Part(6) }, order());

            var page = b.Html;
            // Button2 exports the grid, putting each line's values under the template's headers.
            b.Submit("Button2");
            var sheet = Sheet(b);
            Assert.Equal("PO" + key, Cell(sheet, Part(6), "CustomerPONumber"));
            Assert.Equal(Invoice, Cell(sheet, Part(8), "HDMCInvoiceNumber"));

            // Runs the report again from the menu before opening a detail.
            b.Get("WebForm1PAM.aspx");
            Report(b, "lnBikesAtStore", false);
            b.PostBack(eventTarget: Link(Row(Grid(b, "DGResultado12"), Part(8)), "Detail"));
            Assert.Equal("DetallePAM.aspx", b.Page);
            Assert.Equal("Parte 8", Label(b, "lblProductDecription"));
            // Label6 shows the ASN's ControlFH, "CF"+key.
            Assert.Equal("CF" + key, Label(b, "Label6"));
            // btBack returns to GridResultadosPAM.aspx with part 8 still listed.
            b.Submit("btBack");
            Assert.Equal("GridResultadosPAM.aspx", b.Page);
            Assert.NotEqual("", Row(Grid(b, "DGResultado12"), Part(8)));
        }

        [Fact]
        public void DealerResultsKeepTheDealerOnTheGridAndExport()
        {
            var b = Menu("dealer", "WebForm1PAM.aspx");
            Report(b, "ln_Rep1", false);
            Assert.Equal("GridResultadosPAMDealer.aspx", b.Page);
            // On the dealer grid, Detail leaves the browser on the same page.
            b.PostBack(eventTarget: Link(Row(Grid(b, "DGResultado7"), Part(1)), "Detail"));
            Assert.Equal("GridResultadosPAMDealer.aspx", b.Page);
            // ImageButton1 is the dealer grid's export.
            b.Click("ImageButton1");
            Assert.Equal(Invoice, Cell(Sheet(b), Part(1), "HDMCInvoiceNumber"));
            // detail exports: each value under its own header (inspected, in transit to dealer, delivered)
            Action export = () => b.Click("ImageButton1");
            // The inspected export shows the scanned 8 EA; the in-transit and delivered exports
            // show the 10.00 shipped and the dealer's 10 received.
            Export(b, "WebForm1PAM.aspx", export, "ln_Rep3", false, Part(3), ("QuantityReceived", "8"), ("UnitOfMeasurment", "EA"));
            Export(b, "WebForm1PAM.aspx", export, "ln_Rep5", false, Part(5), ("QuantityShippedFromMexicanBorder", "10.00"), ("UnitOfMeasurement", "EA"));
            Export(b, "WebForm1PAM.aspx", export, "lnBikesAtStore", false, Part(6),
                ("QuantityReceivedAtDealer", "10"), ("QuantityShippedFromMexicanBorder", "10.00"), ("UnitOfMeasurement", "EA"));
        }

        /// <summary>Runs a report from the menu, exports it once, and checks the value under each header in the row holding the text.</summary>
        void Export(Browser b, string menu, Action export, string link, bool general, string row, params (string header, string value)[] cells)
        {
            // Reloads the menu, runs the report, then exports once.
            b.Get(menu);
            Report(b, link, general);
            export();
            var sheet = Sheet(b);
            foreach (var c in cells)
                Assert.Equal(link + " " + c.header + " = " + c.value, link + " " + c.header + " = " + Cell(sheet, row, c.header));
        }

        [Fact]
        public void AccountingResultsFromThePamMenuExportAndReturnFromTheDetailToTheCommonGrid()
        {
            var b = Menu("acounting", "WebForm1PAM.aspx");
            Report(b, "lnPAMinUSWarehouse", false);
            Assert.Equal("GridResultadosPAMRenrovik.aspx", b.Page);
            // The row is taken before the export; its Detail target is then reused after the
            // report is run again.
            var row = Row(Grid(b, "DGResultado8"), Part(2));
            b.Submit("Button2");
            Assert.Equal(Invoice, Cell(Sheet(b), Part(2), "HDMCInvoiceNumber"));

            b.Get("WebForm1PAM.aspx");
            Report(b, "lnPAMinUSWarehouse", false);
            b.PostBack(eventTarget: Link(row, "Detail"));
            Assert.Equal("Parte 2", Label(b, "lblProductDecription"));
            // btBack from the detail goes to GridResultadosPAM.aspx, not to the accounting page
            // the report came from.
            b.Submit("btBack");
            Assert.Equal("GridResultadosPAM.aspx", b.Page);
        }

        [Fact]
        public void AccountingResultsFromItsOwnMenuExportWithTheirTemplatesAndReturnFromTheDetail()
        {
            var b = Menu("acounting", "WebForm10PAM.aspx");
            Report(b, "lnBikesAtStore", true);
            b.Submit("Button2");
            var sheet = Sheet(b);
            Assert.Equal("CF" + key, Cell(sheet, Invoice, "ControlFH"));
            Assert.Equal("PO" + key, Cell(sheet, Invoice, "CustomerPONumber"));
            Action export = () => b.Submit("Button2");
            // ProductValue 100.00 equals the two delivered lines (6 and 8) at 50 each.
            Export(b, "WebForm10PAM.aspx", export, "lnBikesAtStore", true, Invoice, ("ProductValue", "100.00"));
            Export(b, "WebForm10PAM.aspx", export, "ln_Rep5", false, Part(5),
                ("ProfitCenter", "PG"), ("QuantityShippedFromMexicanBorder", "10.00"), ("SalesClass", "SC"), ("UnitOfMeasurement", "EA"));

            b.Get("WebForm10PAM.aspx");
            Report(b, "ln_Rep3", false);
            b.PostBack(eventTarget: Link(Row(Grid(b, "DGResultado9"), Part(3)), "Detail"));
            Assert.Equal("Parte 3", Label(b, "lblProductDecription"));
            b.Submit("btBack");
            // Back from the detail lands on GridResultadosPAMRenrovik1.aspx, the page that served
            // the Contabilidad1 grid, with part 3 still listed.
            Assert.Equal("GridResultadosPAMRenrovik1.aspx", b.Page);
            Assert.NotEqual("", Row(Grid(b, "DGResultado9"), Part(3)));
        }

        [Fact]
        public void PartDetailGoesBackToShipmentStatusWhoseTitleShowsTheDiscrepancyGrids()
        {
            var b = Menu("hdm", "WebForm1PAM.aspx");
            b.PostBack(eventTarget: "ln_Consulta");
            b.PostBack(eventTarget: "ln_BikeStatus");
            // Shipment Status takes tbHDMCInvoice, spelled differently from the TBHDMCInvoice
            // field of the other reports.
            b.Submit("Bt_Reporte", new Dictionary<string, string> { ["tbHDMCInvoice"] = Invoice });
            b.PostBack(eventTarget: Link(Row(Grid(b, "DGShipmentStatus"), Part(2)), "Detail"));
            Assert.Equal("Parte 2", Label(b, "lblProductDecription"));
            b.Submit("btBack");
            // From a shipment-status detail, btBack returns to ShipmentStatusResultados.aspx.
            Assert.Equal("ShipmentStatusResultados.aspx", b.Page);

            // Fetching the common grid page now shows the shipment-status title, with its three
            // discrepancy grids after DGShipmentStatus.
            b.Get("GridResultadosPAM.aspx");
            Assert.Equal(new[] { "DGShipmentStatus", "DGDiferencias1", "DGDiferencias2", "DGDiferencias3" }, Grids(b));
            Assert.NotEqual("", Row(Grid(b, "DGShipmentStatus"), Part(7)));
            Assert.Contains("Shortage", Row(Grid(b, "DGDiferencias1"), Part(3)));
            Assert.Equal("Differences in Quantities", Label(b, "lbDiscrepancies"));
        }

        [Fact]
        public void BikeTitleLeftByTheMotosMenuPagesAndOpensTheBike()
        {
            // id serves as family, product and ASN folio in the second database; Dispose deletes
            // by it.
            int id = key + 20;
            Db.Execute("Cydevex", "INSERT INTO FamiliaPT (FamiliaPT, Descripcion) VALUES (@p0, 'Touring')", id);
            Db.Execute("Cydevex", "INSERT INTO Producto (Producto, ClaveProducto, Descripcion, FamiliaPT) VALUES (@p0, @p1, 'Road King', @p0)", id, "C" + id);
            Db.Execute("Cydevex", "INSERT INTO ASN (AñoASN, FolioASN, NumeroDocumento, OrderingDealer, TaggedDealer, Status) VALUES (2093, @p0, @p1, 1001, 1001, 'PENDIENTE')", id, Invoice);
            // Eleven bikes with VINs Invoice+"V01" to Invoice+"V11" (format "00"), all with FO#
            // equal to the invoice.
            for (int n = 1; n <= 11; n++)
                Db.Execute("Cydevex", "INSERT INTO ASNDetalle (AñoASN, FolioASN, Producto, Serie, FO#, Model, Color, BikeStatus) VALUES (2093, @p0, @p0, @p1, @p2, 2012, 'Black', 1)",
                    id, Invoice + "V" + n.ToString("00"), Invoice);
            var b = new Browser();
            b.Login("hdm", "pamhdm");
            // Opens the Motos menu directly and runs its in-transit report filtered by TBFO.
            b.Get("WebForm1Motos.aspx");
            b.PostBack(eventTarget: "ln_Consulta");
            b.PostBack(eventTarget: "ln_Rep5");
            b.Submit("Bt_Reporte", new Dictionary<string, string> { ["TBFO"] = Invoice });
            // The common grid page then shows the bike title left by that report as a single
            // DGResultado grid.
            b.Get("GridResultadosPAM.aspx");
            Assert.Equal(new[] { "DGResultado" }, Grids(b));
            // Distinct VINs on the current page of the grid.
            Func<string[]> shown = () => Regex.Matches(Grid(b, "DGResultado"), Regex.Escape(Invoice) + "V\\d\\d").Cast<Match>().Select(m => m.Value).Distinct().ToArray();
            var first = shown();
            // "&gt;" is the encoded next-page link. The first page shows 10 VINs, and the union
            // with the second page gives all 11.
            b.PostBack(eventTarget: Link(Grid(b, "DGResultado"), "&gt;"));
            Assert.Equal(10, first.Length);
            Assert.Equal(11, first.Union(shown()).Count());

            // The first VIN on the second page; its Detail opens DetalleBike.aspx showing it.
            var vin = shown()[0];
            b.PostBack(eventTarget: Link(Row(Grid(b, "DGResultado"), vin), "Detail"));
            Assert.Contains(vin, b.Html);
            Assert.Equal("DetalleBike.aspx", b.Page);
        }
    }
}
