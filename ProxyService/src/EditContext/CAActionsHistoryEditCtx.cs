/*
 * Edit context for a CAActionsHistory record: a refresh loads the linked certificate into
 * CertificateLink, and a save sends the entity with the given sign through UpdateCAActionsHistory,
 * ignoring exId.
 */
using System.Collections.Generic;
using FlexiCRMService;
using ModelLayer;
using ModelSignProvider;
using ProxyService.CRMWebService;

namespace ProxyService.EditContext;

public class CAActionsHistoryEditCtx : EditContextBase<CAActionsHistory>
{
    public CertLink? CertificateLink { get; private set; }

    public CAActionsHistoryEditCtx(CAActionsHistory entity, ContextMode editMode,
        IModelSignProvider signProvider,
        HistoryEntry? historyEntry = null,
        IReadOnlyList<HistoryEntry>? historyEntries = null)
        : base(entity, editMode, signProvider, historyEntry, historyEntries)
    {
    }

    protected override async ValueTask RefreshContextInternal()
    {
        var certificateLink = await Entity.GetCertificateLinkIdValue().
            ConfigureAwait(false);
        CertificateLink = certificateLink;
    }

    /// <summary>
    /// The getter throws InvalidOperationException while CAActionsHistoryId is null, so read it
    /// only after an id has been assigned.
    /// </summary>
    public override long RecordId
    {
        get => Entity.CAActionsHistoryId!.Value;
        set => Entity.CAActionsHistoryId = value;
    }

    protected override ValueTask<CAActionsHistory> UpdateDataBaseInternal(EntitySign entitySign, long? exId)
    {
        return DataSetPager.Service.UpdateCAActionsHistory(
            new IFlexiCRMService.UpdateCAActionsHistoryRequest(entitySign, Entity));
    }

    /// <summary>
    /// Marks signing as skipped for this entity type, overriding the base default of false.
    /// </summary>
    public override bool IsSignSkipped => true;
}
