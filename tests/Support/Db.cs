// Test helper: runs SQL on the stand-in SQL Server (catalogs HDPAM, Cydevex) so tests fill their own rows; values go in as @p0, @p1, ...
using System.Data;
using System.Data.SqlClient;

namespace Tests
{
    public static class Db
    {
        /// <summary>
        /// Builds the connection string for the named catalog on the local server; each helper
        /// below opens a fresh connection with it and disposes of it when done.
        /// </summary>
        public static string Connection(string catalog) => "data source=127.0.0.1;initial catalog=" + catalog + ";user id=sa;password=";

        static SqlCommand Command(SqlConnection connection, string sql, object[] values)
        {
            var command = new SqlCommand(sql, connection);
            // Binds values by position, so values[0] becomes @p0 and values[1] becomes @p1; a null
            // is sent as DBNull so it reaches SQL as NULL, e.g. (5, null) binds @p0=5 and
            // @p1=NULL.
            for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i] ?? System.DBNull.Value);
            return command;
        }

        public static int Execute(string catalog, string sql, params object[] values)
        {
            using (var connection = new SqlConnection(Connection(catalog)))
            {
                connection.Open();
                // Returns the number of rows the statement affected.
                return Command(connection, sql, values).ExecuteNonQuery();
            }
        }

        public static object Scalar(string catalog, string sql, params object[] values)
        {
            using (var connection = new SqlConnection(Connection(catalog)))
            {
                connection.Open();
                // Returns the first column of the first row of the result.
                return Command(connection, sql, values).ExecuteScalar();
            }
        }

        public static DataTable Query(string catalog, string sql, params object[] values)
        {
            using (var connection = new SqlConnection(Connection(catalog)))
            {
                var table = new DataTable();
                // There is no explicit Open here because Fill opens the closed connection itself
                // and closes it afterwards.
                new SqlDataAdapter(Command(connection, sql, values)).Fill(table);
                return table;
            }
        }
    }
}
