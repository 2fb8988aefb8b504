using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Threading.Tasks;

namespace DataAccessLayer;

/// <summary>
/// Parameter builders and the call that returns a procedure's parameters by name, for procedures
/// that answer through output parameters only.
/// </summary>
public sealed partial class SQLHelper
{
  /// <summary>
  /// Runs the stored procedure (with the same retry rules as the other calls) and returns the
  /// parameters it was given, keyed by their names as written (case-insensitively, as the server
  /// treats them), so output values can be read with GetOutParam.
  /// </summary>
  public static async Task<IReadOnlyDictionary<string, SqlParameter>> ExecuteRecordAsync(string ConnectionString,
    string StoreProcedureName, params SqlParameter[] Parameters)
  {
    await LoopAsync(ResultType.NONQUERY, ConnectionString, StoreProcedureName, Parameters).ConfigureAwait(false);

    var result = new Dictionary<string, SqlParameter>(StringComparer.OrdinalIgnoreCase);
    foreach(var parameter in Parameters)
    {
      result[parameter.ParameterName] = parameter;
    }

    return result;
  }

  /// <summary>
  /// An input parameter. A null value is sent as NULL, typed after T so that the server can convert
  /// it (a NULL byte[] goes as varbinary, not as the nvarchar a typeless NULL would be).
  /// </summary>
  public static SqlParameter GetSqlParam<T>(string Name, T Value)
  {
    if(Value is null)
    {
      return new SqlParameter(Name, GetSqlDbType(typeof(T))) { Value = DBNull.Value };
    }

    object value = Value;
    return new SqlParameter(Name, value);
  }

  /// <summary>
  /// An output parameter of the given SQL type.
  /// </summary>
  public static SqlParameter GetSqlOutParam(string Name, SqlDbType Type) =>
    new SqlParameter(Name, Type) { Direction = ParameterDirection.Output };

  /// <summary>
  /// The value of a parameter after the call, with NULL (DBNull) as null.
  /// </summary>
  public static object? GetOutParam(SqlParameter Parameter) =>
    Parameter.Value is DBNull ? null : Parameter.Value;

  /// <summary>
  /// A varbinary parameter from text in base64 (the XML Schema base64Binary form, whitespace
  /// allowed). A null or blank text is sent as NULL; text that is not base64 throws FormatException.
  /// </summary>
  public static SqlParameter GetSqlXmlBase64Param(string Name, string? Base64Text) =>
    new SqlParameter(Name, SqlDbType.VarBinary)
    {
      Value = string.IsNullOrWhiteSpace(Base64Text) ? DBNull.Value : Convert.FromBase64String(Base64Text)
    };

  /// <summary>
  /// The SQL type a NULL of the given CLR type is sent as.
  /// </summary>
  private static SqlDbType GetSqlDbType(Type type)
  {
    type = Nullable.GetUnderlyingType(type) ?? type;
    if(type == typeof(byte[])) return SqlDbType.VarBinary;
    if(type == typeof(long)) return SqlDbType.BigInt;
    if(type == typeof(int)) return SqlDbType.Int;
    if(type == typeof(short)) return SqlDbType.SmallInt;
    if(type == typeof(byte)) return SqlDbType.TinyInt;
    if(type == typeof(bool)) return SqlDbType.Bit;
    if(type == typeof(decimal)) return SqlDbType.Decimal;
    if(type == typeof(double)) return SqlDbType.Float;
    if(type == typeof(DateTime)) return SqlDbType.DateTime2;
    if(type == typeof(DateTimeOffset)) return SqlDbType.DateTimeOffset;
    if(type == typeof(Guid)) return SqlDbType.UniqueIdentifier;
    return SqlDbType.NVarChar;
  }
}
