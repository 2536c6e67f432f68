using System.Data;
using WMS6.DBUtility;
using Xunit;

namespace WMS6.Tests
{
    /// <summary>
    /// DBUtility's DataBase runs the given T-SQL forms on the PostgreSQL stand-in.
    /// </summary>
    public class DataBaseTests
    {
        [Fact]
        public void GivenSqlWithTopAndBracketsRunsOnTheDatabase()
        {
            DataBase database = new DataBase();
            DataSet ds = database.ExecuteDataSet(null, CommandType.Text,
                "SELECT TOP 1 DB_LOGIN_ID, [IS_GLOBAL] FROM sysadm.DB_CONFIG WHERE IS_GLOBAL = 'N' ORDER BY WH_DB_ID");
            Assert.Single(ds.Tables[0].Rows);
            Assert.Equal("wh1", ds.Tables[0].Rows[0]["DB_LOGIN_ID"]);
        }
    }
}
