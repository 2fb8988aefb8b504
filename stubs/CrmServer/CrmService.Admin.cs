// Stand-in for the product's server: the administration jobs of the main window's menu. Passwords
// (one's own change and an administrator's reset, in two steps as ChangeOperatorPwdForm makes them),
// the system configuration, and the database maintenance views (index fragmentation read from
// MariaDB's own statistics, the maintenance logs from the stand-in's log tables, and its maintenance
// jobs: their list, info, schedule, enabling and a run now).
using System.Security.Cryptography;
using FlexiCRMService;
using ModelLayer;
using MySqlConnector;
using static FlexiCRMService.IFlexiCRMService;

namespace CrmServer;

public sealed partial class CrmService
{
    #region Passwords

    /// <summary>
    /// Step one of changing one's own password: issues a stamp (PwdUpdateTS, the Salt of the
    /// answer) and the next change counter (PwdUpdatesCtr, ServerEntityId) for the session's
    /// operator, and gives the stored password salt, which keys the old password's proof.
    /// </summary>
    public async ValueTask<MyNewPasswordUID> GenMyNewPasswordUID()
    {
        var operatorId = records.Session.OperatorId;
        await using var connection = await db.Open();
        var (stamp, counter) = await IssuePasswordUpdate(connection, operatorId, operatorId);
        var salt = await Db.Scalar(connection, null, "SELECT PwdSalt FROM dbo.OperatorAuth WHERE OperatorId = @id", ("id", operatorId)) as byte[];
        return new MyNewPasswordUID(operatorId, stamp, counter, salt ?? []);
    }

    /// <summary>
    /// Step two of changing one's own password: the proof is HMAC-SHA1 keyed by the stored
    /// password hash over {3, 1}, the index salt (operator id, counter, stamp), the full salt
    /// (SHA-1 of the index salt and the client's challenge) and the new hash. The new hash is
    /// SHA-1 of the new UTF-16LE password and the full salt, so the full salt becomes the password
    /// salt that both logins use. A wrong old password counts a failed attempt.
    /// </summary>
    public async ValueTask ChangeUserPasswordEx(ChangeUserPasswordExRequest request)
    {
        var session = records.Session;
        await using var connection = await db.Open();
        var fullSalt = await CheckPasswordUpdate(connection, session.OperatorId, session.OperatorId, 3,
            request.Salt, request.Challenge, request.NewHash, request.Proof);
        await Db.Exec(connection, null,
            "UPDATE dbo.OperatorAuth SET PwdHash = @hash, PwdSalt = @salt, PwdChanged = @now, PwdWasReset = 0, PwdResetBy = NULL, " +
            "AuthFails = 0, PwdUpdateTS = NULL, PwdUpdateBy = NULL WHERE OperatorId = @id",
            ("hash", request.NewHash), ("salt", fullSalt), ("now", Clock.Now), ("id", session.OperatorId));
        // A session opened only to change the password may now do everything.
        await Db.Exec(connection, null, "UPDATE dbo.UserSession SET PwdChangeOnly = 0 WHERE SessionToken = @token", ("token", session.Token));
    }

    /// <summary>
    /// Step one of an administrator setting another operator's password: as GenMyNewPasswordUID,
    /// the stamp and counter are the operator's, the salt is the administrator's own (the proof is
    /// keyed by the administrator's password). Supervisors only.
    /// </summary>
    public async ValueTask<OperNewPasswordUID> GenOperNewPasswordUID(EntityId operatorId)
    {
        var callerId = records.Session.OperatorId;
        await using var connection = await db.Open();
        await RequireSupervisor(connection, callerId);
        if (await Db.Scalar(connection, null, "SELECT OperatorId FROM dbo.Operator WHERE OperatorId = @id AND Deleted IS NULL", ("id", operatorId.Value)) == null)
            throw new CrmError(ErrorCode.USER_DOES_NOT_EXIST, "No such operator", Grpc.Core.StatusCode.NotFound);
        var (stamp, counter) = await IssuePasswordUpdate(connection, operatorId.Value, callerId);
        var salt = await Db.Scalar(connection, null, "SELECT PwdSalt FROM dbo.OperatorAuth WHERE OperatorId = @id", ("id", callerId)) as byte[];
        return new OperNewPasswordUID(stamp, counter, salt ?? []);
    }

