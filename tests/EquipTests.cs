/*
 * Tests the group, device and timing services together, with a fresh file per test where IDs run
 * from 1 in the order rows are created. The first argument of each Exec call picks the action: "0"
 * creates, "2" updates and "1" deletes, and an unknown action such as "9" gives an error message.
 * A group needs a unique name, and it can only be deleted when no devices are left in it. A device
 * needs an existing group, and its timing plans go with it when it is deleted. A plan needs an
 * existing device.
 */
using System;
using System.Data;
using System.Linq;
using JYModel;
using Xunit;

namespace JYDAL.Tests
{
    public class EquipTests : DbTest
    {
        private readonly sys_EquipGroupService groups = new sys_EquipGroupService();
        private readonly sys_EquipServices equips = new sys_EquipServices();
        private readonly sys_EquipTimingServices timings = new sys_EquipTimingServices();

        private static sys_EquipModel Equip(int groupId, string name, string team)
        {
            return new sys_EquipModel
            {
                GroupID = groupId, Name = name, Addr = 3, Io = 1, IOMode = 2, LinkMode = 1, Serial = "COM1", Ip = "127.0.0.1", Ipport = 502,
                Team = team, Longitude = 120.5, Latitude = 30.25, IsTiming = 1, va = 1.5, vb = 2.5, vc = 7,
                ImageIndexOffLine = "0", ImageIndexOff = "1", ImageIndexOn = "2", UNIT = "kW", Remark = "r"
            };
        }

        private static sys_EquipTimingModel Timing(int equipId)
        {
            return new sys_EquipTimingModel
            {
                EquipID = equipId, WorkMode = 1, BeginTime = new DateTime(2026, 3, 1), EndTime = new DateTime(2026, 9, 30),
                Week = new[] { 1, 1, 1, 1, 1, 0, 0 }, DOTime = new[] { 480, 720, 780, 1080 }, DOState = new[] { 1, 0, 1, 0 }, Remark = "r"
            };
        }

        [Fact]
        public void EquipGroupExecChecksNamesAndDevices()
        {
            Assert.Equal("创建成功", groups.EquipGroupExec("0", new sys_EquipGroupModel { Name = "A", Remark = "r" }));
            Assert.Equal("名称已被占用[sys_EquipGroup]", groups.EquipGroupExec("0", new sys_EquipGroupModel { Name = "A" }));
            groups.EquipGroupExec("0", new sys_EquipGroupModel { Name = "B" });
            sys_EquipGroupModel b = groups.GetModels(0).Single(g => g.Name == "B");

            // Saving B with its own unchanged name succeeds, so the name check skips the row
            // itself. Renaming B to A is refused.
            Assert.Equal("修改成功", groups.EquipGroupExec("2", b));
            b.Name = "A";
            Assert.Equal("名称已被占用[sys_EquipGroup]", groups.EquipGroupExec("2", b));
            // GetModel(1) is group A, which still has the Remark it was created with.
            Assert.Equal("r", groups.GetModel(1).Remark);

            equips.EquipExec("0", Equip(b.ID, "E", "X"));
            // Deleting B fails while a device still points at it. Deleting A, which has no
            // devices, succeeds. A second delete of ID 1 reports that the group is missing.
            Assert.Equal("本设备组下设备非空[sys_WaterEquips]", groups.EquipGroupExec("1", b));
            Assert.Equal("删除成功.", groups.EquipGroupExec("1", groups.GetModel(1)));
            Assert.Equal("设备组不存在，删除失败[sys_EquipGroup]", groups.EquipGroupExec("1", new sys_EquipGroupModel { ID = 1 }));
            Assert.Null(groups.GetModel(1));
            Assert.Single(groups.EquipGroupTable("0", 0).Tables[0].Rows.Cast<DataRow>());
        }

