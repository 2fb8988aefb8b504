/*
 * Edit context for a deferred staff job. A new job whose action type is AppointPosition needs a
 * second sign for an official person built from the job's fields. ConfigureEntity reserves ids for
 * that person, builds and signs it into altEntitySign, and UpdateDataBaseInternal then sends both
 * signs through AddDeferredStaffJob. Every other case goes through UpdateDeferredStaffJob with the
 * job's sign alone.
 */
using System.Collections.Generic;
using FlexiCRMService;
using ModelLayer;
using ModelSignProvider;
using ProxyService.CRMWebService;

namespace ProxyService.EditContext;

public class DeferredStaffJobEditCtx : EditContextBase<DeferredStaffJob>
{
    public DeferredStaffJobEditCtx(DeferredStaffJob entity, ContextMode editMode,
        IModelSignProvider signProvider,
        HistoryEntry? historyEntry = null,
        IReadOnlyList<HistoryEntry>? historyEntries = null)
        : base(entity, editMode, signProvider, historyEntry, historyEntries)
    {
    }

    protected override ValueTask RefreshContextInternal()
    {
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Supplies the job's staff action type id as the extended id; it stays null when the type is
    /// unset.
    /// </summary>
    protected override void ConfigureExtendedId(out long? argEx)
    {
        argEx = Entity.StaffActionTypeId;
    }

    protected override ValueTask<DeferredStaffJob> UpdateDataBaseInternal(EntitySign entitySign, long? exId = default)
    {
        // altEntitySign is set only by ConfigureEntity under this same condition, so that method
        // must run first or the request carries null.
        if (EditMode == ContextMode.New && Entity.StaffActionTypeId == (byte)StaffActionTypeConst.AppointPosition)
        {
            return DataSetPager.Service.AddDeferredStaffJob(
                new IFlexiCRMService.AddDeferredStaffJobRequest(entitySign, altEntitySign, Entity));
        }

        return DataSetPager.Service.UpdateDeferredStaffJob(
            new IFlexiCRMService.UpdateDeferredStaffJobRequest(entitySign, Entity));
    }

    protected override async ValueTask ConfigureEntity(SystemParams lockContext)
    {
        if (EditMode == ContextMode.New && Entity.StaffActionTypeId == (byte)StaffActionTypeConst.AppointPosition)
        {
            // The request carries no record id; the RecordId, EntitySignId and LockTime it returns
            // feed the temporary person and its sign.
            var recIdParams = new SystemParams()
            {
                RecordId = null,
            };
            var recIds = await
                DataSetPager.Service.ObtainRecordIdsForSign(new IFlexiCRMService.ObtainRecordIdsForSignRequest(
                    EnityType.OfficialPerson, null, recIdParams)).ConfigureAwait(false);
            // Missing role, position and physical person ids become 0 through GetValueOrDefault,
            // while OrgUnitId is copied as is.
            var offpersTemp = new OfficialPerson()
            {
                OfficialPersonId = recIds.RecordId,
                OfficialRoleId = Entity.OfficialRoleId.GetValueOrDefault(),
                OrgPositionId = Entity.OrgPositionId.GetValueOrDefault(),
                OrgUnitId = Entity.OrgUnitId,
                PhysicalPersonId = Entity.PhysicalPersonId.GetValueOrDefault(),
            };
            // Created and Updated take the lock time only when one was given.
            if (lockContext.LockTime != null)
            {
                offpersTemp.Created = offpersTemp.Updated =
                    lockContext.LockTime.Value;
            }

            // Each .Value here throws InvalidOperationException if the response lacks that field.
            altEntitySign = new EntitySign()
            {
                EntityId = offpersTemp.OfficialPersonId.Value,
                EntitySignId = recIds.EntitySignId!.Value,
                EntityTypeId = (byte)EnityType.OfficialPerson,
                LockTime = recIds.LockTime!.Value,
                SelectedStateId = null,
                CertLinkId = _signProvider.CertLinkId,
            };
            altEntitySign.Signature = _signProvider.SignModel(offpersTemp, CreateExtraData(altEntitySign),
                    offpersTemp.OfficialPersonId)
                .GetAwaiter().GetResult();
        }
    }

    public override long RecordId
    {
        get => Entity.AppointmentJobId!.Value;
        set => Entity.AppointmentJobId = value;
    }

    private EntitySign? altEntitySign;
}
