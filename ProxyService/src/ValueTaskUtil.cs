/*
 * Runs several ValueTask-returning delegates, either all started at once or one after another,
 * keeping them in an array rented from ArrayPool and returned in finally, and blocks on a
 * ValueTask's result.
 */
using System;
using System.Buffers;
using System.Threading.Tasks;

namespace ProxyService
{
  public static class ValueTaskUtil
  {
    public static async ValueTask RunInParallel(params Func<ValueTask>[] operations)
    {
      int size = operations.Length;

      // Rent may return a longer array, so the loops use size rather than tasks.Length.
      var tasks = ArrayPool<ValueTask>.Shared.Rent(size);
      try
      {
        for (int i = 0; i < size; i++)
          tasks[i] = operations[i]();
        // Every operation is started before any is awaited; awaiting goes in array order, and the
        // first exception met ends the method.
        for (int i = 0; i < size; i++)
          await tasks[i].ConfigureAwait(false);
      }
      finally
      {
        ArrayPool<ValueTask>.Shared.Return(tasks);
      }
    }

    public static async ValueTask RunSequence(params Func<ValueTask>[] operations)
    {
      int size = operations.Length;

      var tasks = ArrayPool<ValueTask>.Shared.Rent(size);
      try
      {
        for (int i = 0; i < size; i++)
        {
          tasks[i] = operations[i]();
          await tasks[i].ConfigureAwait(false);
        }
      }
      finally
      {
        ArrayPool<ValueTask>.Shared.Return(tasks);
      }
    }

    public static T GetResultSync<T>(this ValueTask<T> valueTask)
    {
      // AsTask lets the ValueTask be blocked on; GetResult rethrows the original exception rather
      // than an AggregateException.
      return valueTask.AsTask().GetAwaiter().GetResult();
    }
    public static void GetResultSync(this ValueTask valueTask)
    {
      valueTask.AsTask().GetAwaiter().GetResult();
    }
  }
}
