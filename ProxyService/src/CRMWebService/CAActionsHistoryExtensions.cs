/*
 * Extension methods on CAActionsHistory that load its PKI end entity and certificate link through
 * DataSetPager.Service, and save the record through an edit context. Lookups pass through
 * WrapGetEntityById, so a reply without a valid numeric id comes back as null.
 */
using System;
using ProxyService.EditContext;
using ModelLayer;
using ModelSignProvider;
using System.Threading.Tasks;

namespace ProxyService.CRMWebService
{
  public static class CAActionsHistoryExtensions
  {
    public static async ValueTask<PkiEndEntity> GetPkiEndEntityIdValue(this CAActionsHistory caActionsHistory)
    {
      return (await DataSetPager.Service.GetPkiEndEntityById(caActionsHistory.PkiEndEntityId)
        .ConfigureAwait(false)).WrapGetEntityById();
    }

    public static async ValueTask<CertLink> GetCertificateLinkIdValue(this CAActionsHistory caActionsHistory)
    {
      // CertLinkId is optional; with no value no service call is made and null is returned.
      if (caActionsHistory.CertLinkId == null)
        return null;
      return (await DataSetPager.Service.GetCertLinkById(caActionsHistory.CertLinkId.Value)
        .ConfigureAwait(false)).WrapGetEntityById();
    }

    public static async ValueTask<CAActionsHistory> UpdateRecord(this CAActionsHistory caActionsHistory, IModelSignProvider signProvider)
    {
      // A Created equal to DateTime.MinValue marks a record never stored, so it is inserted
      // (Create); any other value updates it (Modify).
      CAActionsHistoryEditCtx ctx = new CAActionsHistoryEditCtx(
        caActionsHistory,
        caActionsHistory.Created == DateTime.MinValue ? ContextMode.Create : ContextMode.Modify,
        signProvider);

      await ctx.UpdateDataBase().ConfigureAwait(false);
      return ctx.Entity;
    }
  }

}
