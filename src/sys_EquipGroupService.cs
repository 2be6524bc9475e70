/*
 * Manages the device groups in sys_EquipGroup: a raw table of all groups, lists or single models
 * built through ReadDataRow, and EquipGroupExec for insert, delete and update. Insert and update
 * are guarded by name uniqueness. Delete is guarded by the group existing and holding no devices
 * in sys_Equips. Each outcome comes back as a status string.
 */
using System;
using System.Data;
using System.Collections.Generic;
using JYDbUtility;
using JYModel;

namespace JYDAL
{
    public class sys_EquipGroupService
    {
        public DataSet EquipGroupTable(string Type, int ID)
        {
            string sqlString = "";
            // Only Type "0" sets a query; any other Type leaves the command text empty.
            if (Type == "0")//返回全部设备组
                sqlString = @"SELECT * FROM sys_EquipGroup";
            CDbInParam[] parm =
				{
					new CDbInParam("@Type", DbType.String, Type),
					new CDbInParam("@ID", DbType.Int32, ID)
				};
            return new DBHelp().ExecuteDataSet(sqlString, parm);
        }

        /// <summary>
        /// Returns one model per row of sys_EquipGroup, or an empty list when no result table comes
        /// back.
        /// </summary>
        public List<sys_EquipGroupModel> GetModels(int id)
        {
            List<sys_EquipGroupModel> list = new List<sys_EquipGroupModel>();
            string sqlString = "";
            sqlString = @"SELECT * FROM sys_EquipGroup";
            CDbInParam[] parm =
				{
					new CDbInParam("@ID", DbType.Int32, id)
				};
            DataSet dataSet = new DBHelp().ExecuteDataSet(sqlString, parm);
            if (dataSet.Tables.Count > 0)
            {
                DataTable dt = dataSet.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    sys_EquipGroupModel model = new sys_EquipGroupModel();
                    model.ReadDataRow(dr);
                    list.Add(model);
                }

            }
            return list;
        }

        /// <summary>
        /// Only the first matching row is read before the method returns, and no match gives null.
        /// </summary>
        public sys_EquipGroupModel GetModel(int id)
        {
            string sqlString = "";
            sqlString = @"SELECT * FROM sys_EquipGroup WHERE ID=@ID";
            CDbInParam[] parm =
				{
					new CDbInParam("@ID", DbType.Int32, id)
				};
            DataSet dataSet = new DBHelp().ExecuteDataSet(sqlString, parm);
            if (dataSet.Tables.Count > 0)
            {
                DataTable dt = dataSet.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    sys_EquipGroupModel model = new sys_EquipGroupModel();
                    model.ReadDataRow(dr);

                    return model;
                }

            }
            return null;
        }

        public string EquipGroupExec(string Type, sys_EquipGroupModel model)
        {
            int ret;
            string sqlString = "";
            CDbInParam[] parm =
				{
					new CDbInParam("@TYPE", DbType.String, Type),
					new CDbInParam("@ID", DbType.Int32, model.ID),
					new CDbInParam("@Name", DbType.String, model.Name),
					new CDbInParam("@Remark", DbType.String, model.Remark)
				};
            // One DBHelp instance runs both the check and the write in each branch.
            DBHelp dp = new DBHelp();
            if (Type == "0")
            {
                // Insert is refused when any group already has the name, which keeps names unique.
                sqlString = @"SELECT * FROM sys_EquipGroup WHERE Name=@Name";
                ret = dp.ExecuteDataTable(sqlString, parm).Rows.Count;
                if (ret > 0) return "名称已被占用[sys_EquipGroup]";

                sqlString = @"INSERT INTO sys_EquipGroup(Name,Remark)
	                        VALUES(@Name,@Remark)";
                ret = dp.ExecuteNonQuery(sqlString, parm);
                if (ret > 0)
                    return "创建成功";
                else
                    return "创建失败";
            }
            else if (Type == "1")
            {
                // Delete needs the group to exist and to have no device rows in sys_Equips with
                // that GroupID, so no device is left pointing at a removed group.
                sqlString = @"SELECT * FROM sys_EquipGroup WHERE ID=@ID";
                ret = dp.ExecuteDataTable(sqlString, parm).Rows.Count;
                if (ret == 0) return "设备组不存在，删除失败[sys_EquipGroup]";
                //check for equips with the group id
                sqlString = @"SELECT * FROM sys_Equips WHERE GroupID=@ID";
                ret = dp.ExecuteDataTable(sqlString, parm).Rows.Count;
                if (ret > 0) return "本设备组下设备非空[sys_WaterEquips]";

                sqlString = @"DELETE FROM sys_EquipGroup WHERE ID=@ID";
                ret = dp.ExecuteNonQuery(sqlString, parm);
                if (ret > 0)
                    return "删除成功.";
                else
                    return "删除失败";
            }
            else if (Type == "2")//修改
            {
                // ID<>@ID excludes the group's own row, so keeping the current name passes.
                // Example: group 3 named "A" may be saved again as "A", but renaming it to a name
                // held by group 5 is refused.
                sqlString = @"SELECT * FROM sys_EquipGroup WHERE Name=@Name AND ID<>@ID";
                ret = dp.ExecuteDataTable(sqlString, parm).Rows.Count;
                if (ret > 0) return "名称已被占用[sys_EquipGroup]";

                sqlString = @"UPDATE sys_EquipGroup SET Remark=@Remark,Name=@Name WHERE ID=@ID";
                ret = dp.ExecuteNonQuery(sqlString, parm);
                if (ret > 0)
                    return "修改成功";
                else
                    return "修改失败";
            }
            return "处理异常";
        }
    }
}
