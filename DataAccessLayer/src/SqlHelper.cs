/*
 * Runs stored procedures through SqlHelper with a retry loop: every public method picks a result
 * kind and hands its parameters to Loop or LoopAsync, which dispatch to the matching SqlHelper
 * call and cast the object result back. The attempt count is the shared static _tryings.
 * InvalidOperationException always propagates at once, while other exceptions are swallowed until
 * the last attempt, which rethrows.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Threading.Tasks;

namespace DataAccessLayer;

/// <summary>
/// The SQLHelper class is intended to encapsulate high
/// performance, scalable best practices for common uses
/// of SqlClient.
/// </summary>
public sealed partial class SQLHelper
{
  /// <summary>
  /// Maximum attempts per call for both loops; with 1, any failure rethrows on the first attempt,
  /// and with 3, two failures are swallowed and the third rethrows.
  /// </summary>
  private static int _tryings = 1;

  private enum ResultType { DATASET,DATAREADER,NONQUERY,SCALAR };

  /// <summary>
  /// Returns null when Type matches no case, since result keeps its initial value while isFailed
  /// still becomes false.
  /// </summary>
  private static object Loop(ResultType Type,string ConnectionString,string StoreProcedureName
    ,params object[] Parameters)
  {
    object result = null;
    bool isFailed = true;
    int trying = 0;
    do
    {
      try
      {
        trying++;

        switch(Type)
        {
          case ResultType.DATASET:
            // When the first argument is a SqlParameter, every element is cast to SqlParameter and
            // the command-type overload is used; otherwise the values, or null, go to the overload
            // taking plain objects. A mixed array whose first element is a SqlParameter makes the
            // cast throw InvalidCastException, which is retried like other failures.
            if(Parameters != null && Parameters.Length > 0
              && Parameters[0] is SqlParameter)
            {
              result = SqlHelper.ExecuteDataset(ConnectionString, 
                CommandType.StoredProcedure,StoreProcedureName,Parameters?.Cast<SqlParameter>().ToArray());
            }
            else
            {
              result = SqlHelper.ExecuteDataset(ConnectionString,
                StoreProcedureName,Parameters);
            }
            break;
          case ResultType.DATAREADER:
            result = SqlHelper.ExecuteReader(ConnectionString,
              StoreProcedureName,Parameters);
            break;
          case ResultType.NONQUERY:
            // Values must arrive as SqlParameters for this path, in an array of either type.
            result = SqlHelper.ExecuteNonQuery(ConnectionString, 
              CommandType.StoredProcedure, StoreProcedureName, Parameters?.Cast<SqlParameter>().ToArray());
            break;
          case ResultType.SCALAR:
            result = SqlHelper.ExecuteScalar(ConnectionString,
              StoreProcedureName,Parameters);
            break;
          default:
            break;
        }

        isFailed = false;
      }
      catch(InvalidOperationException)
      {
        // Rethrown without retry, so such errors never consume further attempts.
        throw;
      }
      catch 
      {
        // Swallows the failure so the do-while retries; on the final attempt the original
        // exception is rethrown with its stack.
        if(trying == _tryings) throw;
      }
    }
    while(isFailed && trying < _tryings);

    return result;
  }
    
  /// <summary>
  /// Mirrors Loop with awaited calls; ConfigureAwait(false) keeps continuations off any captured
  /// synchronization context.
  /// </summary>
  private static async Task<object> LoopAsync(ResultType Type,string ConnectionString,string StoreProcedureName
    ,params object[] Parameters)
  {
    object result = null;
    bool isFailed = true;
    int trying = 0;
    do
    {
      try
      {
        trying++;
   
        switch(Type)
        {
          case ResultType.DATASET:
            if(Parameters != null && Parameters.Length > 0
              && Parameters[0] is SqlParameter)
            {
              result = await SqlHelper.ExecuteDatasetAsync(ConnectionString, CommandType.StoredProcedure,
                StoreProcedureName,Parameters?.Cast<SqlParameter>().ToArray()).ConfigureAwait(false);
            }
            else
            {
              result = await SqlHelper.ExecuteDatasetAsync(ConnectionString,
                StoreProcedureName,Parameters).ConfigureAwait(false);
            }
            break;
          case ResultType.DATAREADER:
            result = await SqlHelper.ExecuteReaderAsync(ConnectionString,
              StoreProcedureName,Parameters).ConfigureAwait(false);
            break;
          case ResultType.NONQUERY:
            result = await SqlHelper.ExecuteNonQueryAsync(ConnectionString, CommandType.StoredProcedure,
              StoreProcedureName, Parameters?.Cast<SqlParameter>().ToArray()).ConfigureAwait(false);
            break;
          case ResultType.SCALAR:
            result = await SqlHelper.ExecuteScalarAsync(ConnectionString,
              StoreProcedureName,Parameters).ConfigureAwait(false);
            break;
          default:
            break;
        }

        isFailed = false;
      }
      catch(InvalidOperationException)
      {
        throw;
      }
      catch 
      {
        if(trying == _tryings) throw;
      }
    }
    while(isFailed && trying < _tryings);

    return result;
  }
#region Synchronous

  public static DataSet ExecuteDataSet(string ConnectionString, string StoreProcedureName,
    params object[] Parameters) => Loop(ResultType.DATASET,ConnectionString,StoreProcedureName,Parameters) as DataSet;
  public static async Task<DataSet> ExecuteDataSetAsync(string ConnectionString,string StoreProcedureName,
    params object[] Parameters) 
  {
    var result = await LoopAsync(ResultType.DATASET,ConnectionString,StoreProcedureName,Parameters).ConfigureAwait(false);

    return result as DataSet;
  }
  /// <summary>
  /// Callers passing only SqlParameter arguments bind to this overload; the array still reaches
  /// Loop as object[] through array covariance, so the DATASET branch sees SqlParameter elements.
  /// </summary>
  public static DataSet ExecuteDataSet(string ConnectionString,string StoreProcedureName,
    params SqlParameter[] Parameters) => Loop(ResultType.DATASET,ConnectionString,StoreProcedureName,Parameters) as DataSet;
  public static async Task<DataSet> ExecuteDataSetAsync(string ConnectionString,string StoreProcedureName,
    params SqlParameter[] Parameters) 
  {
    var result = await LoopAsync(ResultType.DATASET,ConnectionString,StoreProcedureName,Parameters).ConfigureAwait(false);

    return result as DataSet;
  }
  /// <summary>
  /// Passes null parameters, which the DATASET branch routes to the plain-object overload.
  /// </summary>
  public static DataSet ExecuteDataSet(string ConnectionString,string StoreProcedureName) => Loop(ResultType.DATASET,ConnectionString,StoreProcedureName,null) as DataSet;
  public static async Task<DataSet> ExecuteDataSetAsync(string ConnectionString,string StoreProcedureName)
  {
    var result = await LoopAsync(ResultType.DATASET,ConnectionString,StoreProcedureName,null).ConfigureAwait(false);

    return result as DataSet;
  }
  /// <summary>
  /// Returns null when the call result is not a SqlDataReader, as the as-cast does not throw.
  /// </summary>
  public static SqlDataReader ExecuteDataReader(string ConnectionString,string StoreProcedureName, 
    params object[] Parameters) => Loop(ResultType.DATAREADER,ConnectionString,StoreProcedureName,Parameters) as SqlDataReader;
  public static SqlDataReader ExecuteDataReader(string ConnectionString,string StoreProcedureName) => Loop(ResultType.DATAREADER,ConnectionString,StoreProcedureName,null) as SqlDataReader;
  /// <summary>
  /// Returns the raw object, with no conversion.
  /// </summary>
  public static object ExecuteScalar(string ConnectionString,string StoreProcedureName,params object[] Parameters) 
    => Loop(ResultType.SCALAR,ConnectionString,StoreProcedureName,Parameters);
  /// <summary>
  /// Maps any non-int result, such as null from the default case, to -1.
  /// </summary>
  public static int ExecuteNonQuery(string ConnectionString,string StoreProcedureName,
    params object[] Parameters) => (Loop(ResultType.NONQUERY,ConnectionString,StoreProcedureName,Parameters) is
      int affected) ? affected : -1; 
  public static async Task<int> ExecuteNonQueryAsync(string ConnectionString,string StoreProcedureName,
    params object[] Parameters) 
  {
    var result = await LoopAsync(ResultType.NONQUERY,ConnectionString,StoreProcedureName,Parameters).ConfigureAwait(false);

    return (result is int affected) ? affected : -1;
  }
  public static int ExecuteNonQuery(string ConnectionString,string StoreProcedureName) => (Loop(ResultType.NONQUERY,ConnectionString,StoreProcedureName,null) is
      int affected) ? affected : -1; 
#endregion Synchronous 
}
