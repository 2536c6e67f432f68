using System;
using System.Data;
using WMS6.DataEntity;
using WMS6.DBUtility;
using Xunit;

// The tests share one database and the test host's configuration file (the ERP fixture rewrites it):
// they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WMS6.Tests
{
    /// <summary>
    /// What the tests share: the caller's parameters for warehouse WH1 (schema wh1), fresh IDs, and
    /// plain SQL to arrange data and read it back.
    /// </summary>
    internal static class TestData
    {
        public const string WH = "WH1";
        public const string Prefix = "wh1.";

        public static PubParasInfo Pub()
        {
            return new PubParasInfo { CurrentWH = WH, UserID = "tester", UserLanguage = "en-US" };
        }

        /// <summary>
        /// An ID that no earlier run used: the prefix and nine characters.
        /// </summary>
        public static string NewID(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 9).ToUpperInvariant();
        }

        public static DataTable Sql(string sql)
        {
            return new DataBase().ExecuteDataSet(null, CommandType.Text, sql).Tables[0];
        }

        public static int Exec(string sql)
        {
            return new DataBase().ExecuteNonQuery(null, CommandType.Text, sql);
        }
    }
}