    /// <summary>
    /// Step two of the reset: as ChangeUserPasswordEx with {2, 1} and the administrator's password
    /// hash as the key. The operator must change the password at the next login (PwdWasReset),
    /// and the reset is recorded as the administrator's.
    /// </summary>
    public async ValueTask ResetOperatorPasswordEx(ResetOperatorPasswordExRequest request)
    {
        var callerId = records.Session.OperatorId;
        var operatorId = request.OperatorId.Value;
        await using var connection = await db.Open();
        await RequireSupervisor(connection, callerId);
        var fullSalt = await CheckPasswordUpdate(connection, operatorId, callerId, 2,
            request.Salt, request.Challenge, request.NewHash, request.Proof);
        await Db.Exec(connection, null,
            "UPDATE dbo.OperatorAuth SET PwdHash = @hash, PwdSalt = @salt, PwdChanged = @now, PwdWasReset = 1, PwdResetBy = @by, " +
            "AuthFails = 0, PwdUpdateTS = NULL, PwdUpdateBy = NULL WHERE OperatorId = @id",
            ("hash", request.NewHash), ("salt", fullSalt), ("now", Clock.Now), ("by", callerId), ("id", operatorId));
    }

    /// <summary>
    /// Issues a new stamp and counter for a password update of the operator, by the operator or an
    /// administrator. An operator without a password row gets one with a random salt and no hash
    /// (no login works until the password is set).
    /// </summary>
    private static async Task<(long Stamp, long Counter)> IssuePasswordUpdate(MySqlConnection connection, long operatorId, long byId)
    {
        var now = Clock.Now;
        var stamp = BitConverter.ToInt64(RandomNumberGenerator.GetBytes(8));
        await Db.Exec(connection, null,
            "INSERT INTO dbo.OperatorAuth (OperatorId, PwdSalt, PwdUpdateTS, PwdUpdatesCtr, PwdUpdateIssued, PwdUpdateBy) " +
            "VALUES (@id, @salt, @stamp, 1, @now, @by) " +
            "ON DUPLICATE KEY UPDATE PwdUpdateTS = @stamp, PwdUpdatesCtr = PwdUpdatesCtr + 1, PwdUpdateIssued = @now, PwdUpdateBy = @by",
            ("id", operatorId), ("salt", RandomNumberGenerator.GetBytes(16)), ("stamp", stamp), ("now", now), ("by", byId));
        var counter = Convert.ToInt64(await Db.Scalar(connection, null, "SELECT PwdUpdatesCtr FROM dbo.OperatorAuth WHERE OperatorId = @id", ("id", operatorId)));
        return (stamp, counter);
    }

