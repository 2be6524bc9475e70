/*
 * Manages the device records in sys_Equips. The readers return a raw table of all devices or only
 * their ID and Name, the distinct Team values within a group, or models built through ReadDataRow
 * for a whole group or one device. EquipExec maps Type "0", "1" and "2" to insert, delete and
 * update. Insert and update first require the referenced group to exist in sys_EquipGroup. Delete
 * requires the device to exist and removes its timing schedules before the device row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using JYDbUtility;
using JYModel;

namespace JYDAL
{
    public class sys_EquipServices
    {
        /// <summary>
        /// Type=0返回全部设备;Type=1返回全部设备的ID和名称
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public DataSet EquipTable(string Type, int ID)
        {
            // Type "0" returns full rows and "1" returns only ID and Name. For any other Type, the
            // command text stays the string it starts with.
            string sqlString = "usp_sys_EquipTable";
            if (Type == "0")
                sqlString = @"SELECT * FROM sys_Equips";
            else if (Type == "1")
                sqlString = @"SELECT ID,Name FROM sys_Equips";
            CDbInParam[] parm =
				{
					new CDbInParam("@Type", DbType.String, Type),
					new CDbInParam("@ID", DbType.Int32, ID)
				};
            return new DBHelp().ExecuteDataSet(sqlString, parm);
        }
         
        /// <summary>
        /// 返回分组
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataSet EquipTeamTable( int id)
        {
            // DISTINCT returns each Team value once for the group. Example: three devices in
            // group 2 with teams X, X and Y give two rows, X and Y.
            string sqlString = @"SELECT DISTINCT  Team FROM sys_Equips WHERE GroupID=@ID";
            CDbInParam[] parm =			{				new CDbInParam("@ID", DbType.Int32, id)			};
            return new DBHelp().ExecuteDataSet(sqlString, parm);
        }

        /// <summary>
        /// Each device whose GroupID equals id becomes one model, and a group with no devices gives
        /// an empty list rather than null.
        /// </summary>
        public List<sys_EquipModel> GetEquipModels(int id)
        {
            List<sys_EquipModel> list = new List<sys_EquipModel>();
            string sqlString = @"SELECT * FROM sys_Equips WHERE GroupID=@ID";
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
                    sys_EquipModel model = new sys_EquipModel();
                    model.ReadDataRow(dr);
                    list.Add(model);
                }

            }
            return list;
        }

        /// <summary>
        /// Looks up the device by ID and returns the model of the first row, or null when none
        /// matches.
        /// </summary>
        public sys_EquipModel GetEquipModel(int id)
        {
            string sqlString = @"SELECT * FROM sys_Equips WHERE ID=@ID";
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
                    sys_EquipModel model = new sys_EquipModel();
                    model.ReadDataRow(dr);

                    return model;
                }

            }
            return null;
        }



        /// <summary>
        /// 执行设备的增删改
        /// </summary>
        /// <param name="Type">0:insert new value; 1:del model; 2:modify model</param>
        /// <param name="model"></param>
        /// <returns></returns>
        public string EquipExec(string Type, sys_EquipModel model)
        {
            int ret;
            string sqlString = "usp_sys_EquipExec ";
            // The array is built once and shared by the check and the write of whichever branch
            // runs. A null model throws here, before any SQL runs.
            CDbInParam[] parm =
				{
					new CDbInParam("@Type", DbType.String, Type),
					new CDbInParam("@ID", DbType.Int32, model.ID),
					new CDbInParam("@GroupID", DbType.Int32, model.GroupID),
					new CDbInParam("@Name", DbType.String, model.Name),
					new CDbInParam("@Addr", DbType.Int32, model.Addr),
					new CDbInParam("@Io", DbType.Int32, model.Io),
					new CDbInParam("@IOMode", DbType.Int32, model.IOMode),
					new CDbInParam("@LinkMode", DbType.Int32, model.LinkMode),
					new CDbInParam("@Serial", DbType.String, model.Serial),
					new CDbInParam("@Ip", DbType.String, model.Ip),
					new CDbInParam("@Ipport", DbType.Int32, model.Ipport),
					new CDbInParam("@Team", DbType.String, model.Team),
					new CDbInParam("@Longitude", DbType.Double, model.Longitude),
					new CDbInParam("@Latitude", DbType.Double, model.Latitude),
                    new CDbInParam("@IsTiming", DbType.Int32, model.IsTiming),
					new CDbInParam("@va", DbType.Double, model.va),
					new CDbInParam("@vb", DbType.Double, model.vb),
					new CDbInParam("@vc", DbType.Int32, model.vc),
					new CDbInParam("@ImageIndexOffLine", DbType.String, model.ImageIndexOffLine),
					new CDbInParam("@ImageIndexOff", DbType.String, model.ImageIndexOff),
					new CDbInParam("@ImageIndexOn", DbType.String, model.ImageIndexOn),
					new CDbInParam("@UNIT", DbType.String, model.UNIT),
					new CDbInParam("@Remark", DbType.String, model.Remark)
				};
            // Insert requires the group in @GroupID to exist in sys_EquipGroup; otherwise the
            // status string is returned and nothing is written.
            if (Type == "0")
            {
                //check & write sql
                sqlString = @"SELECT * FROM sys_EquipGroup WHERE ID=@GroupID";
                ret = new DBHelp().ExecuteDataTable(sqlString, parm).Rows.Count;
                if (ret == 0) return "设备类型不存在[sys_Equips]";

                sqlString = @"INSERT INTO sys_Equips(GroupID,Name,Addr,Io,IOMode,LinkMode,Serial,Ip,Ipport,Team,IsTiming,Longitude,Latitude,va,vb,vc,ImageIndexOffLine,ImageIndexOff,ImageIndexOn,unit,Remark)
	                        VALUES(@GroupID,@Name,@Addr,@Io,@IOMode,@LinkMode,@Serial,@Ip,@Ipport,@Team,@IsTiming,@Longitude,@Latitude,@va,@vb,@vc,@ImageIndexOffLine,@ImageIndexOff,@ImageIndexOn,@UNIT,@Remark)";
                ret = new DBHelp().ExecuteNonQuery(sqlString, parm);
                // A positive affected-row count is reported as success and zero as failure.
                if (ret > 0)
                    return "创建成功";
                else
                    return "创建失败";
            }
            else if (Type == "1")
            {
                //check & write sql
                sqlString = @"SELECT * FROM sys_Equips WHERE ID=@ID";
                // Delete requires the device to exist; otherwise it returns before touching either
                // table.
                ret = new DBHelp().ExecuteDataTable(sqlString, parm).Rows.Count;
                if (ret == 0) return "设备ID不存在[sys_Equip]";
                
                //删除定时设置
                sqlString = @"DELETE FROM sys_EquipTiming WHERE EquipID=@ID";
                // The device's timing schedules are deleted first, so none remain for a removed
                // device.
                ret = new DBHelp().ExecuteDataTable(sqlString, parm).Rows.Count;

                sqlString = @"DELETE FROM sys_Equips WHERE ID=@ID";
                ret = new DBHelp().ExecuteNonQuery(sqlString, parm);
                if (ret > 0)
                    return "删除成功.";
                else
                    return "删除失败";
            }
            else if (Type == "2")
            {
                //check & write sql
                sqlString = @"SELECT * FROM sys_EquipGroup WHERE ID=@GroupID";
                // Update checks only the target group. A device ID that does not exist still
                // reaches the UPDATE, matches no row and returns the failure string.
                ret = new DBHelp().ExecuteDataTable(sqlString, parm).Rows.Count;
                if (ret == 0) return "设备类型不存在[sys_Equips]";

                sqlString = @"UPDATE sys_Equips SET  
		                    GroupID=@GroupID,Name=@Name,Addr=@Addr,Io=@Io,IOMode=@IOMode,LinkMode=@LinkMode,Serial=@Serial,
                            Ip=@Ip,Ipport=@Ipport,Team=@Team,IsTiming=@IsTiming,
                            Longitude=@Longitude,Latitude=@Latitude,va=@va,vb=@vb,vc=@vc,
                            ImageIndexOn=@ImageIndexOn,ImageIndexOff=@ImageIndexOff,ImageIndexOffLine=@ImageIndexOffLine,UNIT=@UNIT,
                            Remark=@Remark
                            WHERE ID=@ID";
                ret = new DBHelp().ExecuteNonQuery(sqlString, parm);
                if (ret > 0)
                    return "修改成功";
                else
                    return "修改失败";
            }

            // Any Type other than "0", "1" or "2" runs no SQL and returns this generic status
            // string.
            return "处理异常";
        }
    }
}
