/*
 * Returns the whole sys_Help table as a DataSet, passing null as the parameter array.
 */
using System.Data;
using JYDbUtility;

namespace JYDAL
{
    public class sys_HelpService
    {
        public DataSet HelpTable()
        {
            string sqlString = "";
            sqlString = "SELECT * FROM sys_Help";
            return new DBHelp().ExecuteDataSet(sqlString, null);
        }
    }
}