    /// <summary>
    /// Checks step two of a password update of the operator by byId (the operator itself or an
    /// administrator): the stamp must be the one issued to byId and not older than
    /// TwoStepTransactTimeout, and the proof must verify with byId's password hash. The stamp is
    /// used once. Returns the full salt, the new password salt.
    /// </summary>
    private async Task<byte[]> CheckPasswordUpdate(MySqlConnection connection, long operatorId, long byId, byte kind,
        long stamp, byte[]? challenge, byte[]? newHash, byte[]? proof)
    {
        var options = await GetConfigOptions();
        var now = Clock.Now;
        var target = await Db.Row(connection, null,
            "SELECT PwdUpdateTS, PwdUpdatesCtr, PwdUpdateIssued, PwdUpdateBy FROM dbo.OperatorAuth WHERE OperatorId = @id", ("id", operatorId));
        await Db.Exec(connection, null, "UPDATE dbo.OperatorAuth SET PwdUpdateTS = NULL, PwdUpdateBy = NULL WHERE OperatorId = @id AND PwdUpdateTS = @stamp",
            ("id", operatorId), ("stamp", stamp));
        if (target == null || target["PwdUpdateTS"] as long? != stamp || target["PwdUpdateBy"] as long? != byId
            || target["PwdUpdateIssued"] is not DateTime issued || issued < now.AddSeconds(-Math.Max((int)options.TwoStepTransactTimeout, 1)))
            throw new CrmError(ErrorCode.TRANSACTION_TIMEOUT, "The password change was not started or has expired; start it again");
        if (challenge == null || challenge.Length == 0 || newHash is not { Length: 20 } || proof == null)
            throw new CrmError(ErrorCode.WRONG_COMMAND_DIGEST, "Malformed password change", Grpc.Core.StatusCode.InvalidArgument);

        byte[] indexSalt = [.. BitConverter.GetBytes(operatorId), .. BitConverter.GetBytes(Convert.ToInt64(target["PwdUpdatesCtr"])), .. BitConverter.GetBytes(stamp)];
        var fullSalt = SHA1.HashData([.. indexSalt, .. challenge]);
        var key = await Db.Scalar(connection, null, "SELECT PwdHash FROM dbo.OperatorAuth WHERE OperatorId = @id", ("id", byId)) as byte[];
        if (key == null || !CryptographicOperations.FixedTimeEquals(HMACSHA1.HashData(key, (byte[])[kind, 1, .. indexSalt, .. fullSalt, .. newHash]), proof))
        {
            await Db.Exec(connection, null, "UPDATE dbo.OperatorAuth SET AuthFails = LEAST(AuthFails + 1, 255) WHERE OperatorId = @id", ("id", byId));
            throw new CrmError(ErrorCode.WRONG_PASSWORD, "The current password is wrong", Grpc.Core.StatusCode.PermissionDenied);
        }
        return fullSalt;
    }

    private static async Task RequireSupervisor(MySqlConnection connection, long operatorId)
    {
        if (!Convert.ToBoolean(await Db.Scalar(connection, null, "SELECT Supervisor FROM dbo.Operator WHERE OperatorId = @id", ("id", operatorId)) ?? false))
            throw new CrmError(ErrorCode.PERMISSION_DENIED, "Only a supervisor may do this", Grpc.Core.StatusCode.PermissionDenied);
    }

    #endregion

    #region System configuration

    /// <summary>
    /// Stores every member of the settings that has a column in ConfigOptions (one row) and
    /// answers the stored settings.
    /// </summary>
    public async ValueTask<ConfigOptions> SetConfigOptions(ConfigOptions configOptions)
    {
        await using var connection = await db.Open();
        var current = await Db.Row(connection, null, "SELECT * FROM dbo.ConfigOptions")
            ?? throw new CrmError(ErrorCode.UnknownCode, "The configuration row is missing", Grpc.Core.StatusCode.Internal);
        var values = new List<(string, object?)>();
        foreach (var column in current.Keys.Where(c => !c.Equals("Id", StringComparison.OrdinalIgnoreCase)))
        {
            var property = typeof(ConfigOptions).GetProperty(column);
            if (property != null && property.CanRead)
                values.Add((column, property.GetValue(configOptions)));
        }
        // The column names come from the table itself; the values go as parameters.
        await Db.Exec(connection, null,
            "UPDATE dbo.ConfigOptions SET " + string.Join(", ", values.Select(v => $"`{v.Item1}` = @{v.Item1}")) + " WHERE Id = 1",
            [.. values]);
        return await GetConfigOptions();
    }

    #endregion

    #region Database maintenance

    /// <summary>
    /// Every index of the database's tables (InnoDB's persistent statistics: the clustered index,
    /// PRIMARY or the generated one, and the secondary ones) with its size in pages; the
    /// fragmentation is the table's free space (DATA_FREE) against its data (DATA_LENGTH).
    /// </summary>
    public async ValueTask<IndexesFragmentation[]> srvGetIndexesFragmentation()
    {
        await using var connection = await db.Open();
        return (await Db.Query<IndexesFragmentation>(connection, null,
            "SELECT CAST(ROW_NUMBER() OVER (ORDER BY frag.AvgFragmPercent DESC, frag.ObjectName, frag.IndexName) AS SIGNED) AS Id, frag.* FROM (" +
            "SELECT NOW(3) AS ActualOn, t.TABLE_SCHEMA AS DatabaseName, t.TABLE_SCHEMA AS SchemaName, t.TABLE_NAME AS ObjectName, " +
            "s.index_name AS IndexName, 'USER_TABLE' AS ObjectType, " +
            "IF(s.index_name IN ('PRIMARY', 'GEN_CLUST_INDEX'), 'CLUSTERED INDEX', 'NONCLUSTERED INDEX') AS IndexType, " +
            "1 AS PartitionNumber, CAST(s.stat_value AS SIGNED) AS PageCount, " +
            "IF(COALESCE(t.DATA_LENGTH, 0) = 0, 0, LEAST(100, 100 * t.DATA_FREE / t.DATA_LENGTH)) AS AvgFragmPercent " +
            "FROM information_schema.TABLES t JOIN mysql.innodb_index_stats s ON s.database_name = t.TABLE_SCHEMA AND s.table_name = t.TABLE_NAME " +
            "WHERE t.TABLE_SCHEMA = DATABASE() AND t.TABLE_TYPE = 'BASE TABLE' AND s.stat_name = 'size') frag " +
            "ORDER BY Id")).ToArray();
    }

