using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.SqlClient;

namespace DataAccessLayer;

internal static class SqlParameterExtensions
{
  /// <summary>
  /// Sends the parameter as NULL (DBNull) when the given value is null; otherwise leaves it as it
  /// is. Returns the same parameter, so it can follow an object initializer.
  /// </summary>
  public static SqlParameter SetDbNull(this SqlParameter parameter, object? value)
  {
    if(value is null)
    {
      parameter.Value = DBNull.Value;
    }

    return parameter;
  }

  /// <summary>
  /// The sequence followed by the given items, in order.
  /// </summary>
  public static IEnumerable<T> Append<T>(this IEnumerable<T> source, params T[] items) =>
    source.Concat(items);
}
