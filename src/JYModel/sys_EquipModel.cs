/*
 * One row of sys_Equips: a device, its group, its link settings and its display settings.
 */
using System;
using System.Data;

namespace JYModel
{
    /// <summary>
    /// Holds one device row. ReadDataRow reads each field from a column of the same name, so the
    /// row must carry a column for every field.
    /// </summary>
    public class sys_EquipModel
    {
        public int ID;
        public int GroupID;
        public string Name;
        public int Addr;
        public int Io;
        public int IOMode;
        public int LinkMode;
        public string Serial;
        public string Ip;
        public int Ipport;
        public string Team;
        public double Longitude;
        public double Latitude;
        public int IsTiming;
        public double va;
        public double vb;
        public int vc;
        public string ImageIndexOffLine;
        public string ImageIndexOff;
        public string ImageIndexOn;
        /// <summary>
        /// UNIT is a free string. The tests change it to check that EquipExec "2" rewrites a stored
        /// device.
        /// </summary>
        public string UNIT;
        public string Remark;

        public void ReadDataRow(DataRow dr)
        {
            // Every integer and double column goes through Convert, which throws on DBNull, so
            // each numeric column must hold a value.
            ID = Convert.ToInt32(dr["ID"]);
            GroupID = Convert.ToInt32(dr["GroupID"]);
            // String columns use the as cast. DBNull, or a value stored as some other type, comes
            // back as null instead of throwing.
            Name = dr["Name"] as string;
            Addr = Convert.ToInt32(dr["Addr"]);
            Io = Convert.ToInt32(dr["Io"]);
            IOMode = Convert.ToInt32(dr["IOMode"]);
            LinkMode = Convert.ToInt32(dr["LinkMode"]);
            Serial = dr["Serial"] as string;
            Ip = dr["Ip"] as string;
            Ipport = Convert.ToInt32(dr["Ipport"]);
            Team = dr["Team"] as string;
            Longitude = Convert.ToDouble(dr["Longitude"]);
            Latitude = Convert.ToDouble(dr["Latitude"]);
            IsTiming = Convert.ToInt32(dr["IsTiming"]);
            va = Convert.ToDouble(dr["va"]);
            vb = Convert.ToDouble(dr["vb"]);
            vc = Convert.ToInt32(dr["vc"]);
            ImageIndexOffLine = dr["ImageIndexOffLine"] as string;
            ImageIndexOff = dr["ImageIndexOff"] as string;
            ImageIndexOn = dr["ImageIndexOn"] as string;
            UNIT = dr["UNIT"] as string;
            Remark = dr["Remark"] as string;
        }
    }
}
