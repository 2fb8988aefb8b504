/*
 * Extension methods on DeferredStaffJob: one saves the record through DeferredStaffJobEditCtx, the
 * rest resolve each optional foreign key into its linked entity through DataSetPager.Service. Each
 * lookup follows one pattern: a null key returns null without a network call, otherwise the reply
 * goes through WrapGetEntityById, which also turns a record lacking a valid numeric id into null.
 * The save picks insert or update from the Created timestamp, then returns the context's Entity
 * once the database write completes.
 */
using System;
using ProxyService.EditContext;
using ModelLayer;
using ModelSignProvider;
using System.Threading.Tasks;

namespace ProxyService.CRMWebService
{
  public static class DeferredStaffJobExtensions
  {
    /// <summary>
    /// Created still at DateTime.MinValue means the job was never stored, so the context runs in
    /// Create mode; otherwise Modify.
    /// </summary>
    public static async ValueTask<DeferredStaffJob> UpdateRecord(this DeferredStaffJob entity, IModelSignProvider signProvider)
    {
      DeferredStaffJobEditCtx ctx = new DeferredStaffJobEditCtx(
        entity,
        entity.Created == DateTime.MinValue ? ContextMode.Create : ContextMode.Modify,
        signProvider);

      await ctx.UpdateDataBase().ConfigureAwait(false);
      return ctx.Entity;
    }

    public static async ValueTask<OrgUnit> GetOrgUnitIdValue(this DeferredStaffJob entity)
    {
      // OrgUnitId is nullable; a missing unit is reported as null rather than as an error, as in
      // the lookups below.
      if (entity.OrgUnitId == null)
        return null;
      return (await DataSetPager.Service.GetOrgUnitById(entity.OrgUnitId.Value)
        .ConfigureAwait(false)).WrapGetEntityById();
    }

    public static async ValueTask<OrgPosition> GetOrgPositionIdValue(this DeferredStaffJob entity)
    {
      if (entity.OrgPositionId == null)
        return null;
      return (await DataSetPager.Service.GetOrgPositionById(entity.OrgPositionId.Value)
        .ConfigureAwait(false)).WrapGetEntityById();
    }

    public static async ValueTask<OfficialPerson> GetOfficialPersonIdValue(this DeferredStaffJob entity)
    {
      if (entity.OfficialPersonId == null)
        return null;
      return (await DataSetPager.Service.GetOfficialPersonById(entity.OfficialPersonId.Value)
        .ConfigureAwait(false)).WrapGetEntityById();
    }

    public static async ValueTask<PhysicalPerson> GetPhysicalPersonIdValue(this DeferredStaffJob entity)
    {
      if (entity.PhysicalPersonId == null)
        return null;
      return (await DataSetPager.Service.GetPhysicalPersonById(entity.PhysicalPersonId.Value)
        .ConfigureAwait(false)).WrapGetEntityById();
    }

    public static async ValueTask<OrgDecree> GetOrgDecreeIdValue(this DeferredStaffJob entity)
    {
      if (entity.OrgDecreeId == null)
        return null;
      return (await DataSetPager.Service.GetOrgDecreeById(entity.OrgDecreeId.Value)
        .ConfigureAwait(false)).WrapGetEntityById();
    }
  }
}
