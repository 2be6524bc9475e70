/*
 * Reads and writes the timed switching schedules stored in sys_EquipTiming. The two readers choose
 * a query from a Type string and return either a raw DataSet or a list of models filled row by row
 * through ReadDataRow. EquipTimingExec maps Type "0", "1" and "2" to insert, delete and update.
 * Before inserting or updating, it checks that the referenced device exists in sys_Equips. It
 * reports each outcome as a status string instead of throwing.
 */
using System;
using System.Data;
using System.Collections.Generic;
using JYDbUtility;
using JYModel;

namespace JYDAL
{
    public class sys_EquipTimingServices
    {
        public DataSet EquipTimingTable(string Type, int ID)
        {
            // Type "0" selects all schedules and "1" selects the schedules of device ID. For any
            // other Type, the command text stays the string it starts with.
            string sqlString = "usp_sys_EquipTimingTable";
            if (Type == "0")
                sqlString = @"SELECT * FROM sys_EquipTiming";
            else if (Type == "1") //returns equiptiming by equip id
                sqlString = @"SELECT * FROM sys_EquipTiming WHERE EquipID=@ID";
            CDbInParam[] parm =
				{
					new CDbInParam("@Type", DbType.String, Type),
					new CDbInParam("@ID", DbType.Int32, ID)
				};
            return new DBHelp().ExecuteDataSet(sqlString, parm);
        }

        /// <summary>
        /// Type "2" adds a lookup by schedule ID. Each matching row becomes one model, and no rows
        /// give an empty list rather than null.
        /// </summary>
        public List<sys_EquipTimingModel> GetEquipTimingModel(string Type, int id)
        {
            List<sys_EquipTimingModel> list = new List<sys_EquipTimingModel>();
            string sqlString = "usp_sys_EquipTimingTable";
            if (Type == "0")
                sqlString = @"SELECT * FROM sys_EquipTiming";
            else if (Type == "1")
                sqlString = @"SELECT * FROM sys_EquipTiming WHERE EquipID=@ID";
            else if(Type == "2")//selects by id
                sqlString = @"SELECT * FROM sys_EquipTiming WHERE ID=@ID";
            CDbInParam[] parm =
				{
					new CDbInParam("@ID", DbType.Int32, id)
				};
            DataSet dataSet = new DBHelp().ExecuteDataSet(sqlString, parm);
            // If no result table comes back, the loop is skipped and the empty list is returned.
            if (dataSet.Tables.Count > 0)
            {
                DataTable dt = dataSet.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    sys_EquipTimingModel model = new sys_EquipTimingModel();
                    model.ReadDataRow(dr);
                    list.Add(model);
                }

            }
            return list;
        }

