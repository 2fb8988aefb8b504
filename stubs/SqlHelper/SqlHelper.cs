// Stand-in: the data-access helper class SqlHelper that DataAccessLayer's SQLHelper wraps is outside code (an
// old data-access application block) and is not served here. This is a small working replacement
// over Microsoft.Data.SqlClient with only the calls DataAccessLayer makes: ExecuteDataset, ExecuteReader,
// ExecuteNonQuery and ExecuteScalar with their async twins, either with a command type, a command
// text and a SqlParameter[], or with a stored procedure name and plain values that are matched by
// position to the procedure's own parameters (read from the server with DeriveParameters).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;

namespace DataAccessLayer;

public static class SqlHelper
{
    /// <summary>
    /// The derived parameters of each stored procedure, per connection string, so the server is asked
    /// only once per procedure. Callers always get clones, never the cached objects.
    /// </summary>
    private static readonly ConcurrentDictionary<string, SqlParameter[]> _derivedParameters = new();

    #region Command type, command text and SqlParameter[]

    /// <summary>
    /// Runs the command and returns every result set it yields as the tables of one DataSet
    /// (named Table, Table1, ...). Output parameters hold their values when this returns.
    /// </summary>
    public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText,
        params SqlParameter[] commandParameters)
    {
        using var connection = new SqlConnection(connectionString);
        connection.Open();
        using var command = CreateCommand(connection, commandType, commandText, commandParameters);
        try
        {
            var dataSet = new DataSet();
            using (var adapter = new SqlDataAdapter(command))
            {
                adapter.Fill(dataSet);
            }
            return dataSet;
        }
        finally
        {
            command.Parameters.Clear();
        }
    }

    public static async Task<DataSet> ExecuteDatasetAsync(string connectionString, CommandType commandType, string commandText,
        params SqlParameter[] commandParameters)
    {
        using var connection = new SqlConnection(connectionString);
        await connection.OpenAsync().ConfigureAwait(false);
        using var command = CreateCommand(connection, commandType, commandText, commandParameters);
        try
        {
            return await FillDataSetAsync(command).ConfigureAwait(false);
        }
        finally
        {
            command.Parameters.Clear();
        }
    }

    /// <summary>
    /// Runs the command and returns the number of rows it affected (-1 when the server does not
    /// count them, e.g. under SET NOCOUNT ON).
    /// </summary>
    public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText,
        params SqlParameter[] commandParameters)
    {
        using var connection = new SqlConnection(connectionString);
        connection.Open();
        using var command = CreateCommand(connection, commandType, commandText, commandParameters);
        try
        {
            return command.ExecuteNonQuery();
        }
        finally
        {
            command.Parameters.Clear();
        }
    }

    public static async Task<int> ExecuteNonQueryAsync(string connectionString, CommandType commandType, string commandText,
        params SqlParameter[] commandParameters)
    {
        using var connection = new SqlConnection(connectionString);
        await connection.OpenAsync().ConfigureAwait(false);
        using var command = CreateCommand(connection, commandType, commandText, commandParameters);
        try
        {
            return await command.ExecuteNonQueryAsync().ConfigureAwait(false);
        }
        finally
        {
            command.Parameters.Clear();
        }
    }

    #endregion

    #region Stored procedure name and parameter values

    public static DataSet ExecuteDataset(string connectionString, string spName, params object[] parameterValues)
    {
        using var connection = new SqlConnection(connectionString);
        connection.Open();
        using var command = CreateProcedureCommand(connection, spName, parameterValues);
        var dataSet = new DataSet();
        using (var adapter = new SqlDataAdapter(command))
        {
            adapter.Fill(dataSet);
        }
        command.Parameters.Clear();
        return dataSet;
    }

    public static async Task<DataSet> ExecuteDatasetAsync(string connectionString, string spName, params object[] parameterValues)
    {
        using var connection = new SqlConnection(connectionString);
        await connection.OpenAsync().ConfigureAwait(false);
        using var command = await CreateProcedureCommandAsync(connection, spName, parameterValues).ConfigureAwait(false);
        var dataSet = await FillDataSetAsync(command).ConfigureAwait(false);
        command.Parameters.Clear();
        return dataSet;
    }

    /// <summary>
    /// The reader owns its connection: closing or disposing the reader closes the connection.
    /// </summary>
    public static SqlDataReader ExecuteReader(string connectionString, string spName, params object[] parameterValues)
    {
        var connection = new SqlConnection(connectionString);
        try
        {
            connection.Open();
            var command = CreateProcedureCommand(connection, spName, parameterValues);
            return command.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch
        {
            connection.Dispose();
            throw;
        }
    }

    public static async Task<SqlDataReader> ExecuteReaderAsync(string connectionString, string spName, params object[] parameterValues)
    {
        var connection = new SqlConnection(connectionString);
        try
        {
            await connection.OpenAsync().ConfigureAwait(false);
            var command = await CreateProcedureCommandAsync(connection, spName, parameterValues).ConfigureAwait(false);
            return await command.ExecuteReaderAsync(CommandBehavior.CloseConnection).ConfigureAwait(false);
        }
        catch
        {
            connection.Dispose();
            throw;
        }
    }

    /// <summary>
    /// Returns the first column of the first row of the first result set, or null when there is none.
    /// </summary>
    public static object ExecuteScalar(string connectionString, string spName, params object[] parameterValues)
    {
        using var connection = new SqlConnection(connectionString);
        connection.Open();
        using var command = CreateProcedureCommand(connection, spName, parameterValues);
        var result = command.ExecuteScalar();
        command.Parameters.Clear();
        return result;
    }

    public static async Task<object> ExecuteScalarAsync(string connectionString, string spName, params object[] parameterValues)
    {
        using var connection = new SqlConnection(connectionString);
        await connection.OpenAsync().ConfigureAwait(false);
        using var command = await CreateProcedureCommandAsync(connection, spName, parameterValues).ConfigureAwait(false);
        var result = await command.ExecuteScalarAsync().ConfigureAwait(false);
        command.Parameters.Clear();
        return result;
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Builds a command and attaches the given parameters as they are: a null Value stays null (so
    /// the server sees the parameter as not supplied), and callers that want NULL pass DBNull.Value.
    /// Null entries of the array are skipped.
    /// </summary>
    private static SqlCommand CreateCommand(SqlConnection connection, CommandType commandType, string commandText,
        IEnumerable<SqlParameter> commandParameters)
    {
        var command = new SqlCommand(commandText, connection) { CommandType = commandType };
        if (commandParameters != null)
        {
            foreach (var parameter in commandParameters)
            {
                if (parameter != null)
                    command.Parameters.Add(parameter);
            }
        }
        return command;
    }

    /// <summary>
    /// With no values the procedure is called without parameters. When every value is already a
    /// SqlParameter the values are attached as they are. Otherwise the procedure's parameters are
    /// derived and the values are assigned to them in order (a null value becomes DBNull.Value).
    /// </summary>
    private static SqlCommand CreateProcedureCommand(SqlConnection connection, string spName, object[] parameterValues)
    {
        if (parameterValues == null || parameterValues.Length == 0 || parameterValues.All(v => v is SqlParameter))
            return CreateCommand(connection, CommandType.StoredProcedure, spName, parameterValues?.Cast<SqlParameter>());

        var derived = _derivedParameters.GetOrAdd(CacheKey(connection, spName), _ => DeriveParameters(connection, spName));
        return CreateCommand(connection, CommandType.StoredProcedure, spName, AssignValues(spName, derived, parameterValues));
    }

    private static async Task<SqlCommand> CreateProcedureCommandAsync(SqlConnection connection, string spName, object[] parameterValues)
    {
        if (parameterValues == null || parameterValues.Length == 0 || parameterValues.All(v => v is SqlParameter))
            return CreateCommand(connection, CommandType.StoredProcedure, spName, parameterValues?.Cast<SqlParameter>());

        var key = CacheKey(connection, spName);
        if (!_derivedParameters.TryGetValue(key, out var derived))
        {
            // DeriveParameters has no async form; run it off the caller's thread.
            derived = await Task.Run(() => DeriveParameters(connection, spName)).ConfigureAwait(false);
            _derivedParameters.TryAdd(key, derived);
        }
        return CreateCommand(connection, CommandType.StoredProcedure, spName, AssignValues(spName, derived, parameterValues));
    }

    private static string CacheKey(SqlConnection connection, string spName) => connection.ConnectionString + "\n" + spName;

    /// <summary>
    /// Asks the server for the procedure's parameters, without its return value.
    /// </summary>
    private static SqlParameter[] DeriveParameters(SqlConnection connection, string spName)
    {
        using var command = new SqlCommand(spName, connection) { CommandType = CommandType.StoredProcedure };
        SqlCommandBuilder.DeriveParameters(command);
        var result = command.Parameters.Cast<SqlParameter>()
            .Where(p => p.Direction != ParameterDirection.ReturnValue)
            .ToArray();
        command.Parameters.Clear();
        return result;
    }

    private static SqlParameter[] AssignValues(string spName, SqlParameter[] derived, object[] parameterValues)
    {
        if (derived.Length != parameterValues.Length)
            throw new ArgumentException(
                $"The procedure {spName} takes {derived.Length} parameters, but {parameterValues.Length} values were given.",
                nameof(parameterValues));

        var result = new SqlParameter[derived.Length];
        for (int i = 0; i < derived.Length; i++)
        {
            result[i] = (SqlParameter)((ICloneable)derived[i]).Clone();
            result[i].Value = parameterValues[i] switch
            {
                null => DBNull.Value,
                SqlParameter parameter => parameter.Value ?? DBNull.Value,
                var value => value,
            };
        }
        return result;
    }

    /// <summary>
    /// Reads every result set of the command into its own table, asynchronously. The reader is closed
    /// before returning, so output parameters hold their values afterwards.
    /// </summary>
    private static async Task<DataSet> FillDataSetAsync(SqlCommand command)
    {
        var dataSet = new DataSet();
        using (var reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
        {
            do
            {
                if (reader.FieldCount == 0)
                    continue;

                var table = new DataTable(dataSet.Tables.Count == 0 ? "Table" : "Table" + dataSet.Tables.Count);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    var name = reader.GetName(i);
                    if (string.IsNullOrEmpty(name))
                        name = "Column" + (i + 1);
                    var unique = name;
                    for (int n = 1; table.Columns.Contains(unique); n++)
                        unique = name + n;
                    table.Columns.Add(unique, reader.GetFieldType(i));
                }

                var values = new object[reader.FieldCount];
                table.BeginLoadData();
                while (await reader.ReadAsync().ConfigureAwait(false))
                {
                    reader.GetValues(values);
                    table.LoadDataRow(values, true);
                }
                table.EndLoadData();
                dataSet.Tables.Add(table);
            }
            while (await reader.NextResultAsync().ConfigureAwait(false));
        }
        return dataSet;
    }

    #endregion
}
