/*
 * One named command parameter with its DbType and value.
 */
using System.Data;

namespace JYDbUtility
{
    public class CDbInParam
    {
        public string Name;
        public DbType Type;
        public object Value;

        public CDbInParam(string name, DbType type, object value)
        {
            Name = name;
            Type = type;
            Value = value;
        }
    }
}
