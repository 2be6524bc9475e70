/*
 * The database provider that DbUtility creates its connections, commands and adapters for.
 */
namespace JYDbUtility
{
    public enum DbProviderType
    {
        SQLite
    }
}
