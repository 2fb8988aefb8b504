/*
 * Loads the full CAActionsHistory record behind a view row by its Id; a reply without a valid
 * numeric id yields null through WrapGetEntityById.
 */
using System.Threading.Tasks;
using ModelLayer;

namespace ProxyService.CRMWebService
{
  public static class CAActionsHistoryViewExtensions
  {
    public static async ValueTask<CAActionsHistory> GetEntityById(this CAActionsHistoryView entity)
    {
      return (await DataSetPager.Service.GetCAActionsHistoryById(entity.Id)
        .ConfigureAwait(false)).WrapGetEntityById();
    }
  }
}
