/*
 * Every call opens a new connection from the "Warehouse" connection string and builds a command
 * whose parameters are named p0, p1, ... by the position of each value. Scalar and Execute dispose
 * the connection before they return. Reader hands the still-open connection to the
 * RefCountingDataReader it returns, so the caller must dispose that reader to release the
 * connection.
 */
using System;
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Npgsql;

namespace Zenrovik.BusinessObjects
{
    /// <summary>
    /// Runs SQL against the database of the connection string named "Warehouse"; the values are
    /// passed as the parameters @p0, @p1, ... in order.
    /// </summary>
    internal static class DataAccess
    {
        private static NpgsqlCommand Command(NpgsqlConnection connection, string sql, object[] values)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            // Values are bound by index, so the SQL's @p0, @p1, ... must follow the order of the
            // arguments; a null value is sent as DBNull.Value and stored as SQL NULL.
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            return command;
        }

        private static NpgsqlConnection Open()
        {
            NpgsqlConnection connection = new NpgsqlConnection(
                ConfigurationManager.ConnectionStrings["Warehouse"].ConnectionString);
            connection.Open();
            return connection;
        }

        internal static object Scalar(string sql, params object[] values)
        {
            using (NpgsqlConnection connection = Open())
            using (NpgsqlCommand command = Command(connection, sql, values))
            {
                object value = command.ExecuteScalar();
                // Both a NULL column and an empty result come back as null, which lets callers
                // such as Order.GetOrderAttribute apply ?? directly.
                return value == DBNull.Value ? null : value;
            }
        }

        internal static void Execute(string sql, params object[] values)
        {
            using (NpgsqlConnection connection = Open())
            using (NpgsqlCommand command = Command(connection, sql, values))
                command.ExecuteNonQuery();
        }

        internal static RefCountingDataReader Reader(string sql, params object[] values)
        {
            NpgsqlConnection connection = Open();
            // Only the command is disposed here; the connection stays open with the returned
            // reader.
            using (NpgsqlCommand command = Command(connection, sql, values))
                return new RefCountingDataReader(command.ExecuteReader(), connection);
        }
    }
}
