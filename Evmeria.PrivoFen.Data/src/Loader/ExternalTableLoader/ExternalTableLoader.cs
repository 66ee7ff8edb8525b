using System;
using System.Configuration;
using CyneRen.Core;
using Evmeria.PrivoFen.Logging;

namespace Evmeria.PrivoFen.Data.Loader.Loader.ExternalTableLoader
{
    /// <summary>
    /// Copies the rows of each external table named in the ExternalTablesToLoad setting into the
    /// table of the same name without the EXT_ prefix.
    /// </summary>
    public class ExternalTableLoader : ILoader
    {
        public void Load()
        {
            foreach (string table in ConfigurationManager.AppSettings["ExternalTablesToLoad"].Split(','))
            {
                try
                {
                    Logger.LogInfo(this.ToString(), "About to load " + table, false);
                    Evmeria.PrivoFen.Data.Loader.ExternalTableLoader.OdbcCommandExecutor.ExecuteNonQuery(
                        string.Format("insert into {0} select * from EXT_{0}", table));
                }
                catch (Exception exx)
                {
                    Logger.LogError(this.ToString(), "Error loading " + table + ": " + exx.Message, false);
                }
            }
        }
    }
}
