/*
 * Runs SQL for the services through the ADO.NET factory of the provider in providerType, against
 * the database named by connStr. Each call opens its own connection and closes it again.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace JYDbUtility
{
    public class DbUtility
    {
        protected string connStr;
        protected DbProviderType providerType;

        private DbProviderFactory Factory
        {
            get
            {
                switch (providerType)
                {
                    case DbProviderType.SQLite:
                        return SQLiteFactory.Instance;
                }
                throw new NotSupportedException(providerType.ToString());
            }
        }

        private DbCommand CreateCommand(DbConnection conn, string sql, CDbInParam[] parms)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            if (parms != null)
            {
                foreach (CDbInParam parm in parms)
                {
                    DbParameter p = cmd.CreateParameter();
                    p.ParameterName = parm.Name;
                    p.DbType = parm.Type;
                    p.Value = parm.Value;
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }

        private DbConnection Open()
        {
            DbConnection conn = Factory.CreateConnection();
            conn.ConnectionString = connStr;
            conn.Open();
            return conn;
        }

        /// <summary>
        /// One DataTable per result set, in the order the statements are written.
        /// </summary>
        public DataSet ExecuteDataSet(string sql, CDbInParam[] parms)
        {
            DataSet ds = new DataSet();
            using (DbConnection conn = Open())
            using (DbCommand cmd = CreateCommand(conn, sql, parms))
            {
                DbDataAdapter adapter = Factory.CreateDataAdapter();
                adapter.SelectCommand = cmd;
                adapter.Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// The first result set, or an empty DataTable when the SQL returns none.
        /// </summary>
        public DataTable ExecuteDataTable(string sql, CDbInParam[] parms)
        {
            DataSet ds = ExecuteDataSet(sql, parms);
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        public int ExecuteNonQuery(string sql, CDbInParam[] parms)
        {
            using (DbConnection conn = Open())
            using (DbCommand cmd = CreateCommand(conn, sql, parms))
            {
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
