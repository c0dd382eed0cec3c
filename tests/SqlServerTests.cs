// Tests of the stand-in SQL Server (stubs/SqlServer): TDS through System.Data.SqlClient and the T-SQL forms the pages send.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace Tests
{
    public class SqlServerTests
    {
        /// <summary>
        /// The connection string comes from Db.Connection for the given catalog, and the caller
        /// disposes the open connection.
        /// </summary>
        static SqlConnection Open(string catalog = "HDPAM")
        {
            var c = new SqlConnection(Db.Connection(catalog));
            c.Open();
            return c;
        }

        static int Run(SqlConnection c, string sql, params object[] values)
        {
            var cmd = new SqlCommand(sql, c);
            for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the first row of the first result set, so the query must return at least one
        /// row.
        /// </summary>
        static DataRow Row(SqlConnection c, string sql)
        {
            var t = new DataTable();
            new SqlDataAdapter(sql, c).Fill(t);
            return t.Rows[0];
        }

        [Fact]
        public void ParametersResultSetsCountsCancelAndErrorsTravelOverTds()
        {
            using (var c = Open())
            {
                Assert.Equal("HDPAM", c.Database);
                // Each column takes one of the parameter types below. The table is temporary, and
                // the pooled check at the end relies on that.
                Run(c, "CREATE TEMP TABLE tds_t (id int, big bigint, small smallint, tiny smallint, amount numeric(9,2), price numeric(19,4), " +
                       "ratio float8, half real, stamp timestamp, day date, flag boolean, name varchar(40), code varchar(10))");
                var ins = new SqlCommand("INSERT INTO tds_t VALUES (@id, @big, @small, @tiny, @amount, @price, @ratio, @half, @stamp, @day, @flag, @name, @code)", c);
                ins.Parameters.AddWithValue("@id", 1);
                ins.Parameters.AddWithValue("@big", 5000000000L);
                ins.Parameters.AddWithValue("@small", (short)-7);
                // A byte goes over TDS as tinyint, is stored in a smallint column, and is read
                // back with GetInt16 as 200.
                ins.Parameters.AddWithValue("@tiny", (byte)200);
                ins.Parameters.AddWithValue("@amount", -1234.5m);
                // Money and Date are set explicitly because AddWithValue would infer decimal and
                // datetime from the CLR values.
                ins.Parameters.Add("@price", SqlDbType.Money).Value = 19.99m;
                ins.Parameters.AddWithValue("@ratio", 0.125);
                ins.Parameters.AddWithValue("@half", 2.5f);
                ins.Parameters.AddWithValue("@stamp", new DateTime(2011, 8, 16, 13, 45, 30, 500));
                ins.Parameters.Add("@day", SqlDbType.Date).Value = new DateTime(2011, 8, 17);
                ins.Parameters.AddWithValue("@flag", true);
                ins.Parameters.AddWithValue("@name", "Añoasn ünicode");
                ins.Parameters.Add("@code", SqlDbType.VarChar, 10).Value = "AB12";
                Assert.Equal(1, ins.ExecuteNonQuery());
                // Setting every parameter to DBNull and then restoring only @id inserts a second
                // row that is null in every other column, which the IsDBNull loop checks.
                foreach (SqlParameter p in ins.Parameters) p.Value = DBNull.Value;
                ins.Parameters["@id"].Value = 2;
                Assert.Equal(1, ins.ExecuteNonQuery());

                using (var r = new SqlCommand("SELECT * FROM tds_t ORDER BY id", c).ExecuteReader())
                {
                    Assert.True(r.Read());
                    Assert.Equal(1, r.GetInt32(0));
                    Assert.Equal(5000000000L, r.GetInt64(1));
                    Assert.Equal((short)-7, r.GetInt16(2));
                    Assert.Equal((short)200, r.GetInt16(3));
                    Assert.Equal(-1234.5m, r.GetDecimal(4));
                    Assert.Equal(19.99m, r.GetDecimal(5));
                    Assert.Equal(0.125, r.GetDouble(6));
                    Assert.Equal(2.5f, r.GetFloat(7));
                    Assert.Equal(new DateTime(2011, 8, 16, 13, 45, 30, 500), r.GetDateTime(8));
                    Assert.Equal(new DateTime(2011, 8, 17), r.GetDateTime(9));
                    Assert.True(r.GetBoolean(10));
                    Assert.Equal("Añoasn ünicode", r.GetString(11));
                    Assert.Equal("AB12", r.GetString(12));
                    Assert.True(r.Read());
                    // The loop starts at column 1 because column 0 holds id 2.
                    for (int i = 1; i < r.FieldCount; i++) Assert.True(r.IsDBNull(i));
                    Assert.False(r.Read());
                }

                // The counts come back through TDS: 2 for both rows updated, and 0 for a delete
                // that matches nothing.
                Assert.Equal(2, Run(c, "UPDATE tds_t SET name = @p0 WHERE id IN (1, 2)", "x"));
                Assert.Equal(0, Run(c, "DELETE FROM tds_t WHERE id = 3"));
                // With id compared to 0, no row matches, so the result is a count of 0 rather than
                // a conversion error.
                Assert.Equal(0, Run(c, "UPDATE tds_t SET name = @p0 WHERE id = @p1", "y", ""));   // a blank string is 0 where a number is wanted

                // Two statements in one batch arrive as two result sets. The second one shows the
                // "x" written by the earlier update.
                using (var r = new SqlCommand("SELECT id FROM tds_t WHERE id = 1; SELECT name, id FROM tds_t WHERE id = 2", c).ExecuteReader())
                {
                    Assert.True(r.Read()); Assert.Equal(1, r.GetInt32(0));
                    Assert.True(r.NextResult());
                    Assert.True(r.Read()); Assert.Equal("x", r.GetString(0)); Assert.Equal(2, r.GetInt32(1));
                    Assert.False(r.NextResult());
                }

                // A second connection is used so that cancelling cannot disturb c.
                using (var other = Open())
                {
                    // SqlClient sends the ATTENTION once the answer is in; the connection goes on only if the server acknowledges it
                    var slow = new SqlCommand("SELECT pg_sleep(1)", other);
                    // The timer calls Cancel after 300 ms while the one-second sleep runs. If the
                    // sleep finishes first, nothing is thrown, so the message is checked only when
                    // an exception arrives.
                    using (new System.Threading.Timer(_ => slow.Cancel(), null, 300, System.Threading.Timeout.Infinite))
                        try { slow.ExecuteNonQuery(); } catch (SqlException e) { Assert.Contains("cancelled", e.Message); }
                    // A follow-up query with a 5-second timeout shows the connection is still
                    // usable after the cancel.
                    Assert.Equal(3, new SqlCommand("SELECT 3", other) { CommandTimeout = 5 }.ExecuteScalar());
                }

                var ex = Assert.Throws<SqlException>(() => Run(c, "SELECT * FROM tds_no_such_table"));
                // The error number and the table name must both reach the SqlException.
                Assert.Equal(208, ex.Number);
                Assert.Contains("tds_no_such_table", ex.Message);
                ex = Assert.Throws<SqlException>(() => Run(c, "SELECT @missing"));
                Assert.Contains("@missing", ex.Message);
                // The same connection still runs queries after both errors.
                Assert.Equal(1, new SqlCommand("SELECT 1", c).ExecuteScalar());
            }
            using (var pooled = Open())   // a connection from the pool starts clean again, like sp_reset_connection
                Assert.Equal(0L, new SqlCommand("SELECT count(*) FROM pg_tables WHERE tablename = 'tds_t'", pooled).ExecuteScalar());
        }

        [Fact]
        public void DateFunctionsFollowSqlServerRules()
        {
            using (var c = Open())
            {
                // DATEDIFF counts boundaries crossed, not time elapsed. 23:00 to 01:00 the next
                // day is two hours but crosses one midnight, giving 1. Swapping the arguments
                // gives -1. 10:59 to 11:00 crosses one hour boundary, and the last day of a year
                // to the next day crosses one month and one year boundary.
                var r = Row(c, "SELECT DATEDIFF(day, '2011-08-16 23:00', '2011-08-17 01:00') d, DATEDIFF(dd, '2011-08-17', '2011-08-16') back, " +
                               "datediff(wk, '2024-01-06', '2024-01-07') wk1, datediff(wk, '2024-01-07', '2024-01-13') wk0, " +
                               "DATEDIFF(mm, '2011-12-31', '2012-01-01') m, DATEDIFF(yy, '2011-12-31', '2012-01-01') y, DATEDIFF(hh, '2011-08-16 10:59', '2011-08-16 11:00') h, " +
                               "datepart(week, '2011-01-01') w1, datepart(week, '2011-01-02') w2, datepart(day, CAST('Aug 16 2011' AS datetime)) dd, " +
                               "datepart(year, '2011-08-16') yy, DATEPART(dw, '2011-08-16') dw, " +
                               "CONVERT(char(12), CAST('08/06/2011' AS datetime), 7) s7, CONVERT(varchar(10), CAST('Aug 16 2011' AS datetime), 101) s101, " +
                               "CONVERT(varchar(10), CAST('Aug 16 2011' AS datetime), 103) s103, CONVERT(datetime, '16/08/2011', 103) fromdmy, CONVERT(int, '42') i, " +
                               "CAST(CONVERT(char(12), CAST('2011-08-16' AS datetime), 7) AS datetime) roundtrip, " +
                               "CASE WHEN getdate()-1 < getdate() AND CAST('2011-08-16' AS datetime) + 2 = '08/18/2011' THEN 'yes' ELSE 'no' END arithmetic");
                Assert.Equal(1, r["d"]);
                Assert.Equal(-1, r["back"]);
                // Weeks start on Sunday: Saturday to the next day, Sunday, crosses one boundary
                // and gives 1. Sunday to the following Saturday stays in one week and gives 0.
                Assert.Equal(1, r["wk1"]);
                Assert.Equal(0, r["wk0"]);
                Assert.Equal(1, r["m"]);
                Assert.Equal(1, r["y"]);
                Assert.Equal(1, r["h"]);
                // The year's first day falls on a Saturday and is in week 1. The Sunday after it
                // opens week 2.
                Assert.Equal(1, r["w1"]);
                Assert.Equal(2, r["w2"]);
                Assert.Equal(16, r["dd"]);
                Assert.Equal(2011, r["yy"]);
                // With Sunday as day 1, the Tuesday tested gives 3.
                Assert.Equal(3, r["dw"]);
                // Style 7 writes "Mon dd, yy", and char(12) pads it with spaces, hence the
                // TrimEnd.
                Assert.Equal("Aug 06, 11", ((string)r["s7"]).TrimEnd());
                // Style 101 is month/day/year and style 103 is day/month/year. Style 103 also
                // makes CONVERT read the day-first input string.
                Assert.Equal("08/16/2011", r["s101"]);
                Assert.Equal("16/08/2011", r["s103"]);
                Assert.Equal(new DateTime(2011, 8, 16), r["fromdmy"]);
                Assert.Equal(42, r["i"]);
                // The style 7 text cast back to datetime yields the same day at midnight.
                Assert.Equal(new DateTime(2011, 8, 16), r["roundtrip"]);
                // Adding or subtracting a number on a datetime shifts it by that many days, and
                // the result must compare equal to a date string.
                Assert.Equal("yes", r["arithmetic"]);
                Assert.IsType<DateTime>(new SqlCommand("SELECT getdate()", c).ExecuteScalar());
            }
        }

        [Fact]
        public void StringAndIdentifierFormsAreTranslated()
        {
            using (var c = Open())
            {
                // Dropping first stops a table left over from an earlier failed run from breaking
                // the CREATE.
                Run(c, "DROP TABLE IF EXISTS sqltest_parts");
                // This is a permanent table rather than a temporary one because a second
                // connection in another catalog reads it through HDPAM.. and HDPAM.dbo. names.
                Run(c, "CREATE TABLE sqltest_parts (añoasn int, \"fo#\" varchar(10), partno varchar(10), cantrenglon varchar(10), qty numeric(9,2), received timestamp)");
                try
                {
                    // CantRenglon is text, and it is NULL for F2.
                    Run(c, "INSERT INTO sqltest_parts VALUES (2011, 'F1', 'abc', '5.00', 3, 'Aug 16 2011'), (2011, 'F2', 'ABD', NULL, 5, '08/20/2011'), (2012, 'F3', 'xyz', '2.00', 2, NULL)");
                    using (var cx = Open("Cydevex"))
                    {
                        var t = new DataTable();
                        // This query exercises several forms: identifiers matched without regard
                        // to case (including Ñ against ñ), bracketed names, a quoted string as an
                        // alias, alias = expression, an N'' literal joined with +, ISNULL and TOP.
                        // Result columns keep the spelling used in the select list.
                        new SqlDataAdapter("SELECT TOP 2 AÑOasn, [FO#], PartNo 'Part Number', Total = qty * 2, N'n' + partno + '/' + [fo#] folio, " +
                                           "ISNULL(CantRenglon, 0) cant, rtrim(isnull(CantRenglon, 0)) - qty diff FROM HDPAM..sqltest_parts ORDER BY [fo#]", cx).Fill(t);
                        Assert.Equal(2, t.Rows.Count);
                        Assert.Equal(new[] { "AÑOasn", "FO#", "Part Number", "Total", "folio", "cant", "diff" }, t.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray());
                        Assert.Equal("nabc/F1", t.Rows[0]["folio"]);
                        // The F1 quantity of 3 times 2 gives 6.
                        Assert.Equal(6m, t.Rows[0]["Total"]);
                        // F2's NULL CantRenglon becomes "0", returned as a string.
                        Assert.Equal("0", t.Rows[1]["cant"]);
                        // For F1, the text '5.00' minus a qty of 3 gives 2.
                        Assert.Equal(2m, t.Rows[0]["diff"]);
                        // LIKE 'AB%' matches both 'abc' and 'ABD', so the comparison ignores case.
                        // Convert.ToInt32 accepts whatever integer type count(*) returns.
                        Assert.Equal(2, Convert.ToInt32(new SqlCommand("SELECT count(*) FROM HDPAM.dbo.sqltest_parts WHERE partno LIKE 'AB%'", cx).ExecuteScalar()));
                    }
                    var u = new DataTable();
                    // Only F1's received value is before the cutoff. F3's NULL never compares
                    // true. The UNION adds the '/' row, and because '' sorts before 'abc', that
                    // row comes first when ordering by the alias-qualified column.
                    new SqlDataAdapter("SELECT DISTINCT TOP 5 p.partno + '/' + p.[fo#] folio, p.partno FROM dbo.sqltest_parts p WHERE p.received < 'Aug 17 2011' " +
                                       "UNION SELECT '/' folio, '' partno ORDER BY p.partno", c).Fill(u);
                    Assert.Equal(new[] { "/", "abc/F1" }, new[] { (string)u.Rows[0]["folio"], (string)u.Rows[1]["folio"] });
                    // The smallest quantity, 2, belongs to F3, so the query returns "xyz".
                    Assert.Equal("xyz", new SqlCommand("SELECT TOP 1 partno FROM sqltest_parts WHERE qty IN (SELECT TOP 1 qty FROM sqltest_parts ORDER BY qty) ", c).ExecuteScalar());
                    // qty 3.00 as text has length 4, so substring keeps 4 - 3 = 1 character, "3",
                    // which gives "3/3.00".
                    Assert.Equal("3/3.00", new SqlCommand("SELECT substring(qty, 1, len(qty) - 3) + '/' + rtrim(qty) FROM sqltest_parts WHERE [fo#] = 'F1'", c).ExecuteScalar());
                    // F3's CantRenglon of '2.00' becomes the decimal 2, and exactly one row is
                    // updated.
                    Assert.Equal(1, Run(c, "UPDATE HDPAM..sqltest_parts SET qty = CAST(CantRenglon as decimal) WHERE [FO#] = @p0", "F3"));
                    Assert.Equal(2m, new SqlCommand("SELECT qty FROM sqltest_parts WHERE \"fo#\" = 'F3'", c).ExecuteScalar());
                }
                finally { Run(c, "DROP TABLE sqltest_parts"); }
            }
        }

        [Fact]
        public void ProceduresRunFromExecBatchesAndRpc()
        {
            using (var c = Open())
            {
                // The log table and both functions are temporary and belong to this session.
                Run(c, "CREATE TEMP TABLE sqltest_log (dealer text, n int)");
                Run(c, "CREATE OR REPLACE FUNCTION pg_temp.sqltest_proc(dealer text, n int) RETURNS TABLE(\"Dealer Name\" text, total int) " +
                       "LANGUAGE sql AS 'SELECT upper(dealer), n * 2'");
                Run(c, "CREATE OR REPLACE FUNCTION pg_temp.sqltest_mark(dealer text, n int) RETURNS void LANGUAGE sql AS 'INSERT INTO sqltest_log VALUES (dealer, n)'");

                // EXEC passes the parameters by position into the function's arguments.
                var exec = new SqlCommand("EXEC pg_temp.sqltest_proc @Dealer, @N", c);
                exec.Parameters.AddWithValue("@Dealer", "abc");
                exec.Parameters.AddWithValue("@N", 21);
                var t = new DataTable();
                new SqlDataAdapter(exec).Fill(t);
                // The spaced column name declared in RETURNS TABLE survives into the result set.
                Assert.Equal("Dealer Name", t.Columns[0].ColumnName);
                Assert.Equal("ABC", t.Rows[0][0]);
                Assert.Equal(42, t.Rows[0]["total"]);

                // A bare procedure name followed by literal arguments runs without EXEC.
                Assert.Equal("X", new SqlCommand("pg_temp.sqltest_proc 'x', 1", c).ExecuteScalar());

                // In an RPC call the parameters are added out of declared order, so they must be
                // matched by name: n = 5 and dealer = "d" give "D" and 10.
                var rpc = new SqlCommand("pg_temp.sqltest_proc", c) { CommandType = CommandType.StoredProcedure };
                rpc.Parameters.AddWithValue("@n", 5);
                rpc.Parameters.AddWithValue("@dealer", "d");
                using (var r = rpc.ExecuteReader())
                {
                    Assert.True(r.Read());
                    Assert.Equal("D", r.GetString(0));
                    Assert.Equal(10, r.GetInt32(1));
                }

                // Named arguments map each declared argument to a command parameter. A void
                // function yields a reader with no columns.
                var mark = new SqlCommand("EXECUTE pg_temp.sqltest_mark @dealer = @d, @n = @k", c);
                mark.Parameters.AddWithValue("@d", "m");
                mark.Parameters.AddWithValue("@k", 7);
                using (var r = mark.ExecuteReader()) Assert.Equal(0, r.FieldCount);
                // The logged row shows the insert inside the function actually ran.
                Assert.Equal(7, new SqlCommand("SELECT n FROM sqltest_log WHERE dealer = 'm'", c).ExecuteScalar());
            }
        }
    }
}
