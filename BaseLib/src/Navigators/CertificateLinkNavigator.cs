/*
 * Binds certificate-link views and records to the generic NavigatorEx under the CertificateLink
 * facility code, supplying the static Get as its page source, null for the second constructor
 * argument, and separate credential checks for reading and writing.
 */
using BaseLib.AppCredentials;
using BaseLib.FindFilters;
using BaseLib.Navigate;
using DataAccessLayer;
using ErrorLib;
using ModelLayer;
using ProxyService.EditContext;
using FilterPagedService = FlexiCRMService.FilterPaged;

namespace BaseLib.Navigators;

/// <summary>
/// Its pager always returns an empty page, and creating, opening and finding all throw.
/// </summary>
internal class CertificateLinkNavigator(INavigatorExView viewInterface)
    : NavigatorEx<CertLinkView, CertLink, CertificateLinkEditCtx, FilterCertificateLink>(viewInterface,
        Get,
        null,
        FlexiCRMFacilityCode.CertificateLink)
{
    public override bool SupportsHistory => false;

    /// <summary>
    /// Reading needs only the CertificateLinkView flag; HasFlag is true when all bits of that flag
    /// are set, whatever other flags the user also holds.
    /// </summary>
    public override bool IsAllowToRead(AppCredentials.AppCredentials currentCredentials)
    {
        return currentCredentials.HasFlag(AppCredentials.AppCredentials.CertificateLinkView);
    }

    /// <summary>
    /// Writing checks the separate EditAndView flag, so a user holding only the view flag can read
    /// but not write.
    /// </summary>
    public override bool IsAllowToWrite(AppCredentials.AppCredentials currentCredentials)
    {
        return currentCredentials.HasFlag(AppCredentials.AppCredentials.CertificateLinkEditAndView);
    }

    /// <summary>
    /// Matches the pager delegate the base constructor expects; the filter argument is never read.
    /// </summary>
    private static ValueTask<PagedResult<CertLinkView>> Get(FilterPagedService pagedService)
    {
        // Zero rows with a default Paged, so the list stays empty whatever the filter.
        return ValueTask.FromResult<PagedResult<CertLinkView>>(new PagedResult<CertLinkView>([], new Paged()));
    }

    protected override CertLink InitializeNewRecord()
    {
        throw new NotImplementedException();
    }

    protected override ValueTask OpenRecord(CertificateLinkEditCtx editCtx)
    {
        throw new NotImplementedException();
    }

    public override void FindRecord()
    {
        throw new NotImplementedException();
    }
}
