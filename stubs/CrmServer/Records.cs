// Stand-in for the product's server: the record machinery every tab uses (the stored procedures
// sp_GetEntityLatestViewPaged, sp_GetEntityLatestById / ActualOnById, sp_ObtainRecordIdsForSign,
// sp_Update<X>, sp_Delete<X>, sp_GetSignatureInfo of the real database), written once over the
// model classes: an entity's table, history table and list view are named after it and their
// columns after its [Bind] properties (see schema.sql).
using System.Reflection;
using DataAccessLayer;
using FlexiCRMService;
using ModelLayer;
using MySqlConnector;

namespace CrmServer;

/// <summary>Where an entity class lives in the database.</summary>
public sealed class EntityMeta
{
    private static readonly Dictionary<EnityType, EntityMeta> _byType = typeof(ModelEntity).Assembly.GetTypes()
        .Where(t => t.IsSubclassOf(typeof(ModelEntity)) && !t.IsAbstract && t.GetCustomAttribute<EntityTypeAttribute>(false) != null)
        .Select(t => new EntityMeta(t))
        .ToDictionary(m => m.EntityType);

    private EntityMeta(Type type)
    {
        Type = type;
        EntityType = ModelEntity.GetEntityType(type);
        Columns = Mapper.Bound(type).ToArray();
        Key = Columns.Single(c => BindAttribute.GetBindAttribute(c.Property).IsPrimaryKey);
        Table = "dbo." + type.Name;
        History = Table + "_History";
        // The client's StateOfClientEditCtx sends a state's changes unsigned, though the class
        // does not say so.
        SignSkipped = type.GetCustomAttribute<EntityTypeAttribute>(false)!.IsSignSkipped || type == typeof(StateOfClient);
    }

    public static EntityMeta Of(EnityType type) =>
        _byType.TryGetValue(type, out var meta) ? meta : throw new ArgumentException($"No entity class for {type}");

    public static EntityMeta Of(Type type) => Of(ModelEntity.GetEntityType(type));

    public static IEnumerable<EntityMeta> All => _byType.Values;

    public Type Type { get; }
    public EnityType EntityType { get; }
    public (string Column, PropertyInfo Property)[] Columns { get; }
    public (string Column, PropertyInfo Property) Key { get; }
    public string Table { get; }
    public string History { get; }
    public bool SignSkipped { get; }

    /// <summary>The stored columns: the bound ones and the signature of the version.</summary>
    public string ColumnList => string.Join(", ", Columns.Select(c => c.Column).Append("EntitySignId"));

    public long? Id(ModelEntity entity) => entity.EntityId;
}

public sealed class Records(Db db, IHttpContextAccessor http)
{
    public Session Session => SessionInterceptor.Current(http.HttpContext!)
        ?? throw new CrmError(ErrorCode.SESSION_EXPIRED, "No session", Grpc.Core.StatusCode.Unauthenticated);

