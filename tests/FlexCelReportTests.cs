/*
 * Checks how FlexCelReport fills an xls template from DataSets, the way the pages build their
 * Excel files. Template builds an NPOI workbook in memory and Data builds a one-table DataSet. Run
 * feeds both to the report and reopens the output with XlsFile, whose GetCellValue takes 1-based
 * row and column numbers. The tests show that a row of <#Table.Field> tags is repeated once per
 * data row and pushes later rows down, that an empty or unadded table drops its row, and that
 * formulas shift and widen with the inserted rows.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using FlexCel.Core;
using FlexCel.Report;
using FlexCel.XlsAdapter;
using Xunit;

namespace Tests
{
    public class FlexCelReportTests
    {
        // A template whose rows hold the given cells: a string starting with '=' is a formula, null leaves the cell out.
        static MemoryStream Template(params object[][] rows)
        {
            var wb = new NPOI.HSSF.UserModel.HSSFWorkbook();
            var sheet = wb.CreateSheet("Hoja1");
            for (int r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    if (rows[r][c] == null) continue;
                    var cell = row.CreateCell(c);
                    var s = rows[r][c] as string;
                    // NPOI takes the formula without its leading '=', so it is cut off; any other
                    // value becomes a number, so ints and decimals both reach the template as
                    // doubles.
                    if (s != null && s.StartsWith("=")) cell.SetCellFormula(s.Substring(1));
                    else if (s != null) cell.SetCellValue(s);
                    else cell.SetCellValue(Convert.ToDouble(rows[r][c]));
                }
            }
            var ms = new MemoryStream();
            // The true argument leaves the stream open after writing, and the rewind lets the
            // report read the template from its first byte.
            wb.Write(ms, true);
            ms.Position = 0;
            return ms;
        }

        static DataSet Data(string table, string[] columns, params object[][] rows)
        {
            var ds = new DataSet();
            var t = ds.Tables.Add(table);
            // Columns are typed object, so one table can hold an int in one row, a decimal or
            // DBNull in the next.
            foreach (var c in columns) t.Columns.Add(c, typeof(object));
            foreach (var r in rows) t.Rows.Add(r);
            return ds;
        }

        // Runs the report the way the pages do (template stream in, xls bytes out) and opens the result.
        static ExcelFile Run(MemoryStream template, params DataSet[] data)
        {
            var report = new FlexCelReport();
            foreach (var ds in data) report.AddTable(ds);
            var output = new MemoryStream();
            report.Run(template, output);
            output.Position = 0;
            ExcelFile xls = new XlsFile();
            xls.Open(output);
            return xls;
        }

        [Fact]
        public void BandIsRepeatedPerRowWithTypedValues()
        {
            var date = new DateTime(2024, 3, 15);
            var xls = Run(
                Template(new object[] { "Parte", "Cantidad", "Fecha", "Ok" },
                         new object[] { "<#Entrega.PartNumber>", "<#ENTREGA.quantity>", "<#Entrega.Fecha>", "<#Entrega.Ok>" },
                         new object[] { "Fin" }),
                Data("Entrega", new[] { "PartNumber", "Quantity", "Fecha", "Ok" },
                     new object[] { "A-1", 3, date, true },
                     new object[] { "B-2", 4.5m, DBNull.Value, false }));

            Assert.Equal("Parte", xls.GetCellValue(1, 1));
            Assert.Equal("A-1", xls.GetCellValue(2, 1));
            // Field names match without regard to case (ENTREGA.quantity finds Quantity), and the
            // int 3 reads back as the double 3.0.
            Assert.Equal(3.0, xls.GetCellValue(2, 2));
            Assert.Equal(date, xls.GetCellValue(2, 3));
            Assert.Equal(true, xls.GetCellValue(2, 4));
            Assert.Equal("B-2", xls.GetCellValue(3, 1));
            Assert.Equal(4.5, xls.GetCellValue(3, 2));
            // A DBNull value leaves the cell empty, so it reads back as null rather than as a
            // date.
            Assert.Null(xls.GetCellValue(3, 3));
            Assert.Equal(false, xls.GetCellValue(3, 4));
            Assert.Equal("Fin", xls.GetCellValue(4, 1));
            // Three template rows become four: the header, one band row for each of the two data
            // rows, then "Fin" moved down by one.
            Assert.Equal(4, xls.RowCount);
        }

        [Fact]
        public void EmptyOrMissingTableRemovesItsBand()
        {
            // Diferencia has columns but no rows and NoAgregada is never added; either way its
            // band row disappears, leaving only the two plain rows.
            var xls = Run(
                Template(new object[] { "Diferencias" },
                         new object[] { "<#Diferencia.PartNumber>" },
                         new object[] { "<#NoAgregada.Campo>" },
                         new object[] { "Fin" }),
                Data("Diferencia", new[] { "PartNumber" }));

            Assert.Equal("Diferencias", xls.GetCellValue(1, 1));
            Assert.Equal("Fin", xls.GetCellValue(2, 1));
            Assert.Equal(2, xls.RowCount);
        }

        [Fact]
        public void TwoTablesAndTextWithTagsFillOneTemplate()
        {
            var xls = Run(
                Template(new object[] { "Folio: <#EncabezadoEntrega.folio> de <#EncabezadoEntrega.Nombre>" },
                         new object[] { "<#Entrega.PartNumber>" },
                         new object[] { "Diferencias" },
                         new object[] { "<#Diferencia.PartNumber>", "<#Diferencia.Quantity>" }),
                Data("EncabezadoEntrega", new[] { "Nombre", "folio" }, new object[] { "Dealer 1", 77 }),
                Data("Entrega", new[] { "PartNumber" }, new object[] { "P1" }, new object[] { "P2" }, new object[] { "P3" }),
                Data("Diferencia", new[] { "PartNumber", "Quantity" }, new object[] { "D1", 1 }, new object[] { "D2", 2 }));

            // Tags inside longer text are replaced in place, and the number 77 is written as part
            // of the string.
            Assert.Equal("Folio: 77 de Dealer 1", xls.GetCellValue(1, 1));
            // The three Entrega rows push "Diferencias" from row 3 to row 5, and the two
            // Diferencia rows then fill rows 6 and 7.
            Assert.Equal(new object[] { "P1", "P2", "P3", "Diferencias", "D1", "D2" },
                         new[] { 2, 3, 4, 5, 6, 7 }.Select(r => xls.GetCellValue(r, 1)));
            Assert.Equal(2.0, xls.GetCellValue(7, 2));
        }

        [Fact]
        public void FormulasFollowTheBandAndAreRecalculated()
        {
            var xls = Run(
                Template(new object[] { "Precio", "Doble" },
                         new object[] { "<#Entrega.Price>", "=A2*2" },
                         new object[] { null },
                         new object[] { "=SUM(A2:A3)", "=SUM(B2:B3)" }),
                Data("Entrega", new[] { "Price" }, new object[] { 10 }, new object[] { 20 }, new object[] { 30 }));

            // The relative formula A2*2 is copied into each band row, so row 3 doubles A3 (20 to
            // 40) and row 4 doubles A4 (30 to 60).
            Assert.Equal(new object[] { 20.0, 40.0, 60.0 }, new[] { 2, 3, 4 }.Select(r => xls.GetCellValue(r, 2)));
            // The template's totals row 4 ends up at row 6 after two inserted rows, and SUM(A2:A3)
            // widens to cover all three prices plus the blank row: 10+20+30 = 60.
            Assert.Equal(60.0, xls.GetCellValue(6, 1));
            // Column B sums the recalculated doubles, 20+40+60 = 120, so the formulas are
            // evaluated and not left at a cached value.
            Assert.Equal(120.0, xls.GetCellValue(6, 2));
        }
    }
}
