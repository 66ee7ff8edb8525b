using System;
using System.Configuration;
using System.Data.Odbc;
using Evmeria.PrivoFen.Logging;

namespace Evmeria.PrivoFen.Data.Loader.ExternalTableLoader
{
    /// <summary>
    /// Runs one statement on a connection opened from the OdbcConnectionString setting. Each value
    /// is bound, in order, to a ? marker in the command text.
    /// </summary>
    public static class OdbcCommandExecutor
    {
        public static int ExecuteNonQuery(string commandText, params object[] values)
        {
            try
            {
                using (OdbcConnection connection = new OdbcConnection(ConfigurationManager.AppSettings["OdbcConnectionString"]))
                using (OdbcCommand command = new OdbcCommand(commandText, connection))
                {
                    foreach (object value in values)
                    {
                        command.Parameters.AddWithValue("?", value);
                    }
                    connection.Open();
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception exx)
            {
                Logger.LogError("OdbcCommandExecutor", "Error executing " + commandText + ": " + exx.Message, false);
                throw;
            }
        }
    }
}
