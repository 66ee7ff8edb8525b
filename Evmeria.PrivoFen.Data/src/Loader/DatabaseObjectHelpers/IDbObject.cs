/*
 * Splits a CSV row whose fields are all wrapped in double quotes into its unquoted field values.
 */
using System;

namespace Evmeria.PrivoFen.Data.Loader.DatabaseObjectHelpers
{
    public static class CSVHelper
    {
        public static string[] ParseQuotedCSVRow(string csvRow)
        {
            var row = csvRow.Substring(1, csvRow.Length - 2);
            return row.Split(new string[]{"\",\""}, StringSplitOptions.None);
        }

    }
}
