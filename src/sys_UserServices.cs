/*
 * Manages user accounts in sys_Users: listing, lookup by ID or by name, create, delete and update
 * chosen by a type code, and a combined name and password change. It also builds a multi-result
 * DataSet that describes a tree of a user group, equipment groups and equipment items. Each call
 * builds its own DBHelp, so no state is shared. Results come back as DataTables, DataSets, models
 * filled by ReadDataRow, or status message strings.
 */
using System;
using JYDbUtility;
using System.Collections.Generic;
using System.Data;
using JYModel;

namespace JYDAL
{
    public class sys_UserServices
    {

        #region 表达式

        public DataTable UserTable(string Type,int UserID)
        {
            string sql = "";
            // Type "0" returns every user row with all columns.
            if (Type == "0")
            {

                sql = @"SELECT * FROM  sys_Users " ;

            }
            CDbInParam[] p = {
                                 new CDbInParam("@Type",DbType.String,Type),
                                 new CDbInParam("@UserID",DbType.Int32,UserID)
                             };
            return new JYDAL.DBHelp().ExecuteDataTable(sql, p);

        }

        public List<sys_UserModel> GetModels(int id)
        {
            List<sys_UserModel> models = new List<sys_UserModel>();

            string sql = "";

            // The query has no filter, so every user becomes one model. The list is empty when no
            // tables are returned.
            sql = "SELECT * FROM sys_Users";

            CDbInParam[] p = { new CDbInParam("@ID", DbType.Int32, id) };

            DataSet ds = new JYDAL.DBHelp().ExecuteDataSet(sql, p);
            if (ds.Tables.Count > 0)
            {
                DataTable dat = ds.Tables[0];
                foreach (DataRow dr in dat.Rows)
                {
                    sys_UserModel model = new sys_UserModel();
                    model.ReadDataRow(dr);
                    models.Add(model);
                }
            }
            return models;
        }

        public sys_UserModel GetModel(int id)
        {
            string sql = "";

            sql = @"SELECT * FROM sys_Users WHERE ID=@ID";

            {
                CDbInParam[] p = { new CDbInParam("@ID", DbType.Int32, id) };
                DataSet ds = new JYDAL.DBHelp().ExecuteDataSet(sql, p);
                if (ds.Tables.Count > 0)
                {
                    DataTable dat = ds.Tables[0];
                    // The loop returns on its first row, so at most one user is mapped. null means
                    // the ID was not found.
                    foreach (DataRow dr in dat.Rows)
                    {
                        sys_UserModel model = new sys_UserModel();
                        model.ReadDataRow(dr);                        
                        return model;
                    }
                }
            }

            return null;

        }

