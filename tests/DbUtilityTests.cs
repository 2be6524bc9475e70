/*
 * Checks DbUtility through DBHelp. It runs a non-query with two statements and one parameter, and
 * a DataSet with one table per SELECT, including an empty one. It also checks the empty table that
 * ExecuteDataTable returns for SQL with no result set, and reading sys_Help through
 * sys_HelpService.
 */
using System.Data;
using System.Linq;
using JYDbUtility;
using Xunit;

namespace JYDAL.Tests
{
    public class DbUtilityTests : DbTest
    {
        [Fact]
        public void RunsNonQueryDataSetAndDataTable()
        {
            DBHelp db = new DBHelp();
            CDbInParam[] p = { new CDbInParam("@Name", DbType.String, "a") };
            // Both INSERTs run in one call, and their counts add up to 2. Only the first statement
            // uses @Name.
            Assert.Equal(2, db.ExecuteNonQuery("INSERT INTO sys_Help(Name) VALUES(@Name); INSERT INTO sys_Help(Name) VALUES('b')", p));

            DataSet ds = db.ExecuteDataSet("SELECT * FROM sys_Help WHERE Name=@Name; SELECT * FROM sys_Help WHERE Name='none'; SELECT Name FROM sys_Help", p);
            Assert.Equal(new[] { 1, 0, 2 }, new[] { ds.Tables[0].Rows.Count, ds.Tables[1].Rows.Count, ds.Tables[2].Rows.Count });
            Assert.Equal("a", ds.Tables[0].Rows[0]["Name"]);

            // A DELETE yields no result set, so ExecuteDataTable hands back a new empty table. The
            // delete still runs, which leaves only 'b'.
            DataTable none = db.ExecuteDataTable("DELETE FROM sys_Help WHERE Name=@Name", p);
            Assert.Empty(none.Rows);
            Assert.Equal("b", db.ExecuteDataTable("SELECT * FROM sys_Help", null).Rows[0]["Name"]);
        }

        [Fact]
        public void HelpTableReturnsStoredRows()
        {
            Sql("INSERT INTO sys_Help(Name, Remark) VALUES('Start', 'How to begin')");
            DataTable help = new sys_HelpService().HelpTable().Tables[0];
            Assert.Equal("How to begin", Assert.Single(help.Rows.Cast<DataRow>())["Remark"]);
        }
    }
}
