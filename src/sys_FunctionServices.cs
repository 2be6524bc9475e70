/*
 * Stores and edits menu function rows in sys_FunctionList, where each row belongs to a menu group
 * in sys_MenuGroup through GroupID. The read methods return raw DataSets, or turn rows into
 * sys_FunctionModel objects with ReadDataRow. FunctionExec chooses create, delete or update from a
 * type code and reports the outcome as a message string instead of throwing. Every method builds
 * its own DBHelp, so calls share no state and can run in any order.
 */
using System;
using JYDbUtility;
using System.Collections.Generic;
using System.Data;
using TracerX;

using JYModel;

namespace JYDAL
{
    public class sys_FunctionServices
    {

        #region 表达式

        public DataSet FunctionTable(string Type, int id)
        {
            string sql = "";

            {
                // The LEFT JOIN keeps a function whose GroupID matches no group, with GroupName
                // null. Rows sort by group name, then submenu, then function name, which gives
                // callers a grouped listing.
                sql = @"SELECT B.ID,B.Name AS Name,A.Name AS GroupName,B.SubMenuName,B.GroupID,B.FrmUrl,B.ICO,B.IsAutoLoad,B.Remark,B.CreateDate
	                    FROM sys_FunctionList B LEFT JOIN sys_MenuGroup A 
	                    ON A.ID=B.GroupID
                        ORDER BY GroupName,SubMenuName,Name";
            }

            CDbInParam[] p = {
                                 new CDbInParam("@TYPE",DbType.String,Type),
                                 new CDbInParam("@ID",DbType.Int32,id)
                             };
            return new JYDAL.DBHelp().ExecuteDataSet(sql, p);

        }

        public List<sys_FunctionModel> GetModels(int id)
        {
            List<sys_FunctionModel> models = new List<sys_FunctionModel>();

            string sql = "";

            // Each row whose GroupID equals id becomes one model. The list is empty when nothing
            // matches or when the DataSet has no tables, and it is never null.
            sql = "SELECT * FROM sys_FunctionList WHERE GroupID=@ID";

            CDbInParam[] p = { new CDbInParam("@ID", DbType.Int32, id) };

            DataSet ds = new JYDAL.DBHelp().ExecuteDataSet(sql, p);
            if (ds.Tables.Count > 0)
            {
                DataTable dat = ds.Tables[0];
                foreach (DataRow dr in dat.Rows)
                {
                    sys_FunctionModel model = new sys_FunctionModel();
                    model.ReadDataRow(dr);
                    models.Add(model);
                }
            }

            return models;
        }

        public sys_FunctionModel GetModel(int id)
        {
            string sql = "";

            sql = @"SELECT * FROM sys_FunctionList WHERE ID=@ID";

            {
                CDbInParam[] p = { new CDbInParam("@ID", DbType.Int32, id) };
                DataSet ds = new JYDAL.DBHelp().ExecuteDataSet(sql, p);
                if (ds.Tables.Count > 0)
                {
                    DataTable dat = ds.Tables[0];
                    // The loop returns on its first pass, so only the first matching row is
                    // mapped. Reaching the final null means no row has this ID.
                    foreach (DataRow dr in dat.Rows)
                    {
                        sys_FunctionModel model = new sys_FunctionModel();
                        model.ReadDataRow(dr);
                        return model;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Type "0" creates, "1" deletes and "2" updates. Any other value skips all SQL and returns
        /// the generic error message. One parameter array built from the model is passed to every
        /// statement in the chosen branch.
        /// </summary>
        public string FunctionExec(string Type, sys_FunctionModel model)
        {
            int cnt=0;
            string sql = "";
            CDbInParam[] p = { 
                                       new CDbInParam("@TYPE", DbType.String, Type),
                                       new CDbInParam("@ID", DbType.Int32, model.ID),
                                       new CDbInParam("@Name", DbType.String, model.Name),
                                       new CDbInParam("@GroupID", DbType.Int32,model.GroupID),
                                       new CDbInParam("@SubMenuName", DbType.String,model.SubMenuName),
                                       new CDbInParam("@ICO", DbType.String, model.ICO),
                                       new CDbInParam("@SubMenuName", DbType.String, model.SubMenuName),
                                       new CDbInParam("@IsAutoLoad", DbType.String, model.IsAutoLoad),
                                       new CDbInParam("@FrmUrl", DbType.String, model.FrmUrl),
                                       new CDbInParam("@Remark", DbType.String, model.Remark)
                                   };

            DBHelp dh = new JYDAL.DBHelp();
            // The create path runs two checks before inserting: the parent group must exist, and
            // no function may already have the same Name. Names are compared across the whole
            // table, not within one group, so two groups can't share a function name.
            if (Type == "0")
            {
                sql = "SELECT * FROM sys_MenuGroup WHERE ID=@GroupID";
                 cnt = dh.ExecuteDataTable(sql, p).Rows.Count;
                if (cnt == 0)
                {
                    return "主菜单不存在，不可创建[sys_FunctionList]";
                }
                sql = "SELECT * FROM sys_FunctionList WHERE Name=@Name";
                cnt = dh.ExecuteDataTable(sql, p).Rows.Count;
                if (cnt > 0)
                {
                    return "子菜单已经存在，不可重复[sys_FunctionList]";
                }               
                sql = @"INSERT INTO sys_FunctionList(Name,GroupID,ICO,SubMenuName,IsAutoLoad,FrmUrl,Remark)
	                        VALUES(@Name,@GroupID,@ICO,@SubMenuName,@IsAutoLoad,@FrmUrl,@Remark)";
                // A positive count from ExecuteNonQuery is treated as success. Zero returns the
                // failure message rather than throwing.
                cnt = dh.ExecuteNonQuery(sql, p);
                if (cnt > 0)
                {
                    return "创建成功";
                }
                return "创建失败";
            }
            if (Type == "1")
            {
                sql = "SELECT * FROM sys_FunctionList WHERE ID=@ID";
                cnt = dh.ExecuteDataTable(sql, p).Rows.Count;
                if (cnt == 0)
                {
                    return "子菜单不存在[sys_FunctionList]";
                }                
	
                // Role links in sys_RoleInfo that point at this function are deleted in the same
                // batch, before the function row itself. This keeps role data from referring to a
                // function that no longer exists.
                sql = @"DELETE FROM sys_RoleInfo WHERE FunctionID=@ID;
		                   DELETE FROM sys_FunctionList WHERE ID=@ID;";
                cnt = dh.ExecuteNonQuery(sql, p);
                if (cnt > 0)
                {
                    return "删除成功.";
                }
                return "删除失败";
            }
            if (Type == "2")
            {
                sql = "SELECT * FROM sys_FunctionList WHERE ID=@ID";
                cnt = dh.ExecuteDataTable(sql, p).Rows.Count;
                if (cnt == 0)
                {
                    return "子菜单不存在[sys_FunctionList]";
                }
                // The update only checks that the row exists. It does not confirm that GroupID
                // names an existing group or that the new Name is still unique.
                sql = @"UPDATE sys_FunctionList SET  Name=@Name,GroupID=@GroupID,ICO=@ICO,
                           SubMenuName=@SubMenuName,IsAutoLoad=@IsAutoLoad,FrmUrl=@FrmUrl,Remark=@Remark 		
		                   WHERE ID=@ID";
                cnt = dh.ExecuteNonQuery(sql, p);
                if (cnt > 0)
                {
                    return "修改成功";
                }
                return "修改失败";
            }
            return "处理异常";
        }

        #endregion

    }
}
