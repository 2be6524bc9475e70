/*
 * One row of sys_EquipTiming: a device's switching plan, with the days of the week in Week[0..6]
 * and four switching times and states in DOTime[0..3] and DOState[0..3].
 */
using System;
using System.Data;

namespace JYModel
{
    public class sys_EquipTimingModel
    {
        public int ID;
        public int EquipID;
        public int WorkMode;
        public DateTime BeginTime;
        public DateTime EndTime;
        public int[] Week = new int[7];
        public int[] DOTime = new int[4];
        public int[] DOState = new int[4];
        public string Remark;

        public void ReadDataRow(DataRow dr)
        {
            ID = Convert.ToInt32(dr["ID"]);
            EquipID = Convert.ToInt32(dr["EquipID"]);
            WorkMode = Convert.ToInt32(dr["WorkMode"]);
            BeginTime = Convert.ToDateTime(dr["BeginTime"]);
            EndTime = Convert.ToDateTime(dr["EndTime"]);
            for (int i = 0; i < Week.Length; i++)
                Week[i] = Convert.ToInt32(dr["Week" + (i + 1)]);
            for (int i = 0; i < DOTime.Length; i++)
            {
                DOTime[i] = Convert.ToInt32(dr["DOTime" + (i + 1)]);
                DOState[i] = Convert.ToInt32(dr["DOState" + (i + 1)]);
            }
            Remark = dr["Remark"] as string;
        }
    }
}
