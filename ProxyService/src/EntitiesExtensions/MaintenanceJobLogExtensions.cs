/*
 * Formats a maintenance job log's packed run date and time as text through BCDTime, and turns
 * RunDuration, counted in seconds, into a TimeSpan.
 */
using System;
using ModelLayer;
using ProxyService.Format;

namespace ProxyService.EntitiesExtensions
{
  public static class MaintenanceJobLogExtensions
  {
    public static string GetRunDateTimeString(this MaintenanceJobLog maintenanceJobLog)
    {
      return BCDTime.GetDateTimeString(maintenanceJobLog.RunDate, maintenanceJobLog.RunTime);
    }

    public static TimeSpan GetRunDurationTimeSpan(this MaintenanceJobLog maintenanceJobLog)
    {
      return TimeSpan.FromSeconds(maintenanceJobLog.RunDuration);
    }
  }

}