        /// <summary>
        /// Type "0" inserts, "1" deletes by schedule ID and "2" updates by schedule ID. Any other
        /// Type runs no SQL and returns the generic status string.
        /// </summary>
        public string EquipTimingExec(string Type, sys_EquipTimingModel model)
        {
            int ret;
            string sqlString = "usp_sys_EquipTimingExec ";
            // The array reads Week[0..6], DOTime[0..3] and DOState[0..3]. Those arrays need at least
            // seven, four and four elements, or an IndexOutOfRangeException is thrown before any SQL runs.
            CDbInParam[] parm =
				{
					new CDbInParam("@Type", DbType.String, Type),
					new CDbInParam("@ID", DbType.Int32, model.ID),
					new CDbInParam("@EquipID", DbType.Int32, model.EquipID),
					new CDbInParam("@WorkMode", DbType.Int32, model.WorkMode),
					new CDbInParam("@BeginTime", DbType.DateTime, model.BeginTime),
					new CDbInParam("@EndTime", DbType.DateTime, model.EndTime),
					new CDbInParam("@Week1", DbType.Int32, model.Week[0]),
					new CDbInParam("@Week2", DbType.Int32, model.Week[1]),
					new CDbInParam("@Week3", DbType.Int32, model.Week[2]),
					new CDbInParam("@Week4", DbType.Int32, model.Week[3]),
					new CDbInParam("@Week5", DbType.Int32, model.Week[4]),
					new CDbInParam("@Week6", DbType.Int32, model.Week[5]),
					new CDbInParam("@Week7", DbType.Int32, model.Week[6]),
					new CDbInParam("@DOTime1", DbType.Int32, model.DOTime[0]),
					new CDbInParam("@DOTime2", DbType.Int32, model.DOTime[1]),
					new CDbInParam("@DOTime3", DbType.Int32, model.DOTime[2]),
					new CDbInParam("@DOTime4", DbType.Int32, model.DOTime[3]),
					new CDbInParam("@DOState1", DbType.Int32, model.DOState[0]),
					new CDbInParam("@DOState2", DbType.Int32, model.DOState[1]),
					new CDbInParam("@DOState3", DbType.Int32, model.DOState[2]),
					new CDbInParam("@DOState4", DbType.Int32, model.DOState[3]),
					new CDbInParam("@Remark", DbType.String, model.Remark)
				};
            if (Type == "0")
            {
                // The device must exist before a schedule is inserted. If it is missing, a status
                // string is returned and nothing is written.
                sqlString = @"SELECT * FROM sys_Equips WHERE ID=@EquipID";
                ret = new DBHelp().ExecuteDataTable(sqlString, parm).Rows.Count;
                if (ret == 0) return "设备不存在[sys_Equips]";

                sqlString = @"INSERT INTO sys_EquipTiming(EquipID,WorkMode,BeginTime,EndTime,Week1,Week2,Week3,Week4,Week5,Week6,Week7,
                           DOTime1,DOState1,DOTime2,DOState2,DOTime3,DOState3,DOTime4,DOState4,Remark)
	                        VALUES(@EquipID,@WorkMode,@BeginTime,@EndTime,@Week1,@Week2,@Week3,@Week4,@Week5,@Week6,@Week7,
                           @DOTime1,@DOState1,@DOTime2,@DOState2,@DOTime3,@DOState3,@DOTime4,@DOState4,@Remark)";
                ret = new DBHelp().ExecuteNonQuery(sqlString, parm);
                // A positive affected-row count is reported as success and zero as failure.
                if (ret > 0)
                    return "创建成功";
                else
                    return "创建失败";
            }
            else if (Type == "1")
            {
                // Delete does not check the schedule first; an unknown ID affects zero rows and
                // yields the failure string.
                sqlString = @"DELETE FROM sys_EquipTiming WHERE ID=@ID";
                ret = new DBHelp().ExecuteNonQuery(sqlString, parm);
                if (ret > 0)
                    return "删除成功.";
                else
                    return "删除失败";
            }
            else if (Type == "2")
            {
                // For updates, the existence check is on the device in @EquipID, not on the
                // schedule. A missing schedule ID still reaches the UPDATE, matches nothing and
                // returns the failure string.
                sqlString = @"SELECT * FROM sys_Equips WHERE ID=@EquipID";
                ret = new DBHelp().ExecuteDataTable(sqlString, parm).Rows.Count;
                if (ret == 0) return "设备不存在[sys_Equips]";

                sqlString = @"UPDATE sys_EquipTiming SET  
		                    EquipID=@EquipID,WorkMode=@WorkMode,BeginTime=@BeginTime,EndTime=@EndTime,
                            Week1=@Week1,Week2=@Week2,Week3=@Week3,Week4=@Week4,Week5=@Week5,Week6=@Week6,Week7=@Week7,
                           DOTime1=@DOTime1,DOState1=@DOState1,DOTime2=@DOTime2,DOState2=@DOState2,
                           DOTime3=@DOTime3,DOState3=@DOState3,DOTime4=@DOTime4,DOState4=@DOState4,
                            Remark=@Remark
                            WHERE ID=@ID";
                ret = new DBHelp().ExecuteNonQuery(sqlString, parm);
                if (ret > 0)
                    return "修改成功";
                else
                    return "修改失败";
            }
            return "处理异常";
        }

         
    }
}
