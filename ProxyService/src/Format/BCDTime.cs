/*
 * Formats dates packed as decimal integers year*10000 + month*100 + day, and times packed as
 * hour*10000 + minute*100 + second, into day.month.year and hour:minute:second text.
 */
using System;

namespace ProxyService.Format
{
  public static class BCDTime
  {
    public static string GetDateString(Int32 date)
    {
      // Zero or negative dates give a fixed placeholder text instead of a date; GetTimeString has
      // no such check.
      if (date <= 0)
        return "Ніколи";
      Int32 year = date / 10000;
      Int32 month = (date / 100) % 100;
      Int32 day = date % 100;
      return $"{day:D2}.{month:D2}.{year}";
    }
    public static string GetTimeString(Int32 time)
    {
      // Example: 93005 splits into 9, 30 and 5 and prints as "09:30:05".
      Int32 hour = time / 10000;
      Int32 minute = (time / 100) % 100;
      Int32 second = time % 100;
      return $"{hour:D2}:{minute:D2}:{second:D2}";
    }
    public static string GetDateTimeString(Int32 date, Int32 time)
    {
      if (date <= 0)
        return "Ніколи";
      Int32 year = date / 10000;
      Int32 month = (date / 100) % 100;
      Int32 day = date % 100;
      Int32 hour = time / 10000;
      Int32 minute = (time / 100) % 100;
      Int32 second = time % 100;
      return $"{day:D2}.{month:D2}.{year} {hour:D2}:{minute:D2}:{second:D2}";
    }
  }
}
