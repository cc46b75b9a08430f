/*
 * Gives the business classes three ways to run parameterised SQL on the SQLite database: Execute
 * for a row count, Scalar for one value and Query for mapped rows. Each call opens a fresh
 * connection and disposes it, with its command and reader, before returning.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;

namespace Business
{
    public static class DataHelper
    {
        private static readonly object locker = new object();

        private static SqliteConnection Open()
        {
            string dataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
            // |DataDirectory| in the configured connection string becomes the site's App_Data
            // folder.
            var builder = new SqliteConnectionStringBuilder(ConfigurationManager.ConnectionStrings["DienChan"].ConnectionString.Replace("|DataDirectory|", dataDir));
            // The lock lets only one caller at a time check for the file and create the schema, so
            // two first requests don't both run the script.
            lock (locker)
            {
                bool isNew = !File.Exists(builder.DataSource);
                var conn = new SqliteConnection(builder.ConnectionString);
                conn.Open();
                if (isNew)
                {
                    // Opening creates a missing database file, which is then filled by running
                    // App_Data/DienChan.sql.
                    using (var cmd = new SqliteCommand(File.ReadAllText(Path.Combine(dataDir, "DienChan.sql")), conn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                return conn;
            }
        }

        private static SqliteCommand Command(SqliteConnection conn, string sql, object[] values)
        {
            var cmd = new SqliteCommand(sql, conn);
            for (int i = 0; i < values.Length; i++)
            {
                // Values bind by position: the first is @p0, the second @p1. Null becomes DBNull,
                // so it is stored as SQL NULL.
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            return cmd;
        }

        public static int Execute(string sql, params object[] values)
        {
            using (var conn = Open())
            using (var cmd = Command(conn, sql, values))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (var conn = Open())
            using (var cmd = Command(conn, sql, values))
            {
                return cmd.ExecuteScalar();
            }
        }

        public static List<T> Query<T>(string sql, Func<IDataRecord, T> read, params object[] values)
        {
            var list = new List<T>();
            using (var conn = Open())
            using (var cmd = Command(conn, sql, values))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    list.Add(read(reader));
                }
            }
            return list;
        }
    }
}
