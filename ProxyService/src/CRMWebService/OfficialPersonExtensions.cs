/*
 * Extension methods on OfficialPerson that save it through OfficialPersonEditCtx, load its person,
 * unit and position through DataSetPager.Service, and list its credentials, plus a
 * case-insensitive table of role codes. Lookups go through WrapGetEntityById, so a reply without a
 * valid numeric id becomes null.
 */
using System;
using System.Collections.Generic;
using ProxyService.EditContext;
using ModelLayer;
using ModelSignProvider;
using System.Threading.Tasks;

namespace ProxyService.CRMWebService
{
  public static class OfficialPersonExtensions
  {
    public static async ValueTask<OfficialPerson> UpdateRecord(this OfficialPerson entity, IModelSignProvider signProvider)
    {
      // A Created of DateTime.MinValue selects Create mode for a never-stored record; otherwise
      // Modify.
      OfficialPersonEditCtx ctx = new OfficialPersonEditCtx(
        entity,
        entity.Created == DateTime.MinValue ? ContextMode.Create : ContextMode.Modify,
        signProvider);

      await ctx.UpdateDataBase().ConfigureAwait(false);
      return ctx.Entity;
    }

    public static async ValueTask<PhysicalPerson> GetPhysicalPersonValue(this OfficialPerson entity) 
    {
      // PhysicalPersonId and OrgPositionId are used without a null check, unlike the nullable
      // OrgUnitId.
      return (await DataSetPager.Service.GetPhysicalPersonById(entity.PhysicalPersonId).ConfigureAwait(false)).WrapGetEntityById();
    }

    public static async ValueTask<OrgUnit> GetOrgUnitIdValue(this OfficialPerson entity)
    {
      if (entity.OrgUnitId == null)
        return null;
      return (await DataSetPager.Service.GetOrgUnitById(entity.OrgUnitId.Value).ConfigureAwait(false)).WrapGetEntityById();
    }

    /// <summary>
    /// Должность сотрудника
    /// </summary>
    public static async ValueTask<OrgPosition> GetOrgPositionIdValue(this OfficialPerson entity)
    {
      return (await DataSetPager.Service.GetOrgPositionById(entity.OrgPositionId).ConfigureAwait(false)).WrapGetEntityById();
    }

    public static ValueTask<Credential[]> GetCredential(this OfficialPerson entity)
    {
      // A person without an OfficialPersonId has no credentials to fetch, so an empty array is
      // returned without a call.
      if (entity.OfficialPersonId == null)
        return ValueTask.FromResult(Array.Empty<Credential>());
      return DataSetPager.Service.GetCredentialsByOfficialPersonId(entity.OfficialPersonId.Value);
    }

    /// <summary>
    /// Keys compare with OrdinalIgnoreCase, so "analyst" finds the same entry as "ANALYST".
    /// </summary>
    public static readonly IReadOnlyDictionary<string, string> BoostedRoleCodes
      = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
      {
        { "ANALYST", "PROSECUTOR" },
      };

  }

}
