/*
 * One row of sys_MenuGroup.
 */
using System;
using System.Data;

namespace JYModel
{
    public class sys_MenuGroupModel
    {
        public int ID;
        public string Name;
        public string Remark;
        public string ICO;

        /// <summary>
        /// ID must hold a value, because Convert.ToInt32 throws on DBNull. Name, Remark and ICO
        /// become null when their columns hold DBNull.
        /// </summary>
        public void ReadDataRow(DataRow dr)
        {
            ID = Convert.ToInt32(dr["ID"]);
            Name = dr["Name"] as string;
            Remark = dr["Remark"] as string;
            ICO = dr["ICO"] as string;
        }
    }
}
