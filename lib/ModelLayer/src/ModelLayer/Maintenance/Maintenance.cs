using System;
using System.Data;
using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// A database maintenance job as the maintenance form lists it; JobCode is its code, IsRootNode
/// marks a group heading.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class MaintenanceJobRegistry : Model
{
    [Bind("JobCode", SqlDbType.SmallInt)]
    public short JobCode { get; set; }

    [Bind("DisplayNameInGroup", SqlDbType.NVarChar)]
    public string DisplayNameInGroup { get; set; }

    [Bind("FullDisplayName", SqlDbType.NVarChar)]
    public string FullDisplayName { get; set; }

    [Bind("IsRootNode", SqlDbType.Bit)]
    public bool IsRootNode { get; set; }
}

/// <summary>
/// State of a maintenance job. Dates are packed yyyymmdd and times hhmmss.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class MaintenanceJobInfo : Model
{
    [Bind("Description", SqlDbType.NVarChar)]
    public string Description { get; set; }

    [Bind("Enabled", SqlDbType.Int)]
    public int Enabled { get; set; }

    [Bind("LastRunDate", SqlDbType.Int)]
    public int LastRunDate { get; set; }

    [Bind("LastRunTime", SqlDbType.Int)]
    public int LastRunTime { get; set; }

    [Bind("LastRunOutcome", SqlDbType.Int)]
    public int LastRunOutcome { get; set; }

    [Bind("NextRunDate", SqlDbType.Int)]
    public int NextRunDate { get; set; }

    [Bind("NextRunTime", SqlDbType.Int)]
    public int NextRunTime { get; set; }
}

/// <summary>
/// A schedule of a maintenance job, in the SQL Server Agent encoding (freq_type, freq_interval
/// ...). Dates are packed yyyymmdd and times hhmmss.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class MaintenanceJobSchedule : Model
{
    [Bind("FreqType", SqlDbType.Int)]
    public int FreqType { get; set; }

    [Bind("FreqInterval", SqlDbType.Int)]
    public int FreqInterval { get; set; }

    [Bind("FreqSubdayType", SqlDbType.Int)]
    public int FreqSubdayType { get; set; }

    [Bind("FreqSubdayInterval", SqlDbType.Int)]
    public int FreqSubdayInterval { get; set; }

    [Bind("FreqRelativeInterval", SqlDbType.Int)]
    public int FreqRelativeInterval { get; set; }

    [Bind("FreqRecurrenceFactor", SqlDbType.Int)]
    public int FreqRecurrenceFactor { get; set; }

    [Bind("ActiveStartDate", SqlDbType.Int)]
    public int? ActiveStartDate { get; set; }

    [Bind("ActiveEndDate", SqlDbType.Int)]
    public int ActiveEndDate { get; set; }

    [Bind("ActiveStartTime", SqlDbType.Int)]
    public int ActiveStartTime { get; set; }

    [Bind("ActiveEndTime", SqlDbType.Int)]
    public int ActiveEndTime { get; set; }
}

/// <summary>
/// A step of a maintenance job run. RunDate is packed yyyymmdd, RunTime hhmmss, RunDuration in
/// seconds.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class MaintenanceJobLog : Model
{
    [Bind("EventId", SqlDbType.Int)]
    public int EventId { get; set; }

    [Bind("JobName", SqlDbType.NVarChar)]
    public string JobName { get; set; }

    [Bind("StepName", SqlDbType.NVarChar)]
    public string StepName { get; set; }

    [Bind("Severity", SqlDbType.Int)]
    public int Severity { get; set; }

    [Bind("RunStatus", SqlDbType.Int)]
    public int RunStatus { get; set; }

    [Bind("RunDate", SqlDbType.Int)]
    public int RunDate { get; set; }

    [Bind("RunTime", SqlDbType.Int)]
    public int RunTime { get; set; }

    [Bind("RunDuration", SqlDbType.Int)]
    public int RunDuration { get; set; }

    /// <summary>
    /// Start of the run, e.g. "15.03.2024 09:30:05"
    /// </summary>
    [ProtoIgnore]
    public string RunDateTimeString => FormatRunDateTime();

    [ProtoIgnore]
    public TimeSpan RunDurationTimeSpan => TimeSpan.FromSeconds(RunDuration);

    [Bind("Server", SqlDbType.NVarChar)]
    public string Server { get; set; }

    [Bind("MessageId", SqlDbType.Int)]
    public int MessageId { get; set; }

    [Bind("Message", SqlDbType.NVarChar)]
    public string Message { get; set; }

    private string FormatRunDateTime()
    {
        if (RunDate <= 0)
            return null;
        return $"{RunDate % 100:D2}.{RunDate / 100 % 100:D2}.{RunDate / 10000} {RunTime / 10000:D2}:{RunTime / 100 % 100:D2}:{RunTime % 100:D2}";
    }
}