    /// <summary>
    /// A page of the entity's list view: the client's WHERE and ORDER BY clauses run as written
    /// against dbo.vw_&lt;Entity&gt; aliased vw; deleted records are left out unless the session's
    /// audit mode takes them in, and with its ActualOn the view reads as it was then (ViewAsOf).
    /// The page asked for is kept inside the pages there are; the reply's Paged carries it with
    /// TotalRow. An entity class paged as it is (CertLink) reads its own view the same way.
    /// </summary>
    /// <summary>
    /// The one SQL Server form in the client's clauses that MariaDB lacks: a cast to BIGINT, which
    /// reads a binary value (a registry number) as a big-endian number.
    /// </summary>
    private static string AsMariaDb(string clause) => System.Text.RegularExpressions.Regex.Replace(clause,
        @"CAST\((\w+) AS BIGINT\)", "CAST(CONV(HEX($1), 16, 10) AS UNSIGNED)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

    public async Task<PagedResult<TView>> Paged<TView>(FilterPaged request) where TView : Model
    {
        var view = "dbo.vw_" + ModelEntity.GetEntityType(typeof(TView));
        var where = (Session.AuditIncludeDeleted ? "TRUE" : "vw.Deleted IS NULL") + (string.IsNullOrWhiteSpace(request.Filter?.WhereClause) ? "" : $" AND ({AsMariaDb(request.Filter.WhereClause)})");
        var order = string.IsNullOrWhiteSpace(request.Filter?.OrderByClause) ? "vw.Id" : request.Filter.OrderByClause;
        await using var connection = await db.Open();
        var at = ("at", (object?)Session.AuditActualOn);
        if (Session.AuditActualOn != null)
            view = $"({await ViewAsOf(connection, view)})";
        var total = Convert.ToInt32(await Db.Scalar(connection, null, $"SELECT COUNT(*) FROM {view} vw WHERE {where}", at));
        var size = request.Paged?.PageSize > 0 ? request.Paged.PageSize : Math.Max(total, 1);
        var lastPage = Math.Max((total + size - 1) / size - 1, 0);
        var page = Math.Clamp(request.Paged?.CurentPage ?? 0, 0, lastPage);
        var rows = await Db.Query<TView>(connection, null,
            $"SELECT * FROM {view} vw WHERE {where} ORDER BY {order} LIMIT @size OFFSET @offset",
            ("size", size), ("offset", page * size), at);
        for (int i = 0; i < rows.Count; i++)
            rows[i].NavigatorIndex = page * size + i + 1;
        return new PagedResult<TView>(rows.ToArray(), new Paged { CurentPage = page, PageSize = size, TotalRow = total });
    }

    /// <summary>
    /// The list view's query as it was just before @at (the audit mode's ActualOn): each table that
    /// keeps a history (each entity's table a view names) reads as its versions current then, a
    /// later deletion not yet made (the columns its history table keeps too).
    /// </summary>
    private static async Task<string> ViewAsOf(MySqlConnection connection, string view)
    {
        var sql = (string)(await Db.Scalar(connection, null,
            "SELECT VIEW_DEFINITION FROM information_schema.VIEWS WHERE TABLE_SCHEMA = 'dbo' AND TABLE_NAME = @name", ("name", view[4..])))!;
        var columns = new List<(string Table, string Column)>();
        await using (var command = Db.Command(connection, null,
                         "SELECT TABLE_NAME, COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = 'dbo' ORDER BY ORDINAL_POSITION"))
        await using (var reader = await command.ExecuteReaderAsync())
            while (await reader.ReadAsync())
                columns.Add((reader.GetString(0), reader.GetString(1)));
        foreach (var meta in EntityMeta.All)
        {
            var name = meta.Type.Name;
            var list = string.Join(", ", columns.Where(c => c.Table == name && columns.Contains((name + "_History", c.Column))).Select(c => AsOf($"`{c.Column}`")));
            var asOf = $"(SELECT {list} FROM {meta.Table} WHERE Updated < @at " +
                $"UNION ALL SELECT {list} FROM {meta.History} WHERE Updated < @at AND Outdated >= @at)";
            sql = System.Text.RegularExpressions.Regex.Replace(sql.Replace($"`dbo`.`{name}`.", $"`{name}`."),
                $@"`dbo`\.`{name}`( `\w+`)?", m => asOf + (m.Groups[1].Success ? m.Groups[1].Value : $" `{name}`"));
        }
        return sql;
    }

    /// <summary>A column as read at @at: a deletion made later is not yet there.</summary>
    private static string AsOf(string column) => column.Trim('`') == "Deleted" ? "IF(Deleted < @at, Deleted, NULL) AS Deleted" : column;

    public async Task<T?> ById<T>(long id) where T : ModelEntity => (T?)await ById(EntityMeta.Of(typeof(T)), id, Session.ReadAt);

    /// <summary>
    /// The record as of the time the session reads at (SetAuditEntityFilter, else the audit mode's
    /// ActualOn: the version that was current just before it), or the current one; null when there is none.
    /// </summary>
    public async Task<ModelEntity?> ById(EntityMeta meta, long id, DateTime? at)
    {
        await using var connection = await db.Open();
        var key = meta.Key.Column;
        var sql = at == null
            ? $"SELECT * FROM {meta.Table} WHERE {key} = @id"
            : $"SELECT {string.Join(", ", meta.ColumnList.Split(", ").Select(AsOf))} FROM {meta.Table} WHERE {key} = @id AND Updated < @at " +
              $"UNION ALL SELECT {meta.ColumnList} FROM {meta.History} WHERE {key} = @id AND Updated < @at AND Outdated >= @at";
        return (ModelEntity?)(await Db.Query(meta.Type, connection, null, sql, ("id", id), ("at", at))).FirstOrDefault();
    }

    /// <summary>
    /// The record (as it was on the audit mode's date, if one is set) and its versions: the
    /// current one (Outdated null) first, then older ones.
    /// </summary>
    public async Task<IFlexiCRMService.EntityAndHistory> WithHistory(EnityType type, long id)
    {
        var meta = EntityMeta.Of(type);
        var entity = await ById(meta, id, Session.AuditActualOn);
        await using var connection = await db.Open();
        var key = meta.Key.Column;
        var entries = await Db.Query<HistoryEntry>(connection, null,
            $"SELECT NULL AS Outdated, s.Signed FROM {meta.Table} t LEFT JOIN dbo.EntitySign s ON s.Id = t.EntitySignId WHERE t.{key} = @id " +
            $"UNION ALL SELECT h.Outdated, s.Signed FROM {meta.History} h LEFT JOIN dbo.EntitySign s ON s.Id = h.EntitySignId WHERE h.{key} = @id " +
            "ORDER BY Outdated IS NULL DESC, Outdated DESC", ("id", id));
        return new IFlexiCRMService.EntityAndHistory(entity!, entries.ToArray());
    }

    /// <summary>
    /// Reserves a signed update: the record id (a new one when none is sent), a signature row that
    /// holds the lock (entity, operator, time), the lock time and the type's extra id.
    /// </summary>
    public async Task<SystemParams> ObtainIdsForSign(EnityType type, long? exArg, SystemParams request)
    {
        var meta = EntityMeta.Of(type);
        var now = Clock.Now;
        await using var connection = await db.Open();
        var id = request?.RecordId;
        if (id == null)
        {
            await Db.Exec(connection, null,
                "INSERT INTO dbo.IdSequence (EntityTypeId, LastId) VALUES (@type, LAST_INSERT_ID(1)) " +
                "ON DUPLICATE KEY UPDATE LastId = LAST_INSERT_ID(LastId + 1)", ("type", (byte)meta.EntityType));
            id = Convert.ToInt64(await Db.Scalar(connection, null, "SELECT LAST_INSERT_ID()"));
        }
        await Db.Exec(connection, null,
            "INSERT INTO dbo.EntitySign (EntityTypeId, EntityId, OperatorId, LockTime) VALUES (@type, @id, @op, @now)",
            ("type", (byte)meta.EntityType), ("id", id), ("op", Session.OperatorId), ("now", now));
        var signId = Convert.ToInt64(await Db.Scalar(connection, null, "SELECT LAST_INSERT_ID()"));
        return new SystemParams { RecordId = id, EntitySignId = signId, LockTime = now, ExId = await ExId(connection, meta, exArg, request?.RecordId == null, id.Value) };
    }

    /// <summary>
    /// The extra id of the reservation: a unit's number under the parent sent as ExArg (one past
    /// the highest there), a new end entity's registry number (its record id); null otherwise.
    /// </summary>
    private static async Task<long?> ExId(MySqlConnection connection, EntityMeta meta, long? exArg, bool isNew, long id) => meta.EntityType switch
    {
        EnityType.OrgUnit when exArg != null => Convert.ToInt64(await Db.Scalar(connection, null,
            "SELECT COALESCE(MAX(InsideParentNum), 0) + 1 FROM dbo.OrgUnit WHERE ParentOUId = @parent", ("parent", exArg))),
        EnityType.PkiEndEntity when isNew => id,
        _ => null,
    };

    /// <summary>Stores a signed version in one transaction; <paramref name="more"/> adds to it.</summary>
    public async Task<T> Update<T>(EntitySign sign, T entity, Func<MySqlConnection, MySqlTransaction, Task>? more = null) where T : ModelEntity
    {
        await using var connection = await db.Open();
        await using (var tx = await connection.BeginTransactionAsync())
        {
            await Save(connection, tx, sign, entity);
            if (more != null)
                await more(connection, tx);
            await tx.CommitAsync();
        }
        return (T)(await ById(EntityMeta.Of(typeof(T)), EntityMeta.Of(typeof(T)).Id(entity)!.Value, null))!;
    }

    /// <summary>
    /// Checks the lock the signature was made under (see CheckLock) and that the editor saw the
    /// current version (SelectedStateId), moves the current version to the history and stores the
    /// new one with its signature.
    /// </summary>
    public async Task Save(MySqlConnection connection, MySqlTransaction tx, EntitySign sign, ModelEntity entity)
    {
        var meta = EntityMeta.Of(entity.GetType());
        var key = meta.Key.Column;
        if (meta.Id(entity) == null)
            meta.Key.Property.SetValue(entity, Mapper.To(sign.EntityId, meta.Key.Property.PropertyType));
        var id = meta.Id(entity)!.Value;
        var lockTime = await CheckLock(connection, tx, meta, sign, id);
        if (entity.Updated == default)
            entity.Updated = lockTime;
        var current = await Db.Row(connection, tx, $"SELECT EntitySignId, Deleted FROM {meta.Table} WHERE {key} = @id FOR UPDATE", ("id", id));
        var values = meta.Columns.Select(c => (Column: c.Column, Value: c.Property.GetValue(entity)))
            .Append((Column: "EntitySignId", Value: (object?)sign.EntitySignId)).ToArray();
        if (current != null)
        {
            if (current["Deleted"] != null)
                throw new CrmError(ErrorCode.CANT_UPDATE_DELETED_RECORD, "The record has been deleted");
            if ((current["EntitySignId"] as long? ?? 0) != (sign.SelectedStateId ?? 0))
                throw new CrmError(ErrorCode.RECORD_UPDATED_BY_ANOTHER_OPERATOR, "The record has been changed since it was opened");
            await Db.Exec(connection, tx,
                $"INSERT INTO {meta.History} ({meta.ColumnList}, Outdated) SELECT {meta.ColumnList}, @outdated FROM {meta.Table} WHERE {key} = @id",
                ("outdated", entity.Updated), ("id", id));
            var set = values.Where(v => v.Column != key && v.Column != "Created" && v.Column != "Deleted");
            await Db.Exec(connection, tx,
                $"UPDATE {meta.Table} SET {string.Join(", ", set.Select(v => $"{v.Column} = @{v.Column}"))} WHERE {key} = @{key}",
                values);
        }
        else
        {
            if (entity.Created == default)
                entity.Created = entity.Updated;
            var insert = values.Where(v => v.Column != "Deleted").ToArray();
            await Db.Exec(connection, tx,
                $"INSERT INTO {meta.Table} ({string.Join(", ", insert.Select(v => v.Column))}) VALUES ({string.Join(", ", insert.Select(v => "@" + v.Column))})",
                insert);
        }
        await Db.Exec(connection, tx,
            "UPDATE dbo.EntitySign SET Signature = @signature, CertLinkId = @cert, SelectedStateId = @state, Signed = @signed WHERE Id = @id",
            ("signature", sign.Signature), ("cert", sign.CertLinkId), ("state", sign.SelectedStateId), ("signed", entity.Updated), ("id", sign.EntitySignId));
    }

    /// <summary>
    /// Checks the lock a signature was made under (unused, of this record, of this operator, not
    /// older than TwoStepTransactTimeout seconds) and returns its time. The stand-in cannot check
    /// the vendor's signature itself: it requires one.
    /// </summary>
    public async Task<DateTime> CheckLock(MySqlConnection connection, MySqlTransaction tx, EntityMeta meta, EntitySign sign, long id)
    {
        var now = Clock.Now;
        var timeout = Convert.ToInt32(await Db.Scalar(connection, tx, "SELECT TwoStepTransactTimeout FROM dbo.ConfigOptions"));
        var lockRow = await Db.Row(connection, tx, "SELECT * FROM dbo.EntitySign WHERE Id = @id FOR UPDATE", ("id", sign.EntitySignId));
        if (lockRow == null || Convert.ToByte(lockRow["EntityTypeId"]) != (byte)meta.EntityType || Convert.ToInt64(lockRow["EntityId"]) != id
            || sign.EntityId != id || Convert.ToInt64(lockRow["OperatorId"]) != Session.OperatorId || lockRow["Signed"] != null
            || (DateTime)lockRow["LockTime"]! < now.AddSeconds(-timeout))
            throw new CrmError(ErrorCode.TRANSACTION_TIMEOUT, "The record lock has expired, was used or belongs to another record; save again");
        if (!meta.SignSkipped && (sign.Signature == null || sign.Signature.Length == 0))
            throw new CrmError(ErrorCode.INVALID_SIGNATURE, "The record is not signed");
        return (DateTime)lockRow["LockTime"]!;
    }

    /// <summary>
    /// A version the server makes itself, which no operator signs: each live row of the type that
    /// <paramref name="where"/> picks moves to the history and gets <paramref name="set"/>, updated
    /// at <paramref name="now"/> with no signature. Returns how many rows changed.
    /// </summary>
    public static async Task<int> Restate(MySqlConnection connection, MySqlTransaction tx, Type type, DateTime now,
        string set, string where, params (string, object?)[] args)
    {
        var meta = EntityMeta.Of(type);
        var all = args.Append(("now", (object?)now)).ToArray();
        await Db.Exec(connection, tx,
            $"INSERT INTO {meta.History} ({meta.ColumnList}, Outdated) SELECT {meta.ColumnList}, @now FROM {meta.Table} WHERE Deleted IS NULL AND ({where})", all);
        return await Db.Exec(connection, tx,
            $"UPDATE {meta.Table} SET {set}, Updated = @now, EntitySignId = NULL WHERE Deleted IS NULL AND ({where})", all);
    }

    /// <summary>Marks the record deleted; <paramref name="check"/> may refuse or delete dependants first.</summary>
    public async Task Delete<T>(long id, Func<MySqlConnection, MySqlTransaction, DateTime, Task>? check = null) where T : ModelEntity
    {
        var meta = EntityMeta.Of(typeof(T));
        var now = Clock.Now;
        await using var connection = await db.Open();
        await using var tx = await connection.BeginTransactionAsync();
        if (check != null)
            await check(connection, tx, now);
        var count = await Db.Exec(connection, tx,
            $"UPDATE {meta.Table} SET Deleted = @now WHERE {meta.Key.Column} = @id AND Deleted IS NULL", ("now", now), ("id", id));
        if (count == 0)
            throw new CrmError(ErrorCode.CAN_NOT_DELETE_RECORD, "The record does not exist or has been deleted");
        await tx.CommitAsync();
    }

    /// <summary>
    /// Marks the record deleted; refused while a live row of another table refers to it
    /// (<paramref name="usedBy"/>: "Table.Column" each, or "Table.condition" on @id).
    /// </summary>
    public Task DeleteIfUnused<T>(long id, params string[] usedBy) where T : ModelEntity =>
        Delete<T>(id, (connection, tx, _) => RefuseIfUsed(connection, tx, id, usedBy));

    /// <summary>
    /// Refuses (CAN_NOT_DELETE_RECORD) while a live row of another table refers to the record
    /// <paramref name="id"/> (<paramref name="usedBy"/>: "Table.Column" each, or "Table.condition" on @id).
    /// </summary>
    public static async Task RefuseIfUsed(MySqlConnection connection, MySqlTransaction tx, long id, params string[] usedBy)
    {
        foreach (var reference in usedBy)
        {
            var (table, column) = (reference[..reference.IndexOf('.')], reference[(reference.IndexOf('.') + 1)..]);
            if (Convert.ToInt64(await Db.Scalar(connection, tx,
                    $"SELECT COUNT(*) FROM dbo.{table} WHERE {(column.Contains("@id") ? column : column + " = @id")} AND Deleted IS NULL", ("id", id))) > 0)
                throw new CrmError(ErrorCode.CAN_NOT_DELETE_RECORD, $"The record is still used by {table}");
        }
    }

    /// <summary>
    /// The signature of the record's current version, or of the version signed at
    /// <paramref name="signed"/>; an empty one (no Signature) when there is none.
    /// </summary>
    public async Task<EntitySignView> SignatureInfo(EnityType type, long id, DateTime? signed)
    {
        var meta = EntityMeta.Of(type);
        await using var connection = await db.Open();
        var rows = signed == null
            ? await Db.Query<EntitySignView>(connection, null,
                $"SELECT v.* FROM dbo.vw_EntitySign v JOIN {meta.Table} t ON v.Id = t.EntitySignId WHERE t.{meta.Key.Column} = @id", ("id", id))
            : await Db.Query<EntitySignView>(connection, null,
                "SELECT * FROM dbo.vw_EntitySign WHERE EntityTypeId = @type AND EntityId = @id AND Updated = @signed",
                ("type", (byte)type), ("id", id), ("signed", signed));
        return rows.FirstOrDefault() ?? new EntitySignView();
    }

    /// <summary>A lookup list: every row of the table named after the class.</summary>
    public async Task<T[]> List<T>() where T : Model
    {
        await using var connection = await db.Open();
        return (await Db.Query<T>(connection, null, $"SELECT * FROM dbo.{typeof(T).Name} ORDER BY 1")).ToArray();
    }
}
