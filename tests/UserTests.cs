/*
 * Tests sys_UserServices on a fresh file per test. It covers create, update and delete through
 * UserExec with their name checks, and the ID and name checks in ChangePassword. It also covers
 * the name and user tables, and the four tables of UserDataSet, which link devices to groups.
 */
using System.Data;
using System.Linq;
using JYModel;
using Xunit;

namespace JYDAL.Tests
{
    public class UserTests : DbTest
    {
        private readonly sys_UserServices users = new sys_UserServices();

        private static sys_UserModel User(string name)
        {
            return new sys_UserModel { Name = name, UserPassword = "pw", IsEnabled = "1", Authority = 2, Remark = "r" };
        }

        [Fact]
        public void UserExecCreatesUpdatesDeletesAndRefusesTakenNames()
        {
            Assert.Equal("创建成功", users.UserExec("0", User("ann")));
            // A taken name is refused on create. On update it is refused unless it is the user's
            // own name.
            Assert.Equal("名称已被占用[sys_UserInfo]", users.UserExec("0", User("ann")));
            users.UserExec("0", User("bob"));

            sys_UserModel bob = users.GetModels(0).Single(u => u.Name == "bob");
            Assert.Equal(new object[] { "pw", "1", 2, "r" }, new object[] { bob.UserPassword, bob.IsEnabled, bob.Authority, bob.Remark });
            bob.Name = "ann";
            Assert.Equal("名称已被占用[sys_Users]", users.UserExec("2", bob));
            bob.Name = "bob";
            bob.Authority = 5;
            Assert.Equal("修改成功", users.UserExec("2", bob));
            Assert.Equal(5, users.GetModel(bob.ID).Authority);

            Assert.Equal("删除成功.", users.UserExec("1", bob));
            // Deleting a user who is already gone gives a not-found message that starts with NG.
            // An unknown action gives the error message.
            Assert.Equal("NG,用户不存在[sys_UserInfo]", users.UserExec("1", bob));
            Assert.Null(users.GetModel(bob.ID));
            Assert.Equal("处理异常", users.UserExec("9", bob));
        }

        [Fact]
        public void ChangePasswordChecksUserAndName()
        {
            users.UserExec("0", User("ann"));
            users.UserExec("0", User("bob"));
            int bob = users.GetModels(0).Single(u => u.Name == "bob").ID;

            Assert.Equal("用户名不存在，更新失败[sys_Users]", users.ChangePassword(99, "x", "new"));
            // ChangePassword also renames. A name held by another user is refused, and a free name
            // is stored together with the new password.
            Assert.Equal("用户名重复[sys_Users]", users.ChangePassword(bob, "ann", "new"));
            Assert.Equal("修改成功", users.ChangePassword(bob, "robert", "new"));
            Assert.Equal("new", users.GetModel(bob).UserPassword);
            Assert.Equal("robert", users.UserNameTable("0", "robert").Rows[0]["Name"]);
            // UserNameTable "0" finds the user by name, while "1" gives null instead of a table.
            Assert.Null(users.UserNameTable("1", "robert"));
            Assert.Equal(2, users.UserTable("0", 0).Rows.Count);
        }

        [Fact]
        public void UserDataSetBuildsTheDeviceTree()
        {
            Sql("INSERT INTO sys_UserGroup(ID, Name) VALUES(2, 'Operators')");
            new sys_EquipGroupService().EquipGroupExec("0", new sys_EquipGroupModel { Name = "G" });
            new sys_EquipServices().EquipExec("0", new sys_EquipModel { GroupID = 1, Name = "E" });

            DataSet ds = users.UserDataSet("A", 0);
            Assert.Equal(4, ds.Tables.Count);
            Assert.Equal(2, ds.Tables[0].Rows.Count);
            // Table 3 links each device to its group through a KeyField of Ele_ plus the device ID
            // and a ParentField of group_ plus the group ID.
            DataRow device = ds.Tables[3].Select("KeyField = 'Ele_1'").Single();
            Assert.Equal("group_1", device["ParentField"]);
        }
    }
}
