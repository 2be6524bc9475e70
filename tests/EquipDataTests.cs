/*
 * Tests sys_EquipDataServices on two devices in two groups. The constructor makes them, so their
 * IDs are 1 and 2. The tests check which tables each InsertDataExec level reaches. They also check
 * how DataLastExec, DataCalc and EquipDataTimeExec pick rows by device, by group, by latest row or
 * by time range.
 */
using System;
using System.Data;
using System.Linq;
using JYModel;
using Xunit;

namespace JYDAL.Tests
{
    public class EquipDataTests : DbTest
    {
        private readonly sys_EquipDataServices data = new sys_EquipDataServices();
        private static readonly DateTime T0 = new DateTime(2026, 5, 1, 8, 0, 0);

        public EquipDataTests()
        {
            new sys_EquipGroupService().EquipGroupExec("0", new sys_EquipGroupModel { Name = "G1" });
            new sys_EquipGroupService().EquipGroupExec("0", new sys_EquipGroupModel { Name = "G2" });
            new sys_EquipServices().EquipExec("0", new sys_EquipModel { GroupID = 1, Name = "E1" });
            new sys_EquipServices().EquipExec("0", new sys_EquipModel { GroupID = 2, Name = "E2" });
        }

        private string Insert(int level, int equipId, double value, DateTime at)
        {
            return data.InsertDataExec(level, new sys_EquipDataModel { Equipid = equipId, DIDO = true, AIAO = value, CreateDate = at });
        }

        private static int[] Counts(DataSet ds)
        {
            return ds.Tables.Cast<DataTable>().Select(t => t.Rows.Count).ToArray();
        }

        [Fact]
        public void InsertDataExecCascadesByLevelAndKeepsOneCurrentRow()
        {
            // Level 3 fills the hour, ten-minute, minute and raw history tables and leaves year,
            // month and day empty.
            Assert.Equal("创建成功", Insert(3, 1, 1.5, T0));
            // year, month, day, hour, ten-minute, minute, raw history
            Assert.Equal(new[] { 0, 0, 0, 1, 1, 1, 1 }, Counts(data.DataCalc("", 1)));
            // Level 7 adds no year, month or day row either. The checks below show that it
            // replaced the current row.
            Insert(7, 1, 2.5, T0.AddHours(1));
            Assert.Equal(new[] { 0, 0, 0, 1, 1, 1, 1 }, Counts(data.DataCalc("", 1)));
            // Level 11 is refused with the error message and leaves the current row at 2.5.
            Assert.Equal("处理异常", Insert(11, 1, 3.5, T0.AddHours(2)));
            // Level 0 fills all seven tables, as the counts for device 2 show.
            Insert(0, 2, 4.5, T0);

            DataRow now = data.DataLastExec("Equip", 1).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(2.5, now["AIAO"]);
            // SQLite hands the stored bool back as the integer 1.
            Assert.Equal(1L, now["DIDO"]);
            Assert.Equal(T0.AddHours(1), now["CreateDate"]);
            Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1 }, Counts(data.DataCalc("", 2)));
        }

        [Fact]
        public void DataLastExecSelectsByDeviceGroupOrAll()
        {
            Insert(10, 1, 1.5, T0);
            Insert(10, 2, 2.5, T0);
            Assert.Equal(2.5, data.DataLastExec("Group", 2).Tables[0].Rows.Cast<DataRow>().Single()["AIAO"]);
            Assert.Equal(2, data.DataLastExec("All", 0).Tables[0].Rows.Count);
            // An unknown selector gives null, not an empty set.
            Assert.Null(data.DataLastExec("Nobody", 1));
        }

        [Fact]
        public void DataCalcReturnsTheLatestOrTheRowsSinceATime()
        {
            for (int i = 0; i < 3; i++)
                Insert(0, 1, i, T0.AddHours(i));
            // Without a time, each table keeps only its latest row. So raw history, which is table
            // 6, shows the third reading.
            Assert.Equal(2.0, data.DataCalc("", 1).Tables[6].Rows[0]["AIAO"]);

            // From T0 plus 30 minutes, four tables come back, and each holds the two later
            // readings.
            DataSet since = data.DataCalc("", 1, T0.AddMinutes(30));
            Assert.Equal(new[] { 2, 2, 2, 2 }, Counts(since));
            Assert.Equal(new object[] { 1.0, 2.0 }, since.Tables[3].Rows.Cast<DataRow>().Select(r => r["AIAO"]).ToArray());
        }

        [Fact]
        public void EquipDataTimeExecReadsEachLevelBetweenTwoTimes()
        {
            for (int i = 0; i < 3; i++)
                Insert(0, 1, i, T0.AddHours(i));
            foreach (string level in new[] { "All", "Minuter", "10Minuter", "Hour", "Day", "Month", "Year" })
            {
                // Each level returns the readings at both ends of the range, so the start and the
                // end are both included. "Week" is not a level and yields null.
                DataTable rows = data.EquipDataTimeExec(level, 1, T0.AddHours(1), T0.AddHours(2)).Tables[0];
                Assert.Equal(new object[] { 1.0, 2.0 }, rows.Rows.Cast<DataRow>().Select(r => r["AIAO"]).ToArray());
            }
            Assert.Null(data.EquipDataTimeExec("Week", 1, T0, T0));
        }
    }
}
