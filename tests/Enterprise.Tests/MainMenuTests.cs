using DataAccessLayer;
using FlexiCRMService;
using ModelLayer;
using ProxyService.EditContext;
using Xunit;
using static ProxyService.DataSetPager;

namespace Enterprise.Tests;

/// <summary>The main window's service jobs against the server stand-in: the audit mode's view and the maintenance jobs.</summary>
[Collection(CrmServerCollection.Name)]
public class MainMenuTests(CrmServerFixture server)
{
    private async Task<long> SaveOrganization(string name)
    {
        var created = new OrganizationEditCtx(
            new Organization { ShortName = name, FullName = name, OrgNum = 1, MaxOULevel = 3, CountryId = 804, Locality = "Київ" },
            ContextMode.New, new CrmServerTests.TestSigner());
        await created.UpdateDataBase();
        return created.Entity.OrganizationId!.Value;
    }

    [Fact]
    public async Task AuditModeListsTheRowsAsTheyWereOnItsDate()
    {
        await new CrmServerTests(server).LogIn(CrmServerFixture.Password);
        var prefix = "Audit " + Guid.NewGuid().ToString("N").Substring(0, 8);
        var deleted = await SaveOrganization(prefix + " deleted");
        // The two delays place actualOn strictly after the save and before the delete, so coarse
        // timestamps cannot put them at one instant.
        await Task.Delay(50);
        var actualOn = DateTime.Now;
        await Task.Delay(50);
        await Service.DeleteOrganization(deleted);
        var later = await SaveOrganization(prefix + " later");
        // The prefix comes from a Guid, so LIKE matches only this test's rows, and its hex digits
        // need no quote escaping.
        var byName = new FilterPaged(new Filter { WhereClause = $" vw.ShortName LIKE '{prefix}%'", OrderByClause = " vw.Id" }, new Paged { PageSize = 10 });

        await Service.SetAuditEntityViewFilter(new AuditEntityViewFilter { ActualOn = actualOn, IncludeDeleted = true });
        var onDate = (await Service.GetOrganizationViewPaged(byName)).Result;
        // A null filter ends audit mode; the session is shared, so later calls would otherwise
        // still read rows as on the date.
        await Service.SetAuditEntityViewFilter(new Ref<AuditEntityViewFilter>(null!));
        var now = (await Service.GetOrganizationViewPaged(byName)).Result;

        // On the date the deleted row shows because IncludeDeleted is set, and the later row does
        // not yet exist.
        Assert.Equal(new[] { deleted }, onDate.Select(o => o.Id));
        Assert.Equal(new[] { later }, now.Select(o => o.Id));
        await Service.DeleteOrganization(later);
    }

    /// <summary>Each list reads its view as it was on the date, the tables it joins too.</summary>
    [Fact]
    public async Task EveryListRunsInAuditMode()
    {
        await new CrmServerTests(server).LogIn(CrmServerFixture.Password);
        await Service.SetAuditEntityViewFilter(new AuditEntityViewFilter { ActualOn = DateTime.Now, IncludeDeleted = true });
        try
        {
            // Every service method whose only parameter is a FilterPaged is taken for a list.
            foreach (var list in typeof(IFlexiCRMService).GetMethods().Where(m => m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(FilterPaged) })))
            {
                var reply = list.Invoke(Service, new object[] { new FilterPaged(new Filter(), new Paged { PageSize = 5 }) })!;
                // Each reply's type differs per method, so AsTask is found by reflection; awaiting
                // it brings out a server error.
                await (Task)reply.GetType().GetMethod("AsTask")!.Invoke(reply, null)!;
            }
        }
        finally
        {
            await Service.SetAuditEntityViewFilter(new Ref<AuditEntityViewFilter>(null!));
        }
    }

    [Fact]
    public async Task MaintenanceJobsAreListedUnderTheirGroupHeading()
    {
        await new CrmServerTests(server).LogIn(CrmServerFixture.Password);

        var jobs = await Service.srvGetVisibleMaintenanceJobs();

        var job = Assert.Single(jobs, j => !j.IsRootNode);
        Assert.Equal((short)1, job.JobCode);
        // The heading's code is the job's with the low byte cleared: 1 & 0xFF00 = 0.
        Assert.Contains(jobs, j => j.IsRootNode && j.JobCode == (job.JobCode & 0xFF00));
        Assert.NotEmpty((await Service.srvGetMaintenanceJobInfo(new IFlexiCRMService.JobId(job.JobCode))).Single().Description);
    }
}