    /// <summary>
    /// The maintenance jobs (every row of MaintenanceJob, named by JobName) after the heading of
    /// their group, whose code is theirs with the low byte cleared.
    /// </summary>
    public async ValueTask<MaintenanceJobRegistry[]> srvGetVisibleMaintenanceJobs() =>
        await Rows<MaintenanceJobRegistry>(
            "SELECT DISTINCT JobCode & 0xFF00 AS JobCode, 'Maintenance jobs' AS DisplayNameInGroup, 'Maintenance jobs' AS FullDisplayName, TRUE AS IsRootNode " +
            "FROM dbo.MaintenanceJob UNION ALL SELECT JobCode, JobName, JobName, FALSE FROM dbo.MaintenanceJob ORDER BY JobCode, IsRootNode DESC");

    /// <summary>The maintenance commands run and their outcome, the latest first.</summary>
    public async ValueTask<CommonMaintenanceLog[]> srvGetCommonMaintenanceLog() =>
        await Rows<CommonMaintenanceLog>("SELECT * FROM dbo.MaintenanceLog ORDER BY StartTime DESC, EventId DESC");

    /// <summary>The logged steps of the job's runs, the latest first.</summary>
    public async ValueTask<MaintenanceJobLog[]> srvGetMaintenanceJobLog(JobId jobId) =>
        await Rows<MaintenanceJobLog>("SELECT * FROM dbo.MaintenanceJobLog WHERE JobCode = @code ORDER BY RunDate DESC, RunTime DESC, EventId DESC",
            ("code", jobId.JobCode));

    /// <summary>
    /// The job: its description, whether it is enabled, its last run and, when enabled, the next
    /// run its daily schedules give (dates yyyymmdd, times hhmmss, 0 when there is none).
    /// </summary>
    public async ValueTask<MaintenanceJobInfo[]> srvGetMaintenanceJobInfo(JobId jobId)
    {
        var info = await Rows<MaintenanceJobInfo>("SELECT * FROM dbo.MaintenanceJob WHERE JobCode = @code", ("code", jobId.JobCode));
        if (info.Length == 0)
            throw new CrmError(ErrorCode.UnknownCode, $"No maintenance job {jobId.JobCode}", Grpc.Core.StatusCode.NotFound);
        var now = Clock.Now;
        var next = info[0].Enabled == 0 ? null : (await srvGetMaintenanceJobSchedule(jobId))
            .Where(s => s.FreqType == 4 && (s.ActiveStartDate ?? 0) <= s.ActiveEndDate)
            .Select(s =>
            {
                var at = now.Date.AddHours(s.ActiveStartTime / 10000).AddMinutes(s.ActiveStartTime / 100 % 100).AddSeconds(s.ActiveStartTime % 100);
                return (DateTime?)(at > now ? at : at.AddDays(Math.Max(s.FreqInterval, 1)));
            })
            .Min();
        info[0].NextRunDate = next == null ? 0 : next.Value.Year * 10000 + next.Value.Month * 100 + next.Value.Day;
        info[0].NextRunTime = next == null ? 0 : next.Value.Hour * 10000 + next.Value.Minute * 100 + next.Value.Second;
        return info;
    }

