/*
 * One row of sys_FunctionList: a function (sub-menu entry) of a menu group.
 */
using System;
using System.Data;

namespace JYModel
{
    /// <summary>
    /// A function belongs to a menu group through GroupID, and FunctionExec refuses to create one
    /// whose group does not exist.
    /// </summary>
    public class sys_FunctionModel
    {
        public int ID;
        public string Name;
        public int GroupID;
        public string SubMenuName;
        public string ICO;
        public string IsAutoLoad;
        public string FrmUrl;
        public string Remark;

        /// <summary>
        /// IsAutoLoad stays a string and is not turned into a bool, so callers compare its text.
        /// GroupID must not be DBNull, or Convert throws.
        /// </summary>
        public void ReadDataRow(DataRow dr)
        {
            ID = Convert.ToInt32(dr["ID"]);
            Name = dr["Name"] as string;
            GroupID = Convert.ToInt32(dr["GroupID"]);
            SubMenuName = dr["SubMenuName"] as string;
            ICO = dr["ICO"] as string;
            IsAutoLoad = dr["IsAutoLoad"] as string;
            FrmUrl = dr["FrmUrl"] as string;
            Remark = dr["Remark"] as string;
        }
    }
}
