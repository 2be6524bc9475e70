// Each test gets a fresh SQLite file made from src/schema.sql; DBHelp's settings are static, so
// tests run one at a time.
using System;
using System.IO;
using JYDAL;
using JYDbUtility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JYDAL.Tests
{
    public abstract class DbTest : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), "jydal-" + Guid.NewGuid() + ".db");

        protected DbTest()
        {
            DBHelp.ConnStr = "Data Source=" + file;
            DBHelp.ProviderType = DbProviderType.SQLite;
            Sql(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")));
        }

        protected static int Sql(string sql)
        {
            return new DBHelp().ExecuteNonQuery(sql, null);
        }

        public void Dispose()
        {
            File.Delete(file);
        }
    }
}
