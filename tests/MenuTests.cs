/*
 * Tests menu groups, their functions and role grants, each on a fresh file where IDs start at 1. A
 * menu group needs a unique name, and it can only be deleted once no functions are left under it.
 * A function needs an existing group and a name that is not yet taken. Deleting a function leaves
 * sys_RoleINfo empty. Roles are granted with update, listed in several forms by RoleTable, and
 * revoked with delete.
 */
using System.Data;
using System.Linq;
using JYModel;
using Xunit;

namespace JYDAL.Tests
{
    public class MenuTests : DbTest
    {
        private readonly sys_MenuGroupServices menus = new sys_MenuGroupServices();
        private readonly sys_FunctionServices functions = new sys_FunctionServices();

        private sys_FunctionModel Function(int groupId, string name)
        {
            return new sys_FunctionModel { GroupID = groupId, Name = name, SubMenuName = "Sub", ICO = "f.ico", IsAutoLoad = "0", FrmUrl = "/f", Remark = "r" };
        }

        [Fact]
        public void MenuGroupExecChecksNamesAndEmptiness()
        {
            Assert.Equal("创建成功", menus.MenuGroupExec("0", new sys_MenuGroupModel { Name = "Setup", ICO = "s.ico" }));
            Assert.Equal("主菜单已经存在，不可重复[sys_MenuGroup]", menus.MenuGroupExec("0", new sys_MenuGroupModel { Name = "Setup" }));
            sys_MenuGroupModel group = menus.GetModels(0).Single();
            Assert.Equal("s.ico", group.ICO);

            group.Remark = "changed";
            Assert.Equal("修改成功", menus.MenuGroupExec("2", group));
            Assert.Equal("changed", menus.GetModel(group.ID).Remark);
            // Updating ID 99, which does not exist, is refused with a message.
            Assert.Equal("主菜单不存在，删除失败[sys_MenuGroup]", menus.MenuGroupExec("2", new sys_MenuGroupModel { ID = 99 }));

            functions.FunctionExec("0", Function(group.ID, "Users"));
            // A group with a function under it cannot be deleted. Once the function is gone, the
            // group can be deleted, and a repeat delete reports that it is missing.
            Assert.Equal("子菜单非空[sys_UserGroup]", menus.MenuGroupExec("1", group));
            functions.FunctionExec("1", functions.GetModels(group.ID).Single());
            Assert.Equal("删除成功.", menus.MenuGroupExec("1", group));
            Assert.Equal("主菜单不存在，删除失败[sys_EquipGroup]", menus.MenuGroupExec("1", group));
            Assert.Empty(menus.MenuGroupTable("0", 0).Tables[0].Rows);
        }

        [Fact]
        public void FunctionExecCreatesUpdatesAndDeletesWithItsRoles()
        {
            // Before any menu group exists, creating a function for group 1 is refused.
            Assert.Equal("主菜单不存在，不可创建[sys_FunctionList]", functions.FunctionExec("0", Function(1, "Users")));
            menus.MenuGroupExec("0", new sys_MenuGroupModel { Name = "Setup" });
            Assert.Equal("创建成功", functions.FunctionExec("0", Function(1, "Users")));
            Assert.Equal("子菜单已经存在，不可重复[sys_FunctionList]", functions.FunctionExec("0", Function(1, "Users")));

            sys_FunctionModel f = functions.GetModels(1).Single();
            Assert.Equal(new object[] { 1, "Sub", "f.ico", "0", "/f", "r" }, new object[] { f.GroupID, f.SubMenuName, f.ICO, f.IsAutoLoad, f.FrmUrl, f.Remark });
            f.FrmUrl = "/users";
            Assert.Equal("修改成功", functions.FunctionExec("2", f));
            Assert.Equal("/users", functions.GetModel(f.ID).FrmUrl);
            DataRow row = functions.FunctionTable("0", 0).Tables[0].Rows[0];
            // Rows from FunctionTable carry the name of the owning group in GroupName.
            Assert.Equal("Setup", row["GroupName"]);

            // Grants f to authority 7 before the delete. After the delete, sys_RoleINfo holds no
            // rows.
            new sys_RoleServices().RoleExec("2", 7, f.ID);
            Assert.Equal("删除成功.", functions.FunctionExec("1", f));
            Assert.Null(functions.GetModel(f.ID));
            Assert.Empty(new DBHelp().ExecuteDataTable("SELECT * FROM sys_RoleINfo", null).Rows);
            // Deleting or updating a function that no longer exists gives the same not-found
            // message.
            Assert.Equal("子菜单不存在[sys_FunctionList]", functions.FunctionExec("1", f));
            Assert.Equal("子菜单不存在[sys_FunctionList]", functions.FunctionExec("2", f));
        }

        [Fact]
        public void RolesGrantListAndRevokeFunctions()
        {
            Sql("INSERT INTO sys_UserAuthority(Authority, AuthorityName) VALUES(1, 'Admin')");
            menus.MenuGroupExec("0", new sys_MenuGroupModel { Name = "Setup" });
            functions.FunctionExec("0", Function(1, "Users"));
            sys_RoleServices roles = new sys_RoleServices();

            // RoleExec "0" fails while "2" grants, and granting the same pair twice still
            // succeeds. A negative authority gives the error message.
            Assert.Equal("创建失败", roles.RoleExec("0", 3, 1));
            Assert.Equal("修改成功", roles.RoleExec("2", 3, 1));
            Assert.Equal("修改成功", roles.RoleExec("2", 3, 1));
            Assert.Equal("处理异常", roles.RoleExec("2", -1, 1));

            // RoleTable "1" lists the grants of authority 3 with their menu and function names.
            // "A" puts the authority named Admin in table 0 and KeyField values m_1 and m__1 in
            // table 1. "B" returns FunctionID as a SQLite integer.
            DataRow granted = Assert.Single(roles.RoleTable("1", 3).Tables[0].Rows.Cast<DataRow>());
            Assert.Equal(new object[] { "Setup", "Users" }, new[] { granted["MenuGroupName"], granted["FunctionName"] });
            DataSet all = roles.RoleTable("A", 0);
            Assert.Equal("Admin", all.Tables[0].Rows[0]["Name"]);
            Assert.Equal(new object[] { "m_1", "m__1" }, all.Tables[1].Rows.Cast<DataRow>().Select(r => r["KeyField"]).ToArray());
            Assert.Equal(1L, roles.RoleTable("B", 3).Tables[0].Rows[0]["FunctionID"]);

            // Deleting with function ID 0 succeeds once for authority 3, and a second time it
            // fails.
            Assert.Equal("删除成功.", roles.RoleExec("1", 3, 0));
            Assert.Equal("删除失败", roles.RoleExec("1", 3, 0));
        }
    }
}