    public async ValueTask<MaintenanceJobSchedule[]> srvGetMaintenanceJobSchedule(JobId jobId) =>
        await Rows<MaintenanceJobSchedule>("SELECT * FROM dbo.MaintenanceJobSchedule WHERE JobCode = @code ORDER BY ScheduleNum", ("code", jobId.JobCode));

    public async ValueTask srvEnableMaintenanceJob(srvEnableMaintenanceJobRequest request)
    {
        await using var connection = await db.Open();
        if (await Db.Exec(connection, null, "UPDATE dbo.MaintenanceJob SET Enabled = @enabled WHERE JobCode = @code",
                ("enabled", request.Enabled ? 1 : 0), ("code", request.JobId.JobCode)) == 0
            && await Db.Scalar(connection, null, "SELECT JobCode FROM dbo.MaintenanceJob WHERE JobCode = @code", ("code", request.JobId.JobCode)) == null)
            throw new CrmError(ErrorCode.UnknownCode, $"No maintenance job {request.JobId.JobCode}", Grpc.Core.StatusCode.NotFound);
    }

    /// <summary>
    /// Runs the job now (job 1: ANALYZE TABLE on every table of dbo) and logs it in the job's log
    /// and the common maintenance log; the job's last run records the outcome.
    /// </summary>
    public async ValueTask srvStartMaintenanceJob(JobId jobId)
    {
        await using var connection = await db.Open();
        var jobName = await Db.Scalar(connection, null, "SELECT JobName FROM dbo.MaintenanceJob WHERE JobCode = @code", ("code", jobId.JobCode)) as string
            ?? throw new CrmError(ErrorCode.UnknownCode, $"No maintenance job {jobId.JobCode}", Grpc.Core.StatusCode.NotFound);
        var started = Clock.Now;
        var tables = new List<string>();
        await using (var command = Db.Command(connection, null,
                         "SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_NAME"))
        await using (var reader = await command.ExecuteReaderAsync())
            while (await reader.ReadAsync())
                tables.Add(reader.GetString(0));
        string? error = null;
        int? errorNumber = null;
        try
        {
            // The names come from the database's own catalog.
            if (tables.Count > 0)
                await Db.Exec(connection, null, "ANALYZE TABLE " + string.Join(", ", tables.Select(t => $"dbo.`{t.Replace("`", "``")}`")));
        }
        catch (MySqlConnector.MySqlException e)
        {
            (error, errorNumber) = (e.Message, e.Number);
        }
        var ended = Clock.Now;
        int Date(DateTime d) => d.Year * 10000 + d.Month * 100 + d.Day;
        int Time(DateTime d) => d.Hour * 10000 + d.Minute * 100 + d.Second;
        await Db.Exec(connection, null,
            "INSERT INTO dbo.MaintenanceLog (CommandType, StartTime, EndTime, ErrorNumber, ErrorMessage) VALUES ('ANALYZE TABLE', @start, @end, @number, @error)",
            ("start", started), ("end", ended), ("number", errorNumber), ("error", error));
        await Db.Exec(connection, null,
            "INSERT INTO dbo.MaintenanceJobLog (JobCode, JobName, StepName, Severity, RunStatus, RunDate, RunTime, RunDuration, Server, MessageId, Message) " +
            "VALUES (@code, @name, 'Analyze tables', @severity, @status, @date, @time, @duration, @server, @number, @message)",
            ("code", jobId.JobCode), ("name", jobName), ("severity", error == null ? 0 : 16), ("status", error == null ? 1 : 0),
            ("date", Date(started)), ("time", Time(started)), ("duration", (int)(ended - started).TotalSeconds), ("server", Environment.MachineName),
            ("number", errorNumber ?? 0), ("message", error ?? $"{tables.Count} tables analyzed"));
        await Db.Exec(connection, null,
            "UPDATE dbo.MaintenanceJob SET LastRunDate = @date, LastRunTime = @time, LastRunOutcome = @outcome WHERE JobCode = @code",
            ("date", Date(started)), ("time", Time(started)), ("outcome", error == null ? 1 : 0), ("code", jobId.JobCode));
        if (error != null)
            throw new CrmError(ErrorCode.UnknownCode, "The maintenance job failed: " + error);
    }

    #endregion
}
