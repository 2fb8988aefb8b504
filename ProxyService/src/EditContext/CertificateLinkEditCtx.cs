/*
 * Edit context for a CertLink record that saves through UpdateCertLink, passing a sign that may be
 * null and ignoring exId, and that reports signing as skipped.
 */
using System.Collections.Generic;
using FlexiCRMService;
using ModelLayer;
using ModelSignProvider;

namespace ProxyService.EditContext;

public class CertificateLinkEditCtx : EditContextBase<CertLink>
{
    public CertificateLinkEditCtx(CertLink entity, ContextMode editMode,
        IModelSignProvider signProvider,
        HistoryEntry? historyEntry = null,
        IReadOnlyList<HistoryEntry>? historyEntries = null)
        : base(entity, editMode, signProvider, historyEntry, historyEntries)
    {
    }

    protected override ValueTask<CertLink> UpdateDataBaseInternal(EntitySign? entitySign,
        long? exId = default)
    {
        return DataSetPager.Service.UpdateCertLink(
            new IFlexiCRMService.UpdateCertLinkRequest(entitySign, Entity));
    }

    /// <summary>
    /// Reading throws InvalidOperationException until CertLinkId holds a value; setting writes
    /// straight into the entity.
    /// </summary>
    public override long RecordId
    {
        get => Entity.CertLinkId!.Value;
        set => Entity.CertLinkId = value;
    }

    public override bool IsSignSkipped => true;
}
