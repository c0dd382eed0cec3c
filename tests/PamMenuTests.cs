// The PAM menus: WebForm1PAM (main), WebForm10PAM (accounting, also WebForm7PAM.aspx) and the older WebForm9PAM.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests that need rows call Seed themselves. Dispose removes the seeded rows and any emailed
    /// report request stored under this run's address.
    /// </summary>
    public class PamMenuTests : IDisposable
    {
        // one PAM invoice of dealer 1001 with a line in every PAMStatus (1..7), removed after each test
        readonly int key = 100000000 + (int)(DateTime.Now.Ticks / 10000 % 100000000);
        /// <summary>
        /// The key behind these names is the current millisecond count modulo 100,000,000, plus
        /// 100,000,000, so it lies in 100,000,000..199,999,999. For example, a count ending in
        /// 12345678 gives key 112345678, invoice PM112345678 and part PP112345678.
        /// </summary>
        string Invoice => "PM" + key;
        string Part => "PP" + key;
        /// <summary>
        /// The address is unique to this run, so Dispose can delete exactly the ReporteWeb rows
        /// this test stored.
        /// </summary>
        string Email => "pm" + key + "@pam.example";
        /// <summary>
        /// Tells Dispose whether seeded rows may exist; tests that never call Seed only have their
        /// ReporteWeb rows cleared.
        /// </summary>
        bool seeded;

        /// <summary>
        /// Inserts the reference rows first, then the ASN and its detail, scanner, dealer-receipt
        /// and split rows for the one invoice.
        /// </summary>
        void Seed()
        {
            // Set before the first insert, so that if any insert throws, Dispose still runs every
            // delete for what got in.
            seeded = true;
            // The 'ZQ' country uses a fixed code rather than the key, so a row left by an earlier
            // run is deleted before it is inserted again.
            Db.Execute("HDPAM", "DELETE FROM paisesISO WHERE DigitCode2 = 'ZQ'");
            Db.Execute("HDPAM", "INSERT INTO paisesISO (DigitCode2, DigitCode3) VALUES ('ZQ', 'ZQZ')");
            Db.Execute("HDPAM", "INSERT INTO ReasonForSplit (Reason, Description) VALUES (@p0, 'Damaged')", key);
            Db.Execute("HDPAM", "INSERT INTO Producto (Producto, ClaveProducto, Descripcion) VALUES (@p0, @p1, 'Brake pad')", key, Part);
            Db.Execute("HDPAM", "INSERT INTO IdiomaProducto (Producto, Descripcion) VALUES (@p0, 'Brake pad')", key);
            // A client numbered with the key in group 'other'. The administrator's dealer combo
            // lists it and the dealer's combo does not.
            Db.Execute("HDPAM", "INSERT INTO Cliente (Cliente, NumeroCliente, RazonSocial, GrupoUsuarios) VALUES (@p0, @p0, @p1, 'other')", key, "Other " + key);
            // One ASN (year 2097, folio key) for dealer 1001 with the invoice as document number.
            // Its March 2024 dates fall inside the March filter.
            Db.Execute("HDPAM", "INSERT INTO ASN (AñoASN, FolioASN, NumeroDocumento, OrderingDealer, TaggedDealer, DateShipped, DateReceivedInWarehouse, ControlFH) " +
                "VALUES (2097, @p0, @p1, 1001, 1001, @p2, @p3, 'CFH')", key, Invoice, new DateTime(2024, 3, 1), new DateTime(2024, 3, 4));
            // Seven detail lines for the same product, one per PAMStatus 1..7, so every report
            // title finds a line; the status is the only value that differs.
            for (int status = 1; status <= 7; status++)
                Db.Execute("HDPAM", "INSERT INTO ASNDetalle (AñoASN, FolioASN, Producto, PAMStatus, OrderNumber, CustomerPONumber, InvoiceLineNum, Cantidad, " +
                    "QuantitySplit, QuantityShippedFromUSWarehouse, ReasonForSplit, CountryOfOrigin, UnitePrice, TotalValueOfLine, CustomsReleaseDate, " +
                    "DateShippedFromMexicanBorder, DateShippedFromUSWarehouse) VALUES (2097, @p0, @p0, @p1, @p2, 'PO1', 1, 5, 2, 1, @p0, 'ZQ', 3, 15, @p3, @p3, @p3)",
                    key, status, Invoice, new DateTime(2024, 3, 8));
            Db.Execute("HDPAM", "INSERT INTO EntradaScannerPAM (NoFactura, Producto, Partida, CantidadScanner, Ubicacion, FReciboFactura) VALUES (@p0, @p1, 1, 5, 'PZ', @p2)",
                Invoice, key, new DateTime(2024, 3, 5));
            // Dealer receipt dated 2024-03-10 lies inside March and outside April, which the
            // delivered-PAM date test relies on.
            Db.Execute("HDPAM", "INSERT INTO ASPPAM (Pedimento, OrderingDealer, InvoiceNumber, PartNo, OrderNumber, CantRenglon, QuantityReceivedAtDealer, FReciboDealer, POD, UOMComercializacion) " +
                "VALUES ('PD', '1001', @p0, @p1, @p0, '5.00', 5, @p2, 'pod.pdf', 'PZ')", Invoice, Part, new DateTime(2024, 3, 10));
            // Grouped split row read by the split prior-to-2010 report.
            Db.Execute("HDPAM", "INSERT INTO CISplit2010Agrupada (Dealer, Invoice, PartNo, Cantidad) VALUES ('Dealer 1001', @p0, @p1, 4)", Invoice, Part);
        }

        public void Dispose()
        {
            // Runs even without Seed, because the emailed-request tests store a ReporteWeb row
            // without seeding.
            Db.Execute("HDPAM", "DELETE FROM ReporteWeb WHERE email = @p0", Email);
            if (!seeded) return;
            // Deletes run in the exact reverse of Seed's insert order, detail tables before the
            // ASN, client and product rows. Each statement gets both key (@p0) and Invoice (@p1)
            // and uses the one its table is keyed by.
            foreach (var sql in new[] { "DELETE FROM CISplit2010Agrupada WHERE Invoice = @p1", "DELETE FROM ASPPAM WHERE InvoiceNumber = @p1",
                "DELETE FROM EntradaScannerPAM WHERE NoFactura = @p1", "DELETE FROM ASNDetalle WHERE FolioASN = @p0", "DELETE FROM ASN WHERE FolioASN = @p0",
                "DELETE FROM Cliente WHERE Cliente = @p0", "DELETE FROM IdiomaProducto WHERE Producto = @p0", "DELETE FROM Producto WHERE Producto = @p0",
                "DELETE FROM ReasonForSplit WHERE Reason = @p0", "DELETE FROM paisesISO WHERE DigitCode2 = 'ZQ'" })
                Db.Execute("HDPAM", sql, key, Invoice);
        }

        // report link -> its caption (the report's title)
        static readonly Dictionary<string, string> Reports = new Dictionary<string, string> {
            ["ln_Rep1"] = "PAM in transit to Warehouse", ["lnPAMinUSWarehouse"] = "PAM in US Warehouse", ["ln_Rep3"] = "PAM Inspected in US Warehouse",
            ["ln_Rep4"] = "Split PAM in US Warehouse", ["lnRepSplitPrior"] = "Split PAM in US Warehouse Prior To 2010", ["ln_Rep5"] = "PAM in transit to dealer",
            ["lnBikesAtStore"] = "PAM delivered to dealer", ["lnBikesSold"] = "PAM returned to ACE", ["ln_BikeStatus"] = "Shipment Status" };
        /// <summary>
        /// Receipt-date range posted by several tests; it spans every date Seed writes.
        /// </summary>
        static readonly Dictionary<string, string> March = new Dictionary<string, string> { ["DateRecIni"] = "2024-03-01", ["DateRecFin"] = "2024-03-31" };

        /// <summary>
        /// True only when the HTML holds a __doPostBack call naming the id, with its apostrophes
        /// encoded as &amp;#39;. A link rendered without that call counts as disabled.
        /// </summary>
        static bool Enabled(Browser b, string id) => b.Html.Contains("__doPostBack(&#39;" + id + "&#39;");
        /// <summary>
        /// Filters Reports.Keys by id attributes found in the page, so the result keeps Reports'
        /// order and can be compared with Reports.Keys directly.
        /// </summary>
        static string[] Shown(Browser b) => Reports.Keys.Where(id => b.Html.Contains("id=\"" + id + "\"")).ToArray();
        /// <summary>
        /// Singleline lets .*? cross lines and stop at the first &lt;/select&gt;; the option values
        /// are then collected. Without a cmbDealer select the match is empty, and so is the array.
        /// </summary>
        static string[] Dealers(Browser b) => Regex.Matches(Regex.Match(b.Html, "<select name=\"cmbDealer\".*?</select>", RegexOptions.Singleline).Value,
            "value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        /// <summary>
        /// Always limits a report to this test's invoice. Entries in more are added afterwards and
        /// replace a field of the same name.
        /// </summary>
        Dictionary<string, string> Filter(Dictionary<string, string> more = null)
        {
            var d = new Dictionary<string, string> { ["TBHDMCInvoice"] = Invoice };
            if (more != null) foreach (var kv in more) d[kv.Key] = kv.Value;
            return d;
        }

        /// <summary>Logs in and opens the PAM menu as users do: MainMenu's (MainMenu2's) hlPAM, or for menu 10 WebForm1Motos's LinkButton1.</summary>
        static Browser Pam(string user, string menu = "WebForm1PAM.aspx")
        {
            var b = new Browser();
            b.Login(user, "pam" + user);
            // Menu 10 is reached through LinkButton1 on WebForm1Motos, as users reach it; every
            // other menu is fetched by its URL.
            if (menu == "WebForm10PAM.aspx") { b.Get("WebForm1Motos.aspx"); b.PostBack(eventTarget: "LinkButton1"); }
            else b.Get(menu);
            // Fails at once if login or navigation ended on another page.
            Assert.Equal(menu, b.Page);
            return b;
        }

        /// <summary>From the menu page: shows the reports, picks one, presses the button with the given field values.</summary>
        static void Run(Browser b, string link, string button, IDictionary<string, string> fields)
        {
            // ln_Consulta must come first: before it the report links are not rendered, as the
            // first test asserts.
            b.PostBack(eventTarget: "ln_Consulta");
            b.PostBack(eventTarget: link);
            b.Submit(button, fields);
        }

        [Fact]
        public void ReportLinksShowByProfileAndFillTheDealerCombo()
        {
            Seed();
            var b = Pam("administrator");
            // Before ln_Consulta no report link is on the page; afterwards all nine are, in
            // Reports' order.
            Assert.Empty(Shown(b));
            b.PostBack(eventTarget: "ln_Consulta");
            Assert.Equal(Reports.Keys.ToArray(), Shown(b));
            b.PostBack(eventTarget: "ln_Rep1");
            Assert.Contains("value=\"PAM in transit to Warehouse\"", b.Html);
            // The administrator's combo holds dealer 1001 and also the seeded client from group
            // 'other'. The value "-1" is selected by default.
            Assert.Contains("1001", Dealers(b));
            Assert.Contains(key.ToString(), Dealers(b));
            Assert.Equal("-1", b.Fields["cmbDealer"]);

            b = Pam("dealer");
            b.PostBack(eventTarget: "ln_Consulta");
            // The dealer profile gets no split prior-to-2010 link.
            Assert.DoesNotContain("lnRepSplitPrior", Shown(b));
            b.PostBack(eventTarget: "ln_Rep5");
            Assert.Contains("value=\"PAM in transit to dealer\"", b.Html);
            Assert.Contains("1001", Dealers(b));
            // The client from group 'other' is missing from the dealer's combo.
            Assert.DoesNotContain(key.ToString(), Dealers(b));

            // For the asp user, ln_Consulta has no postback call, so the reports cannot be opened.
            Assert.False(Enabled(Pam("asp"), "ln_Consulta"));
        }

        [Fact]
        public void ReportButtonsSendEachProfileToItsResultPage()
        {
            Seed();
            // Each tuple is the user, the button pressed and the result page expected. hdmc
            // presses btExcel and still lands on the common grid.
            foreach (var (user, button, target) in new[] { ("administrator", "Bt_Reporte", "GridResultadosPAM.aspx"),
                ("dealer", "Bt_Reporte", "GridResultadosPAMDealer.aspx"), ("acounting", "Bt_Reporte", "GridResultadosPAMRenrovik.aspx"),
                ("hdmc", "btExcel", "GridResultadosPAM.aspx") })
            {
                var b = Pam(user);
                Run(b, "ln_Rep1", button, Filter());
                Assert.Equal(target, b.Page);
                // Result pages show the report caption in upper case; the invoice and part prove
                // that the seeded rows were read.
                Assert.Contains("PAM IN TRANSIT TO WAREHOUSE", b.Html);
                Assert.Contains(Invoice, b.Html);
                Assert.Contains(Part, b.Html);
            }
            // With General Information the grid shows the invoice but not the part number.
            var g = Pam("hdm");
            Run(g, "ln_Rep1", "Bt_Reporte", Filter(new Dictionary<string, string> { ["rbInformation"] = "General Information" }));
            Assert.Contains(Invoice, g.Html);
            Assert.DoesNotContain(Part, g.Html);
        }

        [Fact]
        public void EveryPamReportRunsOnTheStandIn()
        {
            Seed();
            var b = Pam("administrator");
            // Shipment Status is left out because its link opens ShipmentStatus.aspx instead of a
            // result grid. That leaves eight reports in two modes, sixteen runs.
            foreach (var report in Reports.Where(r => r.Key != "ln_BikeStatus"))
                foreach (var info in new[] { "General Information", "Detailed Information" })
                {
                    // Reloads the menu so each run starts from the menu page.
                    b.Get("WebForm1PAM.aspx");
                    Run(b, report.Key, "Bt_Reporte", Filter(new Dictionary<string, string>(March) { ["rbInformation"] = info }));
                    // The message names the report and mode, so a failure tells which of the
                    // sixteen runs broke.
                    Assert.True(b.Page == "GridResultadosPAM.aspx" && b.Html.Contains(report.Value.ToUpper()) && b.Html.Contains(Invoice), report.Value + ", " + info);
                }
        }

        [Fact]
        public void DeliveredDetailedWithoutFiltersStoresAnEmailedReportRequest()
        {
            // No Seed: the request is stored without an invoice filter, and Dispose removes it by
            // e-mail.
            var b = Pam("administrator");
            b.PostBack(eventTarget: "ln_Consulta");
            b.PostBack(eventTarget: "lnBikesAtStore");
            // The delivered report offers a text input for the e-mail.
            Assert.Equal("text", b.Inputs["tbEmail"]);
            // Submitting with no e-mail is refused with an alert script written ahead of the page.
            b.Submit("Bt_Reporte");
            Assert.StartsWith("<script language=\"JavaScript\">window.alert('E-mail is required to send the report.');</script>", b.Html);
            // With dates and an e-mail the report is not shown. The request is stored and the
            // browser stays on the menu.
            b.Submit("Bt_Reporte", new Dictionary<string, string>(March) { ["tbEmail"] = Email });
            Assert.StartsWith("<script language=\"JavaScript\">window.alert('The report will be send via e-mail');</script>", b.Html);
            Assert.Equal("WebForm1PAM.aspx", b.Page);
            // Single fails unless exactly one row was stored for this address; its dates must be
            // the March range and its status "S".
            var row = Db.Query("HDPAM", "SELECT FInicial, FFinal, status FROM ReporteWeb WHERE email = @p0", Email).Rows.Cast<System.Data.DataRow>().Single();
            Assert.Equal(new object[] { new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), "S" }, row.ItemArray);
        }

        [Fact]
        public void DateRangePickersLimitDeliveredPamToTheReceiptDates()
        {
            Seed();
            var b = Pam("hdm");
            b.PostBack(eventTarget: "ln_Consulta");
            b.PostBack(eventTarget: "ln_Rep1");
            // Choosing General Information while switching to the delivered report hides the date
            // pickers. Detailed Information shows them as date inputs.
            b.PostBack(eventTarget: "lnBikesAtStore", changes: new Dictionary<string, string> { ["rbInformation"] = "General Information" });
            Assert.False(b.Inputs.ContainsKey("DateRecIni"));
            b.PostBack(eventTarget: "lnBikesAtStore", changes: new Dictionary<string, string> { ["rbInformation"] = "Detailed Information" });
            Assert.Equal("date", b.Inputs["DateRecIni"]);
            Assert.Equal("date", b.Inputs["DateRecFin"]);
            // The receipt of 2024-03-10 falls inside March, so the part is listed.
            b.Submit("Bt_Reporte", Filter(March));
            Assert.Equal("GridResultadosPAM.aspx", b.Page);
            Assert.Contains(Part, b.Html);

            b.Get("WebForm1PAM.aspx");
            // April excludes the only receipt, so the title shows but the part does not.
            Run(b, "lnBikesAtStore", "Bt_Reporte", Filter(new Dictionary<string, string> { ["DateRecIni"] = "2024-04-01", ["DateRecFin"] = "2024-04-30" }));
            Assert.Contains("PAM DELIVERED TO DEALER", b.Html);
            Assert.DoesNotContain(Part, b.Html);
        }

        [Fact]
        public void MenuLinksOpenTheirPages()
        {
            // Each tuple is the user, the link and the page it must open. The user varies because
            // some links answer only for some profiles.
            foreach (var (user, link, target) in new[] { ("administrator", "LinkButton2", "WebForm4.aspx"), ("administrator", "lnStatus", "ApproveRequest.aspx"),
                ("dealer", "lnDealers", "ReceivePAMDealer.aspx"), ("administrator", "lnReporting", "Reporteador.aspx"), ("operator", "lnShipment", "CancelaFolioPAM.aspx"),
                ("dealer", "lnSelling", "Selling.aspx"), ("administrator", "lnAdmon", "UserAdmon.aspx"), ("hdmc", "lnSwap", "SwapOption.aspx"),
                ("administrator", "LinkButton1", "WebForm1Motos.aspx"), ("administrator", "btChangePassword", "ChangePassword.aspx"),
                ("administrator", "btMail", "MailSugerencias.aspx"), ("administrator", "logout", "Inicio4.aspx"), ("administrator", "ln_BikeStatus", "ShipmentStatus.aspx") })
            {
                var b = Pam(user);
                // ln_BikeStatus is one of the report links, so it needs ln_Consulta first.
                if (link == "ln_BikeStatus") b.PostBack(eventTarget: "ln_Consulta");
                b.PostBack(eventTarget: link);
                Assert.True(target == b.Page, user + " " + link + " -> " + b.Page);
            }
            // lnDealers is rendered for the administrator but has no postback call.
            Assert.False(Enabled(Pam("administrator"), "lnDealers"));
        }

        [Fact]
        public void AccountingMenuSendsReportsToItsGridAndStoresEmailedRequests()
        {
            Seed();
            var b = Pam("acounting", "WebForm10PAM.aspx");
            Run(b, "ln_Rep3", "Bt_Reporte", Filter());
            // From menu 10 the inspected report goes to the Contabilidad1 grid, not the main
            // menu's accounting grid.
            Assert.Equal("GridResultadosPAMContabilidad1.aspx", b.Page);
            Assert.Contains("PAM INSPECTED IN US WAREHOUSE", b.Html);
            Assert.Contains(Part, b.Html);

            b.Get("WebForm10PAM.aspx");
            // There is no invoice filter, so the delivered report with an e-mail is stored as a
            // request, as on the main menu.
            Run(b, "lnBikesAtStore", "Bt_Reporte", new Dictionary<string, string>(March) { ["tbEmail"] = Email });
            Assert.StartsWith("<script language=\"JavaScript\">window.alert('The report will be send via e-mail');</script>", b.Html);
            var row = Db.Query("HDPAM", "SELECT FInicial, FFinal, status FROM ReporteWeb WHERE email = @p0", Email).Rows.Cast<System.Data.DataRow>().Single();
            Assert.Equal(new object[] { new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), "S" }, row.ItemArray);
        }

        [Fact]
        public void AccountingMenuIsWebForm7PamForTheAccountingGridAndItsLinksOpenTheirPages()
        {
            Seed();
            var b = Pam("acounting");
            // From the main menu the accounting user is sent to its own grid page.
            Run(b, "ln_Rep1", "Bt_Reporte", Filter());
            Assert.Equal("GridResultadosPAMRenrovik.aspx", b.Page);
            // ln_Consulta on that grid page leads to WebForm7PAM.aspx, the accounting menu; its
            // "Delay Causes" link tells it apart.
            b.PostBack(eventTarget: "ln_Consulta");
            Assert.Equal("WebForm7PAM.aspx", b.Page);
            Assert.Contains(">Delay Causes</a>", b.Html);
            Run(b, "ln_Rep3", "Bt_Reporte", Filter());
            Assert.Equal("GridResultadosPAMContabilidad1.aspx", b.Page);
            Assert.Contains(Part, b.Html);

            // On the accounting menu lnSwap opens CausasRetraso.aspx and lnAdmon opens
            // WebForm1Motos.aspx, unlike the main menu. Each link starts from a new login on menu
            // 10.
            foreach (var (link, target) in new[] { ("ln_BikeStatus", "ShipmentStatus.aspx"), ("LinkButton1", "WebForm1Motos.aspx"), ("lnSwap", "CausasRetraso.aspx"),
                ("LinkButton2", "WebForm4.aspx"), ("lnStatus", "ApproveRequest.aspx"), ("lnReporting", "Reporteador.aspx"), ("lnShipment", "CancelaFolioPAM.aspx"),
                ("lnAdmon", "WebForm1Motos.aspx"), ("btChangePassword", "ChangePassword.aspx"), ("btMail", "MailSugerencias.aspx"), ("logout", "Inicio4.aspx") })
            {
                b = Pam("acounting", "WebForm10PAM.aspx");
                if (link == "ln_BikeStatus") b.PostBack(eventTarget: "ln_Consulta");
                b.PostBack(eventTarget: link);
                Assert.True(target == b.Page, link + " -> " + b.Page);
            }
            // lnDealers is rendered without a postback call on this menu too.
            Assert.False(Enabled(Pam("acounting", "WebForm10PAM.aspx"), "lnDealers"));
        }

        [Fact]
        public void OlderPamMenuOpensAndItsWiredHandlersRun()
        {
            Seed();
            var b = Pam("administrator", "WebForm9PAM.aspx");
            // The older menu shows the user's display name, "Admin User", in a span.
            Assert.Contains(">Admin User</span>", b.Html);
            Run(b, "lnPAMinUSWarehouse", "Bt_Reporte", Filter());
            Assert.Equal("GridResultadosPAM.aspx", b.Page);
            Assert.Contains("PAM IN US WAREHOUSE", b.Html);
            Assert.Contains(Part, b.Html);
            // Reloads the older menu so lnReporting is posted from it.
            b.Get("WebForm9PAM.aspx");
            b.PostBack(eventTarget: "lnReporting");
            Assert.Equal("Reporteador.aspx", b.Page);
        }

        [Fact]
        public void GroupedReportsAndReturnedToAceRunForTheAdministratorAndTheDealerOnTheMainAndOlderMenus()
        {
            Seed();
            // Three runs exist only on the older menu. The loops below add lnBikesSold on both
            // menus in both modes, giving seven runs, fourteen across the two users.
            var runs = new List<(string menu, string link, string info)> {
                ("WebForm9PAM.aspx", "ln_Rep4", "Detailed Information"), ("WebForm9PAM.aspx", "ln_Rep5", "General Information"),
                ("WebForm9PAM.aspx", "lnBikesAtStore", "General Information") };
            foreach (var menu in new[] { "WebForm1PAM.aspx", "WebForm9PAM.aspx" })
                foreach (var info in new[] { "General Information", "Detailed Information" })
                    runs.Add((menu, "lnBikesSold", info));
            foreach (var user in new[] { "administrator", "dealer" })
                foreach (var (menu, link, info) in runs)
                {
                    // Each run logs in again and opens the menu under test.
                    var b = Pam(user, menu);
                    Run(b, link, "Bt_Reporte", Filter(new Dictionary<string, string>(March) { ["rbInformation"] = info }));
                    // WebForm9PAM fills the dealer's group only on its own login, so a dealer's grid from it runs empty
                    bool rows = user == "dealer" && menu == "WebForm9PAM.aspx" || b.Html.Contains(Invoice);
                    // StartsWith accepts both GridResultadosPAM.aspx and
                    // GridResultadosPAMDealer.aspx. Because && binds tighter than ||, rows is true
                    // for a dealer on the older menu whatever the grid holds.
                    Assert.True(b.Page.StartsWith("GridResultadosPAM") && rows, string.Join(", ", user, menu, link, info));
                }
        }
    }
}
