/*
 * Reads and writes device measurements kept in a current-value table, usr_Equip_Now, and in
 * history tables that run from raw rows up to yearly rows. Each method builds its parameter array,
 * picks the SQL from a selector argument and runs it on a new DBHelp. It returns a DataSet, or
 * null for an unknown selector. The two DataCalc overloads put several SELECT statements in one
 * command, so each statement yields its own result set, in the order written. InsertDataExec is
 * the only writer, and its level argument decides how many tables in the cascade receive the same
 * reading.
 */
using System;
using System.Data;
using JYDbUtility;
using JYModel;

namespace JYDAL
{
    public class sys_EquipDataServices
    {
        //最近
        public DataSet DataLastExec(string type, int id)
        {
            string sqlString = "";
            CDbInParam[] parm =
				{
					new CDbInParam("@ID", DbType.Int32, id)
				};
            // "Equip" matches one device's row and "Group" matches every device whose GroupID is
            // @ID. "User" and "All" both return the whole table without filtering on @ID.
            switch (type)
            {
                case "Equip"://设备
                    sqlString = @"SELECT * FROM usr_Equip_Now WHERE EquipID = @ID";
                    break;
                case "Group"://设备组
                    // The join keeps only current-value rows whose EquipID equals the ID of a
                    // sys_EleEquips row with the requested GroupID, so a group with no devices
                    // gives an empty table.
                    sqlString = @"SELECT A.* FROM usr_Equip_Now A,sys_EleEquips B WHERE A.EquipID=B.ID AND B.GroupID = @ID";
                    break;
                case "User":
                    sqlString = @"SELECT * FROM usr_Equip_Now";
                    break;
                case "All":
                    sqlString = @"SELECT * FROM usr_Equip_Now";
                    break;
                default:
                    // An unknown type string runs no query and returns null, so callers must test
                    // for null before using the result.
                    return null;
            }
            return new DBHelp().ExecuteDataSet(sqlString, parm);
        }

        public DataSet DataCalc(string type, int id)
        {
            string sqlString = "";
            CDbInParam[] parm =
				{
					new CDbInParam("@ID", DbType.Int32, id)
				};
            // Each statement takes the single highest-ID row for the device from one table, so the
            // result sets come back in the order year, month, day, hour, ten-minute, minute, raw
            // history. A table with no rows for the device still yields an empty result set. The
            // statements use LIMIT, so the database must accept that syntax.
            sqlString = @"SELECT *  FROM usr_Equip_YearHistory  WHERE EquipID=@ID ORDER BY ID DESC LIMIT 1;
                        SELECT *  FROM usr_Equip_MonthHistory WHERE EquipID=@ID ORDER BY ID DESC LIMIT 1;
                        SELECT *  FROM usr_Equip_DayHistory WHERE EquipID=@ID ORDER BY ID DESC LIMIT 1;
                        SELECT *  FROM usr_Equip_HourHistory WHERE EquipID=@ID ORDER BY ID DESC LIMIT 1;
                        SELECT *  FROM usr_Equip_10MinuterHistory WHERE EquipID=@ID ORDER BY ID DESC LIMIT 1;
                        SELECT *  FROM usr_Equip_MinuterHistory WHERE EquipID=@ID ORDER BY ID DESC LIMIT 1;
                        SELECT *  FROM usr_Equip_History WHERE EquipID=@ID ORDER BY ID DESC LIMIT 1;
                        ";

            return new DBHelp().ExecuteDataSet(sqlString, parm);
        }

        public DataSet DataCalc(string type, int id,DateTime dtime)
        {
            string sqlString = "";
            CDbInParam[] parm =
				{
                    new CDbInParam("@ID", DbType.Int32, id),
					new CDbInParam("@BeginTime",DbType.DateTime,dtime)
				};
            // Each of the four statements returns the two lowest-ID rows stamped at or after dtime
            // from one table, year first and hour last. Example: hourly rows stamped 08:00, 09:00
            // and 10:00, with IDs rising in that order, and a dtime of 08:30 give the 09:00 and
            // 10:00 rows in the fourth result set.
            sqlString = @"SELECT *  FROM usr_Equip_YearHistory  WHERE EquipID=@ID AND CreateDate>=@BeginTime ORDER BY ID LIMIT 2;
                        SELECT *  FROM usr_Equip_MonthHistory WHERE EquipID=@ID AND CreateDate>=@BeginTime ORDER BY ID LIMIT 2;
                        SELECT *  FROM usr_Equip_DayHistory WHERE EquipID=@ID AND CreateDate>=@BeginTime ORDER BY ID LIMIT 2;
                        SELECT *  FROM usr_Equip_HourHistory WHERE EquipID=@ID AND CreateDate>=@BeginTime ORDER BY ID LIMIT 2;
                        ";

            return new DBHelp().ExecuteDataSet(sqlString, parm);
        }

