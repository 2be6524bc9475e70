/*
 * Gives each DbUtility instance the connection string and provider held in static fields; they are
 * read at construction, so set them first.
 */
using System.Data.Odbc;

using JYDbUtility;
using TracerX;


namespace JYDAL
{
    public class DBHelp : DbUtility
    {
        public static string ConnStr;
        public static DbProviderType ProviderType;

        public DBHelp()
        {
            connStr = ConnStr;
            providerType = ProviderType;
        }

        public static readonly Logger Log = Logger.GetLogger("DbUtility");
    }
}
