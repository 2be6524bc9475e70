/*
 * Reads and edits the permission links stored in sys_RoleINfo, where each row pairs a GroupID with
 * a FunctionID from sys_FunctionList. RoleTable returns a different query result for each type
 * code, for listing or for building a tree. RoleExec either clears every link for a group or adds
 * a single link.
 */
using System;
using JYDbUtility;
using System.Data;
using JYModel;

namespace JYDAL
{
    public class sys_RoleServices
    {

        #region 表达式
        public DataSet RoleTable(string Type, int ID)
        {
            string sql = "";

            CDbInParam[] p = {
                                 new CDbInParam("@TYPE",DbType.String,Type),

                                 new CDbInParam("@ID",DbType.Int32,ID)
                             };
            if (Type == "0")
            {
                if (ID == 0)
                {

                    sql = @"";
                }
                else
                {
                    sql = @"";
                }
            }
            else if (Type == "1")
            {
                // Type "1" lists the functions linked to group @ID, together with their menu
                // group's name and icon. DISTINCT removes repeated rows when the same link is
                // stored more than once.
                sql = @"SELECT DISTINCT A.ID,C.Name AS MenuGroupName,C.ICO AS GroupICO,B.Name AS FunctionName,B.FrmUrl,B.ICO ,B.SubMenuName,B.IsAutoLoad,B.ID,B.Remark
		                    FROM  sys_RoleINfo A,sys_FunctionList B,sys_MenuGroup C
		                    WHERE A.FunctionID=B.ID  AND B.GroupID=C.ID AND A.GroupID=@ID
		                    ORDER BY MenuGroupName,SubMenuName,FunctionName";
            }
            else if (Type == "A")
            {
                // Type "A" returns two result sets: the authority list, then a parent/child tree.
                // Groups get the key 'm_'+ID and no parent. Functions get 'm__'+ID with the parent
                // 'm_'+GroupID. For example, function 7 in group 3 becomes key m__7 under m_3, and
                // the double underscore keeps it apart from group 7's key m_7.
                sql = @"SELECT Authority AS ID,AuthorityName AS Name FROM sys_UserAuthority ORDER BY Authority;
    
		                   SELECT 'm_'||ID AS KeyField, NULL AS ParentField,Name,ID,NULL as GroupName,0 AS GroupID  FROM sys_MenuGroup
			               UNION SELECT 'm__'||B.ID ,'m_'||B.GroupID,B.Name,B.ID,A.Name,B.GroupID FROM sys_FunctionList B ,sys_MenuGroup A 	WHERE B.GroupID = A.ID";


            }
            else if (Type == "B")
            {              
                // Type "B" returns a (MenuGroupID, FunctionID) pair for each function linked to
                // group @ID. These pairs line up with the ID columns of the type "A" tree.
                sql = @"SELECT B.ID AS MenuGroupID,C.ID AS FunctionID FROM sys_MenuGroup B,sys_FunctionList C,sys_RoleINfo D 		
                            WHERE D.FunctionID=C.ID  AND C.GroupID=B.ID AND D.GroupID=@ID";
            }           
            return new JYDAL.DBHelp().ExecuteDataSet(sql, p);
        }

        public string RoleExec(string Type, int GroupID,int FunctionID)
        {
            int cnt=0;
            string sql = "";
            CDbInParam[] p = { 
                                 new CDbInParam("@TYPE", DbType.String, Type),
                                 new CDbInParam("@GroupID", DbType.Int32, GroupID),
                                 new CDbInParam("@FunctionID", DbType.Int32, FunctionID)
                             };

            DBHelp dh = new JYDAL.DBHelp();
            if (Type == "0")
            {
                return "创建失败";
            }
            if (Type == "1")
            {
                // Removes every link for the group in one statement. A group with no links gives a
                // count of 0 and so returns the failure message.
                sql = @"DELETE FROM sys_RoleINfo WHERE GroupID=@GroupID";
                cnt = dh.ExecuteNonQuery(sql, p);
                if (cnt > 0)
                {
                    return "删除成功.";
                }
                return "删除失败";
            }
            if (Type == "2")
            {
                // A link is inserted only if the same pair is not already present. An existing
                // pair still returns success, so repeating the call changes nothing. A negative ID
                // falls through to the generic error.
                if (GroupID >= 0 && FunctionID >= 0)
                {

                    sql = @"SELECT * FROM sys_RoleINfo WHERE GroupID=@GroupID AND FunctionID=@FunctionID";
                    cnt = dh.ExecuteDataTable(sql, p).Rows.Count;
                    if (cnt == 0)
                    {
                        sql = @"INSERT INTO sys_RoleINfo(GroupID,FunctionID)	VALUES(@GroupID,@FunctionID)";
                        cnt = dh.ExecuteNonQuery(sql, p);
                        if (cnt == 0)
                        {
                            return "修改失败";
                        }

                    }                   
                    return "修改成功";
                }
            }
            return "处理异常";
        }

        #endregion

    }
}
