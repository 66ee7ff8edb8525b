/*
 * Shared helpers for the tests: direct database access through the same ODBC connection setting as
 * the code under test, a single reporting service host, and a polling wait. Parallel test
 * execution is turned off for the whole assembly because every test shares the database, the log
 * file, the save folders and this host.
 */
using System;
using System.Configuration;
using System.Data.Odbc;
using System.ServiceModel;
using System.Threading;
using Evmeria.PrivoFen.Data.Loader.ExternalTableLoader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyneRen.Tests
{
    /// <summary>
    /// The PostgreSQL database that test.sh sets up, reached through the same setting as the code.
    /// </summary>
    public static class Db
    {
        public static void Clear(params string[] tables)
        {
            foreach (string table in tables)
            {
                // Table names are joined straight into the SQL, so callers pass only fixed table
                // names.
                OdbcCommandExecutor.ExecuteNonQuery("delete from " + table);
            }
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (var connection = new OdbcConnection(ConfigurationManager.AppSettings["OdbcConnectionString"]))
            using (var command = new OdbcCommand(sql, connection))
            {
                foreach (object value in values)
                {
                    // ODBC parameters are positional: each ? in the SQL takes the next value in
                    // order, and the name given here is not used.
                    command.Parameters.AddWithValue("?", value);
                }
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        public static int Count(string table, string where = "true", params object[] values)
        {
            // where defaults to true, so Count with a table alone counts every row. For example,
            // Count("event", "patientid = ?", "1001") runs select count(*) from event where
            // patientid = ? with 1001 bound.
            return Convert.ToInt32(Scalar("select count(*) from " + table + " where " + where, values));
        }
    }

    /// <summary>
    /// The reporting stand-in, opened once on the loopback address in App.config.
    /// </summary>
    public static class ReportingHost
    {
        private static ServiceHost s_host;

        /// <summary>
        /// The host opens at most once per test run and is never closed here, so every test that
        /// calls this shares the one host.
        /// </summary>
        public static void EnsureOpen()
        {
            if (s_host == null)
            {
                s_host = ReportingService.ReportingService.Open();
            }
        }
    }

    public static class Wait
    {
        public static void Until(Func<bool> condition, int timeoutMs = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                // A timeout fails the test with a message instead of looping forever. The
                // condition is checked every 50 ms, for 20 seconds by default.
                Assert.True(DateTime.Now < end, "timed out waiting");
                Thread.Sleep(50);
            }
        }
    }
}
