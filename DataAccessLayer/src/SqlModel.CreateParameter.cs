using Microsoft.Data.SqlClient;

namespace DataAccessLayer
{
    public static partial class SqlModel
    {
        /// <summary>
        /// Gives the parameter its starting value and returns it, so a parameter can be declared and
        /// seeded in one expression (an output parameter is sent with that value as well).
        /// </summary>
        public static SqlParameter CreateSqlParameter(SqlParameter Parameter, object Value)
        {
            Parameter.Value = Value;
            return Parameter;
        }
    }
}
