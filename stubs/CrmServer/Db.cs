// Stand-in for the product's server: access to its database (here MariaDB, database dbo). Rows are
// read into the model classes of lib/ModelLayer by column name: a [Bind] property by its field name,
// any other writable public property (ConfigOptions) by its own name.
using System.Collections.Concurrent;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using ModelLayer;
using MySqlConnector;

namespace CrmServer;

public sealed class Db(string connectionString)
{
    /// <summary>
    /// An open connection in MariaDB's default SQL mode. (NO_BACKSLASH_ESCAPES would read a
    /// backslash in the client's filter literals as SQL Server does, but MySqlConnector escapes
    /// parameter values with backslashes regardless, so binary values would be stored wrong.)
    /// </summary>
    public async Task<MySqlConnection> Open()
    {
        var connection = new MySqlConnection(connectionString);
        await connection.OpenAsync();
        return connection;
    }

    /// <summary>
    /// Creates the database from the schema file (schema and first data) when it has no tables yet.
    /// </summary>
    public async Task EnsureSchema(string schemaFile)
    {
        var builder = new MySqlConnectionStringBuilder(connectionString);
        var database = builder.Database;
        builder.Database = "";
        await using var connection = new MySqlConnection(builder.ConnectionString);
        await connection.OpenAsync();
        var tables = Convert.ToInt64(await Scalar(connection, null,
            "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = @db", ("db", database)));
        if (tables == 0)
            await Exec(connection, null, await File.ReadAllTextAsync(schemaFile));
    }

    public static MySqlCommand Command(MySqlConnection connection, MySqlTransaction? tx, string sql, params (string Name, object? Value)[] args)
    {
        var command = new MySqlCommand(sql, connection, tx);
        foreach (var (name, value) in args)
            command.Parameters.AddWithValue("@" + name, ToDb(value));
        return command;
    }

    public static async Task<int> Exec(MySqlConnection connection, MySqlTransaction? tx, string sql, params (string, object?)[] args)
    {
        await using var command = Command(connection, tx, sql, args);
        return await command.ExecuteNonQueryAsync();
    }

    public static async Task<object?> Scalar(MySqlConnection connection, MySqlTransaction? tx, string sql, params (string, object?)[] args)
    {
        await using var command = Command(connection, tx, sql, args);
        var value = await command.ExecuteScalarAsync();
        return value is DBNull ? null : value;
    }

    public static async Task<List<T>> Query<T>(MySqlConnection connection, MySqlTransaction? tx, string sql, params (string, object?)[] args) =>
        (await Query(typeof(T), connection, tx, sql, args)).Cast<T>().ToList();

    public static async Task<List<object>> Query(Type type, MySqlConnection connection, MySqlTransaction? tx, string sql, params (string, object?)[] args)
    {
        await using var command = Command(connection, tx, sql, args);
        await using var reader = await command.ExecuteReaderAsync();
        var rows = new List<object>();
        while (await reader.ReadAsync())
            rows.Add(Mapper.Read(type, reader));
        return rows;
    }

    /// <summary>The row as column name / value pairs (DBNull as null).</summary>
    public static async Task<Dictionary<string, object?>?> Row(MySqlConnection connection, MySqlTransaction? tx, string sql, params (string, object?)[] args)
    {
        await using var command = Command(connection, tx, sql, args);
        await using var reader = await command.ExecuteReaderAsync();
        if (!await reader.ReadAsync())
            return null;
        var row = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < reader.FieldCount; i++)
            row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
        return row;
    }

    private static object ToDb(object? value) => value switch
    {
        null => DBNull.Value,
        Enum item => Convert.ChangeType(item, Enum.GetUnderlyingType(item.GetType()), CultureInfo.InvariantCulture),
        _ => value,
    };
}

public static class Mapper
{
    private static readonly ConcurrentDictionary<Type, Dictionary<string, PropertyInfo>> _columns = new();

    /// <summary>The bound columns of a model class: field name and property.</summary>
    public static IEnumerable<(string Column, PropertyInfo Property)> Bound(Type type) =>
        type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanWrite && BindAttribute.GetBindAttribute(p) != null)
            .Select(p => (BindAttribute.GetBindAttribute(p).FieldName, p));

    public static object Read(Type type, DbDataReader reader)
    {
        var columns = _columns.GetOrAdd(type, t =>
        {
            var map = Bound(t).ToDictionary(x => x.Column, x => x.Property, StringComparer.OrdinalIgnoreCase);
            foreach (var p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite))
                map.TryAdd(p.Name, p);
            return map;
        });
        var model = Activator.CreateInstance(type)!;
        for (int i = 0; i < reader.FieldCount; i++)
            if (columns.TryGetValue(reader.GetName(i), out var property))
                property.SetValue(model, To(reader.IsDBNull(i) ? null : reader.GetValue(i), property.PropertyType));
        return model;
    }

    /// <summary>A database value as the property type wants it (bit and tinyint columns as bool, byte, enum).</summary>
    public static object? To(object? value, Type target)
    {
        var type = Nullable.GetUnderlyingType(target) ?? target;
        if (value == null)
            return type == target && type.IsValueType ? Activator.CreateInstance(type) : null;
        if (type.IsInstanceOfType(value))
            return value;
        if (type.IsEnum)
            return Enum.ToObject(type, Convert.ChangeType(value, Enum.GetUnderlyingType(type), CultureInfo.InvariantCulture));
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }
}
