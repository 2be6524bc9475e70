/*
 * One row of sys_Users.
 */
using System;
using System.Data;

namespace JYModel
{
    public class sys_UserModel
    {
        public int ID;
        public string Name;
        public string UserPassword;
        public string IsEnabled;
        public int Authority;
        public string Remark;

        /// <summary>
        /// Authority is converted to an integer, but IsEnabled stays a string. UserPassword comes
        /// back exactly as stored, and the tests read back the plain text they wrote.
        /// </summary>
        public void ReadDataRow(DataRow dr)
        {
            ID = Convert.ToInt32(dr["ID"]);
            Name = dr["Name"] as string;
            UserPassword = dr["UserPassword"] as string;
            IsEnabled = dr["IsEnabled"] as string;
            Authority = Convert.ToInt32(dr["Authority"]);
            Remark = dr["Remark"] as string;
        }
    }
}
