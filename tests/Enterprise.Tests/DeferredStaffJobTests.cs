/*
 * Saves deferred staff jobs through DeferredStaffJobEditCtx against the shared CRM test server. It
 * checks the status the server reports and the official-person rows the server creates or ends.
 * Each test logs in, creates its own physical person with a random passport number, saves
 * appointments or dismissals dated today or later, and deletes the person at the end.
 */
using FlexiCRMService;
using ModelLayer;
using ProxyService.EditContext;
using Xunit;
using static ProxyService.DataSetPager;

namespace Enterprise.Tests;

/// <summary>Appointments and dismissals saved as the staff job dialogs save them, carried out by the server stand-in on their date.</summary>
[Collection(CrmServerCollection.Name)]
public class DeferredStaffJobTests(CrmServerFixture server)
{
    private readonly CrmServerTests.TestSigner signer = new();

    private async Task<long> NewPerson()
    {
        await new CrmServerTests(server).LogIn(CrmServerFixture.Password);
        // A random six-digit number after the series letters keeps each new person's passport
        // distinct across tests and runs.
        var person = new PhysicalPersonEditCtx(new PhysicalPerson { LastName = "Коваль", FirstName = "Олена", DateOfBirth = new DateTime(1990, 1, 2),
            PassportSeriesNumber = "КВ" + new Random().Next(100000, 999999), CitizenshipId = 804, PassportCountryId = 804, RealCountryId = 804 }, ContextMode.New, signer);
        await person.UpdateDataBase();
        return person.Entity.PhysicalPersonId!.Value;
    }

    /// <summary>Saves a job as AppointPositionForm (action 1) or DismissPositionForm (action 2) does; returns its id and status.</summary>
    private async Task<(long Id, IFlexiCRMService.DeferredStaffJobStatus Status)> Save(DeferredStaffJob job)
    {
        var ctx = new DeferredStaffJobEditCtx(job, ContextMode.New, signer);
        await ctx.UpdateDataBase();
        // The status is read back right after the save, so it shows what the server did with the
        // job at save time.
        return (ctx.RecordId, await Service.GetDeferredStaffJobStatus(ctx.RecordId));
    }

    private static DeferredStaffJob Appointment(long person, DateTime date) =>
        new() { StaffActionTypeId = 1, PhysicalPersonId = person, OrgPositionId = 1, OfficialRoleId = 2, InureDate = date };

    /// <summary>
    /// Lists the person's official-person rows with default paging, using a WHERE clause on the
    /// view's PhysicalPersonId; the id is a long, so it is interpolated as a plain number.
    /// </summary>
    private static async Task<OfficialPersonView[]> Posts(long person) =>
        (await Service.GetOfficialPersonViewPaged(new FilterPaged(new Filter { WhereClause = $"vw.PhysicalPersonId = {person}" }, new Paged()))).Result;

    [Fact]
    public async Task AppointmentDatedTodayIsCarriedOutAndOneAheadStaysOpen()
    {
        var person = await NewPerson();
        var (today, status) = await Save(Appointment(person, DateTime.Today));
        // The job saved for today carries the OfficialPersonId of the post it made, which must be
        // the person's single listed post.
        var officialPersonId = (await Service.GetDeferredStaffJobById(today)).OfficialPersonId;
        Assert.Equal(2, status.StaffJobStatusId);
        Assert.Equal(officialPersonId, Assert.Single(await Posts(person)).Id);

        // A second appointment a month ahead gets a different status, has no official person and
        // adds no post. It is then cancelled and the post from today is dismissed before the
        // person is deleted.
        var (ahead, aheadStatus) = await Save(Appointment(person, DateTime.Today.AddMonths(1)));
        Assert.Equal(1, aheadStatus.StaffJobStatusId);
        Assert.Null((await Service.GetDeferredStaffJobById(ahead)).OfficialPersonId);
        Assert.Single(await Posts(person));
        await Service.CancelDeferredStaffJob(ahead);
        await Save(new DeferredStaffJob { StaffActionTypeId = 2, OfficialPersonId = officialPersonId, InureDate = DateTime.Today });
        await Service.DeletePhysicalPerson(person);
    }

    [Fact]
    public async Task CancelledAppointmentLeavesNoOfficialPerson()
    {
        var person = await NewPerson();
        var (ahead, _) = await Save(Appointment(person, DateTime.Today.AddDays(1)));
        // Cancelling returns the new status directly, and the cancelled job must leave no post for
        // the person.
        Assert.Equal(4, (await Service.CancelDeferredStaffJob(ahead)).StaffJobStatusId);
        Assert.Empty(await Posts(person));
        await Service.DeletePhysicalPerson(person);
    }

    [Fact]
    public async Task DismissalEndsThePostAndASecondOneFails()
    {
        var person = await NewPerson();
        await Save(Appointment(person, DateTime.Today));
        var post = Assert.Single(await Posts(person)).Id;

        var dismissal = new DeferredStaffJob { StaffActionTypeId = 2, OfficialPersonId = post, PhysicalPersonId = person, OrgPositionId = 1, OfficialRoleId = 2, InureDate = DateTime.Today };
        Assert.Equal(2, (await Save(dismissal)).Status.StaffJobStatusId);
        Assert.Empty(await Posts(person));
        // The post has ended: a second dismissal can't be carried out and says why.
        var (_, again) = await Save(new DeferredStaffJob { StaffActionTypeId = 2, OfficialPersonId = post, InureDate = DateTime.Today });
        // The failed job comes back with its status id and an ErrorDescription that gives the
        // reason, compared as one tuple.
        Assert.Equal((3, "The official person no longer holds the post"), (again.StaffJobStatusId, again.ErrorDescription));
        await Service.DeletePhysicalPerson(person);
    }
}