        public string UserExec(string Type, sys_UserModel model)
        {
            int cnt=0;
            string sql = " ";
           CDbInParam[] p = { 
                               new CDbInParam("@Type", DbType.String,Type),
                               new CDbInParam("@ID", DbType.Int32,model.ID),
                               new CDbInParam("@Name",DbType.String,model.Name),
                               new CDbInParam("@UserPassword", DbType.String,model.UserPassword),
                               new CDbInParam("@IsEnabled", DbType.String,model.IsEnabled),
                               new CDbInParam("@Authority", DbType.Int32,model.Authority),
                               new CDbInParam("@Remark", DbType.String, model.Remark)
                            };

            DBHelp dh = new JYDAL.DBHelp();
            // A new user is refused if the Name already exists. Otherwise the name, password,
            // enabled flag, authority and remark are inserted, and the ID is left for the database
            // to assign.
            if (Type == "0")
            {
                sql = "SELECT * FROM sys_Users WHERE Name=@Name";
                cnt = dh.ExecuteDataTable(sql, p).Rows.Count;
                if (cnt > 0)
                {
                    return "名称已被占用[sys_UserInfo]";
                }
                sql = @"INSERT INTO sys_Users(Name,UserPassword,IsEnabled,Authority,Remark)
	                        VALUES(@Name,@UserPassword,@IsEnabled,@Authority,@Remark)
	                        ";

                cnt = dh.ExecuteNonQuery(sql, p);
                if (cnt > 0)
                {
                    return "创建成功";
                }
                return "创建失败";
            }
            if (Type == "1")
            {
                // An existence check comes before the delete, so an unknown ID gets its own
                // not-found message instead of the generic delete failure.
                sql = "SELECT * FROM sys_Users WHERE ID=@ID";
                cnt = dh.ExecuteDataTable(sql, p).Rows.Count;
                if (cnt == 0)
                {
                    return "NG,用户不存在[sys_UserInfo]";
                }                
                sql = @"DELETE FROM sys_Users WHERE ID=@ID";
                cnt = dh.ExecuteNonQuery(sql, p);
                if (cnt > 0)
                {
                    return "删除成功.";
                }
                return "删除失败";
            }
            if (Type == "2")
            {
                // Rows with the user's own ID are excluded from the name check, so keeping the
                // current name passes. For example, user 5 renaming to a name held by user 8 finds
                // that row and is refused. An unknown ID passes this check, and the update then
                // changes 0 rows and returns the failure message.
                sql = "SELECT * FROM sys_Users WHERE Name=@Name AND ID<>@ID";
                cnt = dh.ExecuteDataTable(sql, p).Rows.Count;
                if (cnt > 0)
                {
                    return "名称已被占用[sys_Users]";
                }
                sql = @"UPDATE sys_Users 	SET  
		                    Name=@Name,	
		                    UserPassword=@UserPassword,	
		                    IsEnabled=@IsEnabled,	
                            Authority=@Authority,
                            Remark=@Remark 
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


        /// <summary>
        /// Changing a password also rewrites the name. The steps run in order: the ID must exist,
        /// then the name must not belong to another user, then both columns are updated. The first
        /// check that fails stops the method and returns its message.
        /// </summary>
        public string ChangePassword(int ID,string UserName,string pwd)
        {
            int cnt=0;
            string sql = " ";
           CDbInParam[] p = { 
                               new CDbInParam("@ID", DbType.Int32,ID),
                               new CDbInParam("@Name",DbType.String,UserName),
                               new CDbInParam("@UserPassword", DbType.String,pwd)
                              
                            };

            DBHelp dh = new JYDAL.DBHelp();
          
           
                sql = "SELECT * FROM sys_Users WHERE ID=@ID";
                cnt = dh.ExecuteDataTable(sql, p).Rows.Count;
                if (cnt == 0)
                {
                    return "用户名不存在，更新失败[sys_Users]";
                }
                sql = "SELECT * FROM sys_Users WHERE Name=@Name AND ID<>@ID";
                cnt = dh.ExecuteDataTable(sql, p).Rows.Count;
                if (cnt > 0)
                {
                    return "用户名重复[sys_Users]";
                }
                sql = @"UPDATE SYS_Users SET UserPassword=@UserPassword,Name=@Name WHERE ID=@ID";

                cnt = dh.ExecuteNonQuery(sql, p);
                if (cnt > 0)
                {
                    return "修改成功";
                }
                return "修改失败";           
        }



        public DataTable UserNameTable(string Type, string UserName)
        {
            
            string sql = "";
            // Only type "0" runs a query. Any other type returns null instead of an empty table,
            // so callers must check for null before reading Rows.
            if (Type == "0")
            {

                sql = @"SELECT  * FROM  sys_Users WHERE Name=@UserName" ;

                CDbInParam[] p = {
                                     new CDbInParam("@UserName",DbType.String,UserName)
                                 };
                return new JYDAL.DBHelp().ExecuteDataTable(sql, p);
            }
            else
            {
                return null;
            }
        }

        public DataSet UserDataSet(string Type, int UserID)
        {
            string sql = "";
            if (Type == "A")
            {
                // Type "A" returns four result sets: a tree of the root and its equipment groups,
                // all equipment groups, all equipment, and the same tree extended with equipment.
                // The root row from sys_UserGroup has the key 'user'. Each group gets 'group_'+ID
                // under 'user', and each item gets 'Ele_'+ID under 'group_'+GroupID. For example,
                // item 12 in group 4 becomes Ele_12 under group_4. TypeID marks each row as U, G
                // or E.
                sql = @"
                    SELECT  'user'AS KeyField, NULL AS ParentField,   Name,   ID,    0 AS GroupID,    'U' AS TypeID   FROM sys_UserGroup WHERE ID = 2
                    UNION SELECT 'group_'||ID ,             'user',   Name,   ID,    0,               'G'             FROM sys_EquipGroup
                    
                    ORDER BY ParentField,KeyField;

                    SELECT * FROM sys_EquipGroup;
                    SELECT * FROM sys_Equips;

                    SELECT  'user'AS KeyField, NULL AS ParentField,   Name,   ID,    0 AS GroupID,    'U' AS TypeID   FROM sys_UserGroup WHERE ID = 2
                    UNION SELECT 'group_'||ID ,             'user',   Name,   ID,    0,               'G'             FROM sys_EquipGroup
                    UNION SELECT   'Ele_'||ID , 'group_'||GroupID ,   Name,   ID,    GroupID,         'E'             FROM sys_Equips
                    ORDER BY ParentField,KeyField;
                    ";
            }
            CDbInParam[] p = {
                                 new CDbInParam("@Type",DbType.String,Type),
                                 new CDbInParam("@UserID",DbType.Int32,UserID)
                             };
            return new JYDAL.DBHelp().ExecuteDataSet(sql, p);
        }

        #endregion

    }
}
