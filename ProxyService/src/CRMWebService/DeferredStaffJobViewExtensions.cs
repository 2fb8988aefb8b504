/*
 * Loads the full DeferredStaffJob behind a view row.
 */
using System;
using System.Threading.Tasks;
using ModelLayer;

namespace ProxyService.CRMWebService
{
  public static class DeferredStaffJobViewExtensions
  {
    public static async ValueTask<DeferredStaffJob> GetEntityById(this DeferredStaffJobView entity)
    {
      var job = await DataSetPager.Service.GetDeferredStaffJobById(entity.Id).ConfigureAwait(false);
      // A job with no AppointmentJobId is returned as null, so callers treat it as absent; the
      // reply is not passed through WrapGetEntityById.
      return job.AppointmentJobId != null ? job : null;
    }
  }
}