        [Fact]
        public void EquipExecCreatesReadsUpdatesAndDeletesWithItsTimings()
        {
            Assert.Equal("设备类型不存在[sys_Equips]", equips.EquipExec("0", Equip(1, "E1", "X")));
            groups.EquipGroupExec("0", new sys_EquipGroupModel { Name = "G" });
            Assert.Equal("创建成功", equips.EquipExec("0", Equip(1, "E1", "X")));
            equips.EquipExec("0", Equip(1, "E2", "X"));
            equips.EquipExec("0", Equip(1, "E3", "Y"));

            sys_EquipModel e = equips.GetEquipModel(1);
            // Every field that Equip sets comes back unchanged through GetEquipModel, so each
            // column is stored and read under its own name.
            Assert.Equal(new object[] { 1, "E1", 3, 1, 2, 1, "COM1", "127.0.0.1", 502, "X", 120.5, 30.25, 1, 1.5, 2.5, 7, "0", "1", "2", "kW", "r" },
                new object[] { e.GroupID, e.Name, e.Addr, e.Io, e.IOMode, e.LinkMode, e.Serial, e.Ip, e.Ipport, e.Team, e.Longitude, e.Latitude,
                    e.IsTiming, e.va, e.vb, e.vc, e.ImageIndexOffLine, e.ImageIndexOff, e.ImageIndexOn, e.UNIT, e.Remark });
            Assert.Equal(3, equips.GetEquipModels(1).Count);
            // EquipTable "1" returns only the ID and Name columns, while "0" lists all three
            // devices. EquipTeamTable(1) gives 2 rows for devices whose teams are X, X and Y.
            Assert.Equal(new[] { "ID", "Name" }, equips.EquipTable("1", 0).Tables[0].Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(3, equips.EquipTable("0", 0).Tables[0].Rows.Count);
            Assert.Equal(2, equips.EquipTeamTable(1).Tables[0].Rows.Count);

            e.UNIT = "MW";
            Assert.Equal("修改成功", equips.EquipExec("2", e));
            Assert.Equal("MW", equips.GetEquipModel(1).UNIT);
            e.GroupID = 9;
            // Moving the device to group 9, which does not exist, is refused on update just as it
            // is on create.
            Assert.Equal("设备类型不存在[sys_Equips]", equips.EquipExec("2", e));

            timings.EquipTimingExec("0", Timing(1));
            // Deleting the device also takes its timing plan, since no plans are left afterwards.
            // A repeated delete reports that the ID is missing.
            Assert.Equal("删除成功.", equips.EquipExec("1", e));
            Assert.Null(equips.GetEquipModel(1));
            Assert.Empty(timings.GetEquipTimingModel("0", 0));
            Assert.Equal("设备ID不存在[sys_Equip]", equips.EquipExec("1", e));
        }

        [Fact]
        public void EquipTimingExecStoresThePlan()
        {
            Assert.Equal("设备不存在[sys_Equips]", timings.EquipTimingExec("0", Timing(1)));
            groups.EquipGroupExec("0", new sys_EquipGroupModel { Name = "G" });
            equips.EquipExec("0", Equip(1, "E1", "X"));
            equips.EquipExec("0", Equip(1, "E2", "X"));
            Assert.Equal("创建成功", timings.EquipTimingExec("0", Timing(1)));
            timings.EquipTimingExec("0", Timing(2));

            // BeginTime, EndTime and the three arrays all come back as written, element by
            // element.
            sys_EquipTimingModel t = timings.GetEquipTimingModel("1", 2).Single();
            Assert.Equal(new DateTime(2026, 3, 1), t.BeginTime);
            Assert.Equal(new DateTime(2026, 9, 30), t.EndTime);
            Assert.Equal(new[] { 1, 1, 1, 1, 1, 0, 0 }, t.Week);
            Assert.Equal(new[] { 480, 720, 780, 1080 }, t.DOTime);
            Assert.Equal(new[] { 1, 0, 1, 0 }, t.DOState);
            Assert.Equal(2, timings.GetEquipTimingModel("0", 0).Count);
            Assert.Equal(2, timings.EquipTimingTable("0", 0).Tables[0].Rows.Count);
            Assert.Single(timings.EquipTimingTable("1", 1).Tables[0].Rows.Cast<DataRow>());

            t.DOState[3] = 1;
            // Changing DOState[3] and updating writes the array back. Pointing the plan at device
            // 9 is refused.
            Assert.Equal("修改成功", timings.EquipTimingExec("2", t));
            Assert.Equal(1, timings.GetEquipTimingModel("2", t.ID).Single().DOState[3]);
            t.EquipID = 9;
            Assert.Equal("设备不存在[sys_Equips]", timings.EquipTimingExec("2", t));

            // A second delete of the same plan returns a failure message instead of throwing. The
            // unknown action "9" gives the error message.
            Assert.Equal("删除成功.", timings.EquipTimingExec("1", t));
            Assert.Equal("删除失败", timings.EquipTimingExec("1", t));
            Assert.Equal("处理异常", timings.EquipTimingExec("9", t));
        }
    }
}
