/*
 * One row of sys_EquipGroup.
 */
using System;
using System.Data;

namespace JYModel
{
    public class sys_EquipGroupModel
    {
        public int ID;
        public string Name;
        public string Remark;

        /// <summary>
        /// When Name or Remark hold DBNull, the as casts turn them into null. A DBNull ID makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public void ReadDataRow(DataRow dr)
        {
            ID = Convert.ToInt32(dr["ID"]);
            Name = dr["Name"] as string;
            Remark = dr["Remark"] as string;
        }
    }
}