/// <summary>
/// Activity record of a maintenance job.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class MaintenanceJobActivity : Model
{
}

/// <summary>
/// An entry of the common maintenance log: a maintenance command and its outcome.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class CommonMaintenanceLog : Model
{
    [Bind("EventId", SqlDbType.Int)]
    public int EventId { get; set; }

    [Bind("CommandType", SqlDbType.NVarChar)]
    public string CommandType { get; set; }

    [Bind("StartTime", SqlDbType.DateTime)]
    public DateTime StartTime { get; set; }

    [Bind("EndTime", SqlDbType.DateTime)]
    public DateTime? EndTime { get; set; }

    [Bind("ErrorNumber", SqlDbType.Int)]
    public int? ErrorNumber { get; set; }

    [Bind("ErrorMessage", SqlDbType.NVarChar)]
    public string ErrorMessage { get; set; }
}

/// <summary>
/// Fragmentation of a database index at ActualOn.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class IndexesFragmentation : Model
{
    [Bind("Id", SqlDbType.Int)]
    public int Id { get; set; }

    [Bind("ActualOn", SqlDbType.DateTime)]
    public DateTime ActualOn { get; set; }

    [Bind("DatabaseName", SqlDbType.NVarChar)]
    public string DatabaseName { get; set; }

    [Bind("SchemaName", SqlDbType.NVarChar)]
    public string SchemaName { get; set; }

    [Bind("ObjectName", SqlDbType.NVarChar)]
    public string ObjectName { get; set; }

    [Bind("IndexName", SqlDbType.NVarChar)]
    public string IndexName { get; set; }

    [Bind("ObjectType", SqlDbType.NVarChar)]
    public string ObjectType { get; set; }

    [Bind("IndexType", SqlDbType.NVarChar)]
    public string IndexType { get; set; }

    [Bind("PartitionNumber", SqlDbType.Int)]
    public int PartitionNumber { get; set; }

    [Bind("PageCount", SqlDbType.BigInt)]
    public long PageCount { get; set; }

    [Bind("AvgFragmPercent", SqlDbType.Float)]
    public double AvgFragmPercent { get; set; }
}

/// <summary>
/// Sizes of the database server's databases.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class DbServerSizes : Model
{
}

/// <summary>
/// Space used by the database.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class DbSpaceUsed : Model
{
}

/// <summary>
/// A system parameter.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SysInfo : Model
{
    [Bind("ParamName", SqlDbType.NVarChar)]
    public string ParamName { get; set; }

    [Bind("ParamValue", SqlDbType.NVarChar)]
    public string ParamValue { get; set; }
}

/// <summary>
/// An entry of the event log.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class LogEvent : Model
{
    [Bind("EventDateTime", SqlDbType.DateTime)]
    public DateTime EventDateTime { get; set; }

    [Bind("EventTypeID", SqlDbType.Int)]
    public int EventTypeID { get; set; }
}

/// <summary>
/// A record waiting for processing (paged by Id).
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class WaitingEntry : Model
{
    [Bind("Id", SqlDbType.BigInt)]
    public long Id { get; set; }
}