        public DataSet EquipDataTimeExec(string type, int id,DateTime starttime,DateTime stoptime)
        {
            string sqlString = "";
            CDbInParam[] parm =
				{
					new CDbInParam("@ID", DbType.Int32, id),
					new CDbInParam("@StartTime",DbType.DateTime,starttime),
					new CDbInParam("@StopTime",DbType.DateTime,stoptime)
				};
            // type names the history table to read. BETWEEN includes both ends, so a row stamped
            // exactly at stoptime is returned. Rows come back in ascending ID order, and an
            // unknown type returns null without querying.
            switch (type)
            {
                case "All":
                    sqlString = @"SELECT * FROM usr_Equip_History WHERE EquipID=@ID AND CreateDate BETWEEN @StartTime AND @StopTime ORDER BY ID";
                    break;
                case "Minuter":
                    sqlString = @"SELECT * FROM usr_Equip_MinuterHistory WHERE EquipID=@ID AND CreateDate BETWEEN @StartTime AND @StopTime ORDER BY ID";
                    break;
                case "10Minuter":
                    sqlString = @"SELECT * FROM usr_Equip_10MinuterHistory WHERE EquipID=@ID AND CreateDate BETWEEN @StartTime AND @StopTime ORDER BY ID";
                    break;
                case "Hour":
                    sqlString = @"SELECT * FROM usr_Equip_HourHistory WHERE EquipID=@ID AND CreateDate BETWEEN @StartTime AND @StopTime ORDER BY ID";
                    break;
                case "Day":
                    sqlString = @"SELECT * FROM usr_Equip_DayHistory WHERE EquipID=@ID AND CreateDate BETWEEN @StartTime AND @StopTime ORDER BY ID";
                    break;
                case "Month":
                    sqlString = @"SELECT * FROM usr_Equip_MonthHistory WHERE EquipID=@ID AND CreateDate BETWEEN @StartTime AND @StopTime ORDER BY ID";
                    break;
                case "Year":
                    sqlString = @"SELECT * FROM usr_Equip_YearHistory WHERE EquipID=@ID AND CreateDate BETWEEN @StartTime AND @StopTime ORDER BY ID";
                    break;
                default:
                    return null;
            }
            return new DBHelp().ExecuteDataSet(sqlString, parm);
        }

        /// <summary>
        /// 执行数组插入
        /// </summary>
        /// <param name="Type">0年，1月，2日，3时，4十分，5分，其余至10只写最近与明细</param>
        /// <param name="model"></param>
        /// <returns></returns>
        public string InsertDataExec(int Type, sys_EquipDataModel model)
        {
            string sqlString = " ";
            // One parameter array is reused by every statement below, and the boolean DIDO is
            // written as 1 or 0 in an Int32 parameter.
            CDbInParam[] parm =
				{
					new CDbInParam("@ID", DbType.Int32, model.ID),
					new CDbInParam("@Equipid",DbType.Int32,model.Equipid),
					new CDbInParam("@DIDO", DbType.Int32, model.DIDO?1:0),
					new CDbInParam("@AIAO", DbType.Double, model.AIAO),
					new CDbInParam("@CreateDate", DbType.DateTime, model.CreateDate),
				};

            DBHelp dp = new DBHelp();
            // The levels cascade: any Type up to 10 writes the raw history row and the current
            // value, and each lower Type adds one coarser table. Example: Type 3 writes the raw
            // history, current, minute, ten-minute and hour rows but not the day, month or year
            // rows. Type 7 writes only raw history and current, Type 11 writes nothing, and a
            // negative Type writes all eight tables.
            if (Type <= 10)
            {
                //最新的测量表
                sqlString = @"INSERT INTO usr_Equip_History(Equipid,DIDO,AIAO,CreateDate)  VALUES(@Equipid,@DIDO,@AIAO,@CreateDate)";
                dp.ExecuteNonQuery(sqlString, parm);
                // REPLACE INTO deletes any existing row that collides with the new one on a
                // primary or unique key and then inserts the new row. Whether usr_Equip_Now keeps
                // one row per device therefore depends on which key that table defines.
                sqlString = @"REPLACE INTO usr_Equip_Now(Equipid,DIDO,AIAO,CreateDate)  VALUES(@Equipid,@DIDO,@AIAO,@CreateDate)";
                dp.ExecuteNonQuery(sqlString, parm);
            }
            if (Type <= 5)
            {

                sqlString = @"INSERT INTO usr_Equip_MinuterHistory(Equipid,DIDO,AIAO,CreateDate)
	                        VALUES(@Equipid,@DIDO,@AIAO,@CreateDate)";
                dp.ExecuteNonQuery(sqlString, parm);
            }
            if (Type <= 4)
            {
                sqlString = @"INSERT INTO usr_Equip_10MinuterHistory(Equipid,DIDO,AIAO,CreateDate)
	                        VALUES(@Equipid,@DIDO,@AIAO,@CreateDate)";
                dp.ExecuteNonQuery(sqlString, parm);
            }
            if (Type <= 3)
            {
                sqlString = @"INSERT INTO usr_Equip_HourHistory(Equipid,DIDO,AIAO,CreateDate)
	                        VALUES(@Equipid,@DIDO,@AIAO,@CreateDate)";
                dp.ExecuteNonQuery(sqlString, parm);
            }
            if (Type <= 2)
            {
                sqlString = @"INSERT INTO usr_Equip_DayHistory(Equipid,DIDO,AIAO,CreateDate)
	                        VALUES(@Equipid,@DIDO,@AIAO,@CreateDate)";
                dp.ExecuteNonQuery(sqlString, parm);
            }
            if (Type <= 1)
            {
                sqlString = @"INSERT INTO usr_Equip_MonthHistory(Equipid,DIDO,AIAO,CreateDate)
	                        VALUES(@Equipid,@DIDO,@AIAO,@CreateDate)";
                dp.ExecuteNonQuery(sqlString, parm);
            }
            if (Type <= 0)
            {
                sqlString = @"INSERT INTO usr_Equip_YearHistory(Equipid,DIDO,AIAO,CreateDate)
	                        VALUES(@Equipid,@DIDO,@AIAO,@CreateDate)";
                dp.ExecuteNonQuery(sqlString, parm);
            }
            return Type <= 10 ? "创建成功" : "处理异常";
        }

    }
}
