/*
 * Checks PDF export of FlexCel workbooks by writing a sheet to a temporary PDF and reading it back
 * as text with the pdftotext tool. ExportText does that round trip. Each test builds an in-memory
 * workbook, fills some cells, exports it, and then asserts either on the laid-out text lines or on
 * the page where a row ends up.
 */
using System.Diagnostics;
using System.IO;
using FlexCel.Core;
using FlexCel.Render;
using FlexCel.XlsAdapter;
using Xunit;

namespace Tests
{
    public class PdfExportTests
    {
        // Exports the workbook the way the delivery-proof pages do and returns pdftotext's text of the given pages (0 = all).
        static string ExportText(ExcelFile xls, int page = 0)
        {
            // The temporary file is deleted in the finally block, even when pdftotext fails or the
            // exit-code assertion throws.
            string file = Path.GetTempFileName();
            try
            {
                // The using closes the stream before pdftotext opens the file, so the whole PDF
                // has been written by then.
                using (var fs = File.Create(file)) new FlexCelPdfExport(xls).Export(fs);
                // -f and -l set the first and last page to extract, so page 2 becomes "-f 2 -l 2
                // ". Page 0 adds nothing, so every page is extracted.
                string pages = page == 0 ? "" : "-f " + page + " -l " + page + " ";
                // -layout keeps the cells of one row on one text line, and "-" sends the text to
                // standard output, which is redirected here.
                var psi = new ProcessStartInfo("pdftotext", "-layout " + pages + "\"" + file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true };
                using (var p = Process.Start(psi))
                {
                    // Output is read to the end before WaitForExit, so a full pipe cannot leave
                    // the process blocked while it waits for a reader.
                    string text = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    Assert.Equal(0, p.ExitCode);
                    // Carriage returns are stripped so callers can split on '\n' on any platform.
                    return text.Replace("\r", "");
                }
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void ExportWritesTheRowsOfTheSheetAsText()
        {
            ExcelFile xls = new XlsFile();
            xls.SetCellValue(1, 1, "Comprobante de entrega (POD) \\ Año");
            xls.SetCellValue(3, 1, "Description"); xls.SetCellValue(3, 2, "PartNumber"); xls.SetCellValue(3, 3, "QuantityReceived");
            xls.SetCellValue(4, 1, "Filtro de aceite"); xls.SetCellValue(4, 2, "6GH-13440"); xls.SetCellValue(4, 3, 12);
            xls.SetCellValue(5, 1, "Bujía"); xls.SetCellValue(5, 2, "NGK-BR8"); xls.SetCellValue(5, 3, 3);

            // Row 2 is empty and gives a blank line, so the header row is expected on the third
            // line. Rows are compared word by word after splitting on runs of spaces, because
            // column spacing depends on the layout.
            string[] lines = ExportText(xls).Split('\n');

            Assert.Equal("Comprobante de entrega (POD) \\ Año", lines[0].Trim());
            Assert.Equal(new[] { "Description", "PartNumber", "QuantityReceived" }, lines[2].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries));
            Assert.Equal(new[] { "Filtro", "de", "aceite", "6GH-13440", "12" }, lines[3].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries));
            Assert.Equal(new[] { "Bujía", "NGK-BR8", "3" }, lines[4].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void RowsThatDoNotFitGoOnTheNextPage()
        {
            ExcelFile xls = new XlsFile();
            // Eighty one-line rows are more than one page holds, so the run must continue onto a
            // second page.
            for (int r = 1; r <= 80; r++) xls.SetCellValue(r, 1, "Renglon " + r);

            string first = ExportText(xls, 1), second = ExportText(xls, 2);

            // The trailing newline keeps "Renglon 1" from also matching "Renglon 10" through
            // "Renglon 19" and "Renglon 80".
            Assert.Contains("Renglon 1\n", first);
            Assert.DoesNotContain("Renglon 80", first);
            Assert.Contains("Renglon 80", second);
            Assert.DoesNotContain("Renglon 1\n", second);
        }
    }
}
