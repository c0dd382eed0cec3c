// PAM shipment status (search and results), the dealer's receipt with its proof of delivery, cancelling a receipt, delay causes.
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the PAM web application end to end through Browser. Each test first seeds rows into the
    /// HDPAM database, keyed on a number taken from the clock, and Dispose deletes them again. Seed
    /// builds two invoices: one for dealer 1001, and one for a customer in the group 'other'. It
    /// sets the status of both lines of the dealer's invoice, where 6 marks a line as already
    /// received. Tests walk the menus by postback and check page text through Part, database values
    /// through Value, and the mails and the proof PDF through Repo. Several tests expire the
    /// session before pressing a button, then check that nothing was written.
    /// </summary>
    public class PamReceivingTests : IDisposable
    {
        // invoice RI<key> of dealer 1001: line A (PA<key>, 4 pieces) and line B (PB<key>, 2 pieces, 3 scanned), pedimento RP<key>;
        // invoice RJ<key> of dealer <key> (another group): one line A inspected in the US warehouse
        readonly int key = 200000000 + (int)(DateTime.Now.Ticks / 10000 % 100000000);
        /// <summary>
        /// Pedimento of the ASPPAM rows; it also names the proof file and the combo entries.
        /// Dispose matches it with the LIKE pattern "R_" plus key, which also catches the "RQ"
        /// pedimento of the cancel test.
        /// </summary>
        string Ped => "RP" + key;
        /// <summary>
        /// Order number shared by every ASN line and ASPPAM row, so one search on it finds both
        /// invoices.
        /// </summary>
        string Order => "RO" + key;
        // the page's POD folder, "c:\yamahapa\...\POD\", is a folder of that name in run/, the web host's folder
        string PodFile => Path.Combine(Repo.Run, @"c:\yamahapa\Bdp_Cydevex_Dalverex  Ver 2.2\POD\", "1001-" + Ped + ".pdf");

        /// <summary>A line in status 6 has been received: 3 of line A, all of line B, today.</summary>
        void Seed(int statusA, int statusB)
        {
            // Products key and key + 1 carry part numbers PA and PB plus key, which the grids and
            // the proof show.
            Db.Execute("HDPAM", "INSERT INTO Producto (Producto, ClaveProducto, Descripcion) VALUES (@p0, @p1, 'Brake pad'), (@p2, @p3, 'Mirror')", key, "PA" + key, key + 1, "PB" + key);
            // Customer number key sits in group 'other' and orders the second invoice, so the
            // dealer test can check it is hidden.
            Db.Execute("HDPAM", "INSERT INTO Cliente (Cliente, NumeroCliente, RazonSocial, GrupoUsuarios) VALUES (@p0, @p0, @p1, 'other')", key, "Other " + key);
            // Delay causes key and key + 1, which the delay test assigns to the two ASN rows.
            Db.Execute("HDPAM", "INSERT INTO CausaRetraso (CausaRetraso, Descripcion) VALUES (@p0, 'Customs hold'), (@p1, 'Missing papers')", key, key + 1);
            // Folio key is dealer 1001's invoice RI, received 15 days ago; folio key + 1 is the
            // other group's invoice RJ, received 12 days ago. Year 2094 is what Dispose filters
            // on.
            Db.Execute("HDPAM", "INSERT INTO ASN (AñoASN, FolioASN, NumeroDocumento, OrderingDealer, DateShipped, DateReceivedInWarehouse, ControlFH) " +
                "VALUES (2094, @p0, @p1, 1001, getdate() - 20, getdate() - 15, 'CF1'), (2094, @p2, @p3, @p0, getdate() - 20, getdate() - 12, 'CF2')", key, "RI" + key, key + 1, "RJ" + key);
            // Parameters are @p0 = key, @p1 = key + 1, @p2/@p3 = the two statuses, @p4 = the
            // order. Only the two lines of folio key take the test's statuses. The single RJ line
            // stays at status 3 with 1 piece.
            Db.Execute("HDPAM", "INSERT INTO ASNDetalle (AñoASN, FolioASN, Producto, PAMStatus, OrderNumber, CustomerPONumber, InvoiceLineNum, Cantidad, TotalValueOfLine) " +
                "VALUES (2094, @p0, @p0, @p2, @p4, 'PO1', 1, 4, 40), (2094, @p0, @p1, @p3, @p4, 'PO1', 2, 2, 20), (2094, @p1, @p0, 3, @p4, 'PO2', 1, 1, 10)",
                key, key + 1, statusA, statusB, Order);
            Db.Execute("HDPAM", "INSERT INTO EntradaScannerPAM (NoFactura, Producto, Partida, CantidadScanner, Ubicacion, FReciboFactura) " +
                "VALUES (@p2, @p0, 1, 4, 'PZ', getdate() - 14), (@p2, @p1, 2, 3, 'PZ', getdate() - 14), (@p3, @p0, 1, 1, 'PZ', getdate() - 11)", key, key + 1, "RI" + key, "RJ" + key);
            // Dealer shipment lines: 4 pieces of PA (Balata) and 2 of PB (Espejo), both still
            // without a receipt date.
            Db.Execute("HDPAM", "INSERT INTO ASPPAM (Pedimento, OrderingDealer, InvoiceNumber, PartNo, OrderNumber, LineItemNumber, DesEsp, CantRenglon) " +
                "VALUES (@p0, '1001', @p1, @p2, @p4, 1, 'Balata', 4), (@p0, '1001', @p1, @p3, @p4, 2, 'Espejo', 2)", Ped, "RI" + key, "PA" + key, "PB" + key, Order);
            // A line seeded with status 6 gets a receipt as of today: 3 of PA's 4 pieces (a
            // shortage of 1), or both pieces of PB. The proof file name is set as well.
            foreach (var (part, status, qty) in new[] { ("PA" + key, statusA, 3), ("PB" + key, statusB, 2) })
                if (status == 6)
                    Db.Execute("HDPAM", "UPDATE ASPPAM SET QuantityReceivedAtDealer = @p1, NameReceivedAtDealer = 'Dealer User', FReciboDealer = getdate(), POD = @p2 " +
                        "WHERE PartNo = @p0", part, qty, "1001-" + Ped + ".pdf");
        }

        public void Dispose()
        {
            foreach (var sql in new[] { "DELETE FROM BitacoraPOD WHERE Pedimento LIKE @p1", "DELETE FROM ASPPAM WHERE Pedimento LIKE @p1",
                "DELETE FROM EntradaScannerPAM WHERE NoFactura IN (@p2, @p3)", "DELETE FROM ASNDetalle WHERE AñoASN = 2094 AND FolioASN IN (@p0, @p0 + 1)",
                "DELETE FROM ASN WHERE AñoASN = 2094 AND FolioASN IN (@p0, @p0 + 1)", "DELETE FROM Cliente WHERE Cliente = @p0",
                "DELETE FROM CausaRetraso WHERE CausaRetraso IN (@p0, @p0 + 1)", "DELETE FROM Producto WHERE Producto IN (@p0, @p0 + 1)" })
                Db.Execute("HDPAM", sql, key, "R_" + key, "RI" + key, "RJ" + key);
            // File.Delete does not throw when no proof was written.
            File.Delete(PodFile);
        }

        /// <summary>The text of an element by id (up to the end of its table or span).</summary>
        static string Part(Browser b, string id) => Browser.Text(Regex.Match(b.Html, "id=\"" + id + "\"[^>]*>(.*?)(</table>|</span>|</textarea>)", RegexOptions.Singleline).Groups[1].Value);
        static object Value(string sql, params object[] values) => Db.Scalar("HDPAM", sql, values);

        /// <summary>
        /// Logs in with the password "pam" followed by the user name, then opens the PAM menu that
        /// the navigation tests start from.
        /// </summary>
        static Browser Menu(string user)
        {
            var b = new Browser();
            b.Login(user, "pam" + user);
            b.Get("WebForm1PAM.aspx");
            return b;
        }

        /// <summary>The dealer's receiving page with this test's pedimento chosen in the combo.</summary>
        Browser Receiving()
        {
            var b = Menu("dealer");
            b.PostBack(eventTarget: "lnDealers");
            Assert.Equal("ReceivePAMDealer.aspx", b.Page);
            // The combo lists the pedimento only while it is still pending receipt at the dealer.
            // The cancel test relies on this to show the pedimento is pending again.
            Assert.Contains("<option value=\"" + Ped + "\">1001 /" + Ped + "</option>", b.Html);
            // Choosing the pedimento posts back and loads its lines into the page.
            b.PostBack(new Dictionary<string, string> { ["cmbInvoice"] = Ped }, "cmbInvoice");
            Assert.Equal(Ped, Part(b, "lbPedimento").Trim());
            Assert.Equal("1001", Part(b, "lbDealer").Trim());
            return b;
        }

        /// <summary>
        /// Line A is received (3 of 4) and line B is still in transit, so all three difference
        /// grids have a row.
        /// </summary>
        [Fact]
        public void ShipmentStatusSearchShowsStatusAndDifferencesSortsAndOpensTheDetail()
        {
            Seed(6, 5);
            var b = Menu("hdm");
            b.PostBack(eventTarget: "ln_Consulta");
            b.PostBack(eventTarget: "ln_BikeStatus");
            Assert.Equal("ShipmentStatus.aspx", b.Page);
            b.Submit("Bt_Reporte", new Dictionary<string, string> { ["tbOrderNumber"] = Order });
            Assert.Equal("ShipmentStatusResultados.aspx", b.Page);
            Assert.Equal("SHIPMENT STATUS", Part(b, "Label11").Trim());
            string grid = Part(b, "DGShipmentStatus");
            // Line A of RI shows 3 as received at the dealer. The RJ row below shows only shipped
            // and scanned counts.
            Assert.Contains("Dealer 1001 " + Order + " PO1 RI" + key + " Brake pad 4 4 4.00 3", grid);
            Assert.Contains("Other " + key + " " + Order + " PO2 RJ" + key + " Brake pad 1 1", grid);
            // The received line links to its proof under the web path hd3/POD.
            Assert.Contains("<a href=/hd3/POD/1001-" + Ped + ".pdf>", b.Html);
            Assert.Contains("PB" + key + " 1 Overage", Part(b, "DGDiferencias1"));   // 2 on the ASN, 3 scanned
            Assert.Contains("PB" + key + " 1 Shortage", Part(b, "DGDiferencias2"));   // 3 scanned, 2 shipped to the dealer
            Assert.Contains("PA" + key + " 1 Shortage", Part(b, "DGDiferencias3"));   // 4 shipped, 3 received

            // Description: first ascending (the menu left " DESC"), then descending
            b.PostBack(eventTarget: "DGShipmentStatus$ctl00$ctl04");
            // The grid is read again after each sort postback, since Part reads only the current
            // page.
            grid = Part(b, "DGShipmentStatus");
            Assert.True(grid.IndexOf("Brake pad") < grid.IndexOf("Mirror"));
            b.PostBack(eventTarget: "DGShipmentStatus$ctl00$ctl04");
            grid = Part(b, "DGShipmentStatus");
            Assert.True(grid.IndexOf("Mirror") < grid.IndexOf("Brake pad"));

            // Takes the postback target from the first link after the Mirror row of invoice RI and
            // follows it to the detail page.
            string detail = Regex.Match(b.Html, "RI" + key + "</td><td>Mirror</td>.*?__doPostBack\\(&#39;([^&]+)&#39;", RegexOptions.Singleline).Groups[1].Value;
            b.PostBack(eventTarget: detail);
            Assert.Equal("DetallePAM.aspx", b.Page);
            Assert.Contains("RI" + key, b.Html);

            // A fresh browser repeats the search, so that btBack can be checked from the results
            // page.
            b = Menu("hdm");
            b.PostBack(eventTarget: "ln_Consulta");
            b.PostBack(eventTarget: "ln_BikeStatus");
            b.Submit("Bt_Reporte", new Dictionary<string, string> { ["tbOrderNumber"] = Order });
            b.Submit("btBack");
            Assert.Equal("ShipmentStatus.aspx", b.Page);
        }

        /// <summary>
        /// The dealer logs in on group 1001's side; the RJ invoice belongs to a customer in group
        /// 'other'.
        /// </summary>
        [Fact]
        public void DealersSeeTheirGroupsShipmentsInTheDealerGrid()
        {
            Seed(5, 5);
            var b = Menu("dealer");
            b.PostBack(eventTarget: "ln_Consulta");
            b.PostBack(eventTarget: "ln_BikeStatus");
            b.Submit("Bt_Reporte", new Dictionary<string, string> { ["tbOrderNumber"] = Order, ["tbCOStarts"] = "PO" });
            // A dealer gets a separate grid; the head-office grid is not rendered at all.
            Assert.DoesNotContain("id=\"DGShipmentStatus\"", b.Html);
            string grid = Part(b, "DGShipmentStatusDealer");
            Assert.Contains("Dealer 1001 " + Order + " PO1 RI" + key + " PA" + key + " Brake pad", grid);
            Assert.DoesNotContain("RJ" + key, grid);

            b.Submit("btBack");
            // All three filters are sent empty after going back.
            b.Submit("Bt_Reporte", new Dictionary<string, string> { ["tbOrderNumber"] = "", ["tbCOContains"] = "", ["tbCOStarts"] = "" });
            Assert.DoesNotContain("Dealer 1001", Part(b, "DGShipmentStatusDealer"));   // no field filled: no rows
        }

        [Fact]
        public void ReceivingWithDifferencesMarksTheShipmentMailsAndSavesTheProof()
        {
            // Both lines are pending, so the receiving page offers them for entry.
            Seed(5, 5);
            var b = Receiving();
            Assert.Contains(Order + " PA" + key + " Balata", Part(b, "DynGrid21"));
            // MailsSince(before) then picks only mails sent by this submit, with two seconds of
            // leeway.
            var before = DateTime.Now.AddSeconds(-2);
            // 3 of the 4 pieces of line A; 1 of the 2 pieces of line B (the last line) damaged
            b.Submit("Bt_Reporte", new Dictionary<string, string> { ["DynGrid21$0$3"] = "3", ["DynGrid21$1$7"] = "1" });
            // The submit answers with the proof PDF itself, and the same bytes are saved under the
            // POD folder.
            Assert.Equal("application/pdf", b.ContentType);
            Assert.Equal(File.ReadAllBytes(PodFile), b.Body);
            // A browser that is not logged in fetches the saved proof from its public path.
            var served = new Browser();
            served.Get("hd3/POD/1001-" + Ped + ".pdf");
            Assert.Equal(b.Body, served.Body);
            string proof = Repo.PdfText(PodFile);
            Assert.Contains("Dealer User 1001 /" + Ped + " ENTREGA CON DIFERENCIAS", proof);
            // Line A shows the entered 3 pieces. Line B shows 1 piece: the 2 received minus the 1
            // entered as damaged.
            Assert.Contains("Balata PA" + key + " 3 " + Order, proof);
            Assert.Contains("Espejo PB" + key + " 1 " + Order, proof);
            // Differences: PA shipped 4 and received 3, so 1.00 short (Faltante). PB has 1.00
            // damaged (Dañado).
            Assert.Contains(Order + " Balata PA" + key + " 1.00 Faltante", proof);
            Assert.Contains(Order + " Espejo PB" + key + " 1.00 Dañado", proof);

            var rows = Db.Query("HDPAM", "SELECT PartNo, QuantityReceivedAtDealer, CantidadDañada, POD FROM ASPPAM WHERE Pedimento = @p0 AND FReciboDealer IS NOT NULL ORDER BY PartNo", Ped);
            // Ordered by part number, PA comes first. PA: 3 received, damage NULL. PB: 2 received,
            // 1 damaged.
            Assert.Equal(new object[] { 3, DBNull.Value, 2, 1 }, new[] { rows.Rows[0][1], rows.Rows[0][2], rows.Rows[1][1], rows.Rows[1][2] });
            Assert.Equal("1001-" + Ped + ".pdf", rows.Rows[0]["POD"]);
            // Both lines of folio key move from status 5 to 6.
            Assert.Equal(2L, Convert.ToInt64(Value("SELECT count(*) FROM ASNDetalle WHERE AñoASN = 2094 AND FolioASN = @p0 AND PAMStatus = 6", key)));
            // The log gets a 'Creación' entry with the receiver's name.
            Assert.Equal("Dealer User", Value("SELECT Nombre FROM BitacoraPOD WHERE Pedimento = @p0 AND Evento = 'Creación'", Ped));
            // Single fails unless exactly one mail with this subject was sent.
            string mail = Repo.MailsSince(before).Single(m => m.Contains("Subject: Order " + Ped + " with diferences."));
            Assert.Contains("To: <dealer1001@pam.example>", mail);
            Assert.Matches("PA" + key + " +Balata +1.00 +Faltante +" + Order + " +RI" + key, mail);

            // the same page sent again: already received
            b.Submit("Bt_Reporte");
            // Sending the page again with its stale fields is refused with a notice, and the
            // receive button is hidden.
            Assert.Contains("The shipment number 1001/" + Ped + " has been already received at the dealer", Part(b, "lbAviso"));
            Assert.DoesNotContain("name=\"Bt_Reporte\"", b.Html);
            // Going back shows the combo again, now without the received pedimento.
            b.Submit("btBackEntregado");
            Assert.Contains("name=\"Bt_Reporte\"", b.Html);
            Assert.DoesNotContain("value=\"" + Ped + "\"", b.Html);
        }

        [Fact]
        public void MoreDamagedThanReceivedIsRefusedAndBackReceivesACompleteDelivery()
        {
            // Both lines are pending; line A ships 4 pieces.
            Seed(5, 5);
            var b = Receiving();
            // Column 7 of row 0 is line A's damaged count; 5 is more than the 4 received.
            b.Submit("Bt_Reporte", new Dictionary<string, string> { ["DynGrid21$0$7"] = "5" });
            Assert.Contains("The amount of damage can not exceed the total amount received.", Part(b, "tbAviso"));
            Assert.Contains("PA" + key, Part(b, "tbAviso"));
            Assert.DoesNotContain("name=\"Bt_Reporte\"", b.Html);
            // No line received a date, so the refusal wrote nothing.
            Assert.Equal(0L, Convert.ToInt64(Value("SELECT count(*) FROM ASPPAM WHERE Pedimento = @p0 AND FReciboDealer IS NOT NULL", Ped)));
            // once the session has expired, the button leads to the login and receives nothing
            var late = Receiving();
            // A second browser on the same page loses its session cookie before pressing the
            // button.
            late.ExpireSession();
            late.Submit("Bt_Reporte");
            // The press ends on the login page, and the count below shows nothing was received.
            Assert.Equal("WebForm1.aspx", late.Page);
            Assert.Equal(0L, Convert.ToInt64(Value("SELECT count(*) FROM ASPPAM WHERE Pedimento = @p0 AND FReciboDealer IS NOT NULL", Ped)));

            // Going back from the refusal resets the damaged field to 0.
            b.Submit("btBack");
            Assert.Equal("0", b.Fields["DynGrid21$0$7"]);
            var before = DateTime.Now.AddSeconds(-2);
            // Submitting with the page's defaults receives every piece, so the proof reads
            // complete and no difference mail is sent.
            b.Submit("Bt_Reporte");
            Assert.Equal("application/pdf", b.ContentType);
            string proof = Repo.PdfText(PodFile);
            Assert.Contains("ENTREGA COMPLETA", proof);
            Assert.Contains("Balata PA" + key + " 4 " + Order, proof);
            Assert.DoesNotContain("Faltante", proof);
            Assert.DoesNotContain(Repo.MailsSince(before), m => m.Contains(Ped));
        }

        [Fact]
        public void CancelOrderReturnsTodaysReceiptToTransit()
        {
            // Both lines were received today, so the pedimento can be cancelled.
            Seed(6, 6);
            // A second pedimento, received two days ago, must not be offered for cancelling.
            Db.Execute("HDPAM", "INSERT INTO ASPPAM (Pedimento, OrderingDealer, InvoiceNumber, PartNo, CantRenglon, FReciboDealer) VALUES (@p0, '1001', @p1, @p2, 1, getdate() - 2)",
                "RQ" + key, "RI" + key, "PA" + key);
            var b = Menu("operator");
            b.PostBack(eventTarget: "lnShipment");
            Assert.Equal("CancelaFolioPAM.aspx", b.Page);
            // Here the option value is "1001 /" followed by the pedimento, unlike the receiving
            // combo, whose value is the bare pedimento.
            Assert.Contains("<option value=\"1001 /" + Ped + "\">", b.Html);
            Assert.DoesNotContain("RQ" + key, b.Html);   // received two days ago
            b.PostBack(new Dictionary<string, string> { ["cmbInvoice"] = "1001 /" + Ped }, "cmbInvoice");
            Assert.Equal(Ped, Part(b, "lbPedimento").Trim());
            Assert.Equal("1001", Part(b, "lbDealer").Trim());
            // once the session has expired, the button leads to the login and cancels nothing
            var late = Menu("operator");
            late.PostBack(eventTarget: "lnShipment");
            late.PostBack(new Dictionary<string, string> { ["cmbInvoice"] = "1001 /" + Ped }, "cmbInvoice");
            // The session is dropped after choosing, so the button press below must reach the
            // login page instead of cancelling.
            late.ExpireSession();
            late.Submit("Bt_Reporte");
            Assert.Equal("WebForm1.aspx", late.Page);
            // No 'Borrado' log entry exists after the expired attempt.
            Assert.Null(Value("SELECT Nombre FROM BitacoraPOD WHERE Pedimento = @p0 AND Evento = 'Borrado'", Ped));
            b.Submit("Bt_Reporte");
            // The working browser cancels and gets the confirmation text.
            Assert.Equal("Order number 1001 /" + Ped + " has been returned to the 'PAM in Transit to Dealer ' status.", Part(b, "lbAviso").Trim());
            // Both ASN lines return from 6 to 5.
            Assert.Equal(2L, Convert.ToInt64(Value("SELECT count(*) FROM ASNDetalle WHERE AñoASN = 2094 AND FolioASN = @p0 AND PAMStatus = 5", key)));
            // Every ASPPAM row of the pedimento loses its receipt date and its proof name.
            Assert.Equal(0L, Convert.ToInt64(Value("SELECT count(*) FROM ASPPAM WHERE Pedimento = @p0 AND (FReciboDealer IS NOT NULL OR POD IS NOT NULL)", Ped)));
            // The log gets a 'Borrado' entry with the operator's name for dealer 1001.
            Assert.Equal("Laura Ortiz", Value("SELECT Nombre FROM BitacoraPOD WHERE Pedimento = @p0 AND Dealer = '1001' AND Evento = 'Borrado'", Ped));
            // Receiving asserts that the pedimento is listed in the dealer's combo again.
            Receiving();   // pending at the dealer again
        }

        [Fact]
        public void DelayCausesAreSavedForEveryRowAndShownAgain()
        {
            // Both lines at status 3; the RJ line is seeded at status 3 as well.
            Seed(3, 3);
            var b = new Browser();
            // The user name is spelled as the application has it.
            b.Login("acounting", "pamacounting");
            b.Get("WebForm1Motos.aspx");
            b.PostBack(eventTarget: "LinkButton1");
            Assert.Equal("WebForm10PAM.aspx", b.Page);
            b.PostBack(eventTarget: "lnSwap");
            Assert.Equal("CausasRetraso.aspx", b.Page);
            // Finds the row index n of the grid row whose invoice cell shows this invoice, by the
            // name DynGrid21$n$0 of the field just before it. It returns "" when there is no such
            // row.
            string Row(string invoice) => Regex.Match(b.Html, "name=\"DynGrid21\\$(\\d+)\\$0\"[^>]*></td><td>[^<]*</td><td>" + invoice + "<").Groups[1].Value;
            Assert.NotEqual("", Row("RI" + key));
            Assert.NotEqual("", Row("RJ" + key));
            // The image button saves cause key for RI and cause key + 1 for RJ in one press.
            b.Click("ImageButton1", new Dictionary<string, string> {
                ["DynGrid21$" + Row("RI" + key) + "$0"] = key.ToString(), ["DynGrid21$" + Row("RJ" + key) + "$0"] = (key + 1).ToString() });
            // Ordered by folio, so RI (folio key) comes before RJ (folio key + 1).
            Assert.Equal(new object[] { key, key + 1 },
                Db.Query("HDPAM", "SELECT CausaDeRetraso FROM ASN WHERE AñoASN = 2094 AND FolioASN IN (@p0, @p0 + 1) ORDER BY FolioASN", key).Rows.Cast<System.Data.DataRow>().Select(r => r[0]).ToArray());
            // After saving, each row shows its cause's description again.
            Assert.Matches("RI" + key + "<.*?Customs hold<", Regex.Match(b.Html, "RI" + key + "<.*?</tr>", RegexOptions.Singleline).Value);
            Assert.Matches("RJ" + key + "<.*?Missing papers<", Regex.Match(b.Html, "RJ" + key + "<.*?</tr>", RegexOptions.Singleline).Value);
            // once the session has expired, the button leads to the login and saves nothing
            b.ExpireSession();
            // After the session expires, the press tries to change RI's cause to key + 1.
            b.Click("ImageButton1", new Dictionary<string, string> { ["DynGrid21$" + Row("RI" + key) + "$0"] = (key + 1).ToString() });
            // The press ends on the login page, and RI keeps cause key.
            Assert.Equal("Inicio4.aspx", b.Page);
            Assert.Equal(key, Value("SELECT CausaDeRetraso FROM ASN WHERE AñoASN = 2094 AND FolioASN = @p0", key));
        }
    }
}
