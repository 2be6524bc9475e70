/*
 * Stores and edits the top-level menu groups in sys_MenuGroup, which sys_FunctionList rows point
 * to through GroupID. MenuGroupTable and GetModels return group rows, and GetModel maps a single
 * row or returns null. MenuGroupExec chooses create, delete or update from a type code and returns
 * a message string. A delete is refused while any function still belongs to the group, so function
 * rows never lose their parent through this class.
 */
using System;
using JYDbUtility;
using System.Collections.Generic;
using System.Data;
using JYModel;

namespace JYDAL
{
    public class sys_MenuGroupServices
    {

        #region 表达式

        public DataSet MenuGroupTable(string Type, int id)
        {
            string sql = "";
            // Type "0" selects every group row with all columns.
            if (Type == "0")
            {
                sql = @"SELECT * FROM sys_MenuGroup";

            }

            CDbInParam[] p = {
                                 new CDbInParam("@TYPE",DbType.String,Type),
                                 new CDbInParam("@ID",DbType.Int32,id)
                             };
            return new JYDAL.DBHelp().ExecuteDataSet(sql, p);

        }

        public List<sys_MenuGroupModel> GetModels(int id)
        {
            List<sys_MenuGroupModel> models = new List<sys_MenuGroupModel>();

            
            string sql = "";
            
            // There is no WHERE clause, so every group becomes a model, in whatever order the
            // database returns them. The list is empty when no tables come back.
            sql = "SELECT * FROM sys_MenuGroup";
               
                
            CDbInParam[] p = { new CDbInParam("@ID", DbType.Int32, id)
                         };

            DataSet ds = new JYDAL.DBHelp().ExecuteDataSet(sql, p);
            if (ds.Tables.Count > 0)
            {
                DataTable dat = ds.Tables[0];
                foreach (DataRow dr in dat.Rows)
                {
                    sys_MenuGroupModel model = new sys_MenuGroupModel();                  
                    model.ReadDataRow(dr);
                    models.Add(model);
                }
            }
          
            return models;
        }

        public sys_MenuGroupModel GetModel(int id)
        {
            string sql = "";

            sql = @"SELECT * FROM sys_MenuGroup WHERE ID=@ID";

                {
                    CDbInParam[] p = { new CDbInParam("@ID", DbType.Int32, id)
                     };
                    DataSet ds = new JYDAL.DBHelp().ExecuteDataSet(sql, p);
                    if (ds.Tables.Count > 0)
                    {
                        DataTable dat = ds.Tables[0];
                        // Only the first row is mapped and returned. Falling through to null means
                        // no group has this ID.
                        foreach (DataRow dr in dat.Rows)
                        {
                            sys_MenuGroupModel model = new sys_MenuGroupModel();
                            model.ReadDataRow(dr);                           
                            return model;
                        }
                    }
                }            
            return null;
        }

        public string MenuGroupExec(string Type, sys_MenuGroupModel model)
        {
            int cnt=0;
            string sql = " ";
            CDbInParam[] p = { 
                                 new CDbInParam("@TYPE", DbType.String, Type),
                                 new CDbInParam("@ID", DbType.Int32, model.ID),
                                 new CDbInParam("@Name", DbType.String, model.Name),
                                 new CDbInParam("@Remark", DbType.String, model.Remark),
                                 new CDbInParam("@ICO", DbType.String, model.ICO)
                             };

            DBHelp dh = new JYDAL.DBHelp();

            // A new group is refused if any group already has the same Name. The INSERT lists no
            // ID column, so the database assigns the new row's ID.
            if (Type == "0")
            {
                sql = "SELECT * FROM sys_MenuGroup WHERE Name=@Name";
                cnt = dh.ExecuteDataTable(sql, p).Rows.Count;
                if (cnt > 0)
                {
                    return "主菜单已经存在，不可重复[sys_MenuGroup]";
                }
                sql = @"INSERT INTO sys_MenuGroup(Name,Remark,ICO)
	                       VALUES(@Name,@Remark,@ICO)";
                cnt = dh.ExecuteNonQuery(sql, p);
                if (cnt > 0)
                {
                    return "创建成功";
                }
                return "创建失败";
            }
            if (Type == "1")
            {
                sql = "SELECT * FROM sys_MenuGroup WHERE ID=@ID";
                cnt = dh.ExecuteDataTable(sql, p).Rows.Count;
                if (cnt == 0)
                {
                    return "主菜单不存在，删除失败[sys_EquipGroup]";
                }

                // A group that still has functions is not deleted. Its functions must be removed
                // or moved to another group first, otherwise they would point at a missing group.
                sql = "SELECT * FROM sys_FunctionList WHERE GroupID=@ID";
                cnt = dh.ExecuteDataTable(sql, p).Rows.Count;
                if (cnt > 0)
                {
                    return "子菜单非空[sys_UserGroup]";
                }
                sql = "DELETE FROM sys_MenuGroup WHERE ID=@ID";
                cnt = dh.ExecuteNonQuery(sql, p);
                if (cnt > 0)
                {
                    return "删除成功.";
                }
                return "删除失败";
            }
            if (Type == "2")
            {
                sql = "SELECT * FROM sys_MenuGroup WHERE ID=@ID";
                cnt = dh.ExecuteDataTable(sql, p).Rows.Count;
                if (cnt == 0)
                {
                    return "主菜单不存在，删除失败[sys_MenuGroup]";
                }
                // Only the group's existence is checked before the update. Renaming it to a Name
                // that another group already uses is not rejected here.
                sql = @"UPDATE sys_MenuGroup SET Name=@Name,Remark=@Remark,ICO=@ICO WHERE ID=@ID";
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
