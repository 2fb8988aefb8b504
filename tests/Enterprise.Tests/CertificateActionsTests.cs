using BaseLib.FindFilters;
using BaseLib.PkiLog;
using ErrorLib;
using FlexiCRMService;
using ModelLayer;
using ProxyService;
using ProxyService.CRMWebService;
using Xunit;
using static ProxyService.DataSetPager;

namespace Enterprise.Tests;

/// <summary>The certificate actions' log (CAActionsHistory) and the cloud password reset's message.</summary>
[Collection(CrmServerCollection.Name)]
public class CertificateActionsTests(CrmServerFixture server)
{
    /// <summary>
    /// A block logged as CertInfoControl logs it is listed by the filter of the subject's
    /// "Історія дій ЦС" (EditPkiEndEntityForm.buttonHistory_Click), with its time of execution, also
    /// when the search adds the day of its request, made in the day's last minute.
    /// </summary>
    [Fact]
    public async Task LoggedActionIsListedInTheSubjectsCaHistory()
    {
        await CrmServerTests.LogInAdmin(server);
        // The session's sign provider, as the login makes it; the log's records are saved unsigned.
        BaseLib.VolatileStorage.Instance.LoginContext = new LogonLib.LoginContext
        {
            SignProvider = new CipherSignProvider.CipherSignProvider(new CipherRestClient.DataTypes.CryptoSessionOptions(), null, null, null, "tests"),
        };
        var subject = new PkiEndEntity { PkiEndEntityId = DateTime.UtcNow.Ticks };

        var logged = await PkiLogWriter.WriteLogEvent(subject, DateTime.Today.AddSeconds(86399), CertActionTypeConst.ctCertBlockLocal,
            CertActionReasonConst.UserPaperRequest, "Lost token", null, 4105, true);

        var filter = new FilterCAActionsHistory { IsSearchByPkiEndEntityId = true, SearchByPkiEndEntityId = subject.PkiEndEntityId.Value,
            IsSearchByRequestedWoTime = true, SearchByRequestedWoTime = DateTime.Today };
        var rows = (await Service.GetCAActionsHistoryViewPaged(new FilterPaged(filter.Filter, new Paged { PageSize = 10 }))).Result;
        var row = Assert.Single(rows);
        Assert.Equal((logged.CAActionsHistoryId!.Value, (byte)CertActionTypeConst.Block, (int?)4105), (row.Id, row.CertActionTypeId, row.ActionResult));
        Assert.NotNull(row.Executed);
    }

    /// <summary>The message a successful reset shows (EditPkiEndEntityForm), and the one of a failed reset.</summary>
    [Fact]
    public void CloudPasswordResetReportsSuccessAndItsFailureStaysAnError()
    {
        Assert.Equal("[24.37] Password change was successful",
            FlexiCRMException.FormatMessage(FlexiCRMFacilityCode.USER_INTERFACE, FlexiCRMErrorCode.RESET_PASSWORD, null));
        Assert.StartsWith("[24.125] Can't change password for cloud user",
            FlexiCRMException.FormatMessage(FlexiCRMFacilityCode.USER_INTERFACE, FlexiCRMErrorCode.S_RESET_PASSWORD, null));
    }
}
