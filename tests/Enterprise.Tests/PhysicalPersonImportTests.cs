using BaseLib.EntityDialogs;
using BaseLib.ImportWzrd;
using BaseLib.Navigators;
using BaseLib.PickEntityControls;
using CipherRestClient.DataTypes;
using CustLib;
using CustLib.PKISettings;
using FlexiCRMService;
using ModelLayer;
using ProxyService;
using ProxyService.CRMWebService;
using ProxyService.EditContext;
using SettingsLib.Settings;
using Xunit;

namespace Enterprise.Tests;

/// <summary>
/// Physical persons on the first data of the server stand-in: the card of a new person, the
/// address picker over the locality catalog and the import wizard's file with a locality code and
/// an appointment; a city of special status imported as the picker fills it.
/// </summary>
[Collection(CrmServerCollection.Name)]
public class PhysicalPersonImportTests(CrmServerFixture server, LoginFixture pki, CipherServicesFixture services)
    : IClassFixture<LoginFixture>, IClassFixture<CipherServicesFixture>
{
    /// <summary>The admin's certificate login and signer, as LoginControllerPKI makes them, made the program's session.</summary>
    private async Task<LoginContextPKI> LogIn()
    {
        Environment.SetEnvironmentVariable(CipherSignProvider.CipherSignProvider.ServiceUrlVariable, services.BaseUrl + "/crypto");
        DataSetPager.ConfigureProxy(server.Address);
        // A settings file in a fresh folder, so no earlier test's settings are read.
        var cipher = SettingsStore.Load<CipherPKICfg>(Path.Combine(pki.Folder, "import-" + Guid.NewGuid().ToString("N"), "pki.xml"));
        (cipher.CipherPKIPathDB, cipher.CipherPKIServerHost, cipher.CipherPKIDataBaseLogin, cipher.CipherPKIDataBasePassword) = (pki.CaDatabase, "", "pki", "pki");
        var context = new LoginContextPKI();
        var (certLinkId, _) = await LoginControllerPKI.ExecuteLogin2(context, CrmServerFixture.Password, pki.AdminContainer,
            LoginFixture.ContainerPassword, cipher, false, TimeSpan.Zero, TimeSpan.FromMinutes(1));
        context.SignProvider = new CipherSignProvider.CipherSignProvider(new CryptoSessionOptions(), pki.AdminContainer,
            LoginFixture.ContainerPassword, certLinkId, "Tests");
        // Stored as the session, which the navigators and pickers below are used with.
        BaseLib.VolatileStorage.Instance.LoginContext = context;
        return context;
    }

    [Fact]
    public async Task AddOpensTheCardOfANewPersonInTheOperatorsOffice()
    {
        await LogIn();
        AddEditPhysicalPersonForm? card = null;
        Exception? failure = null;
        Assert.True(UiThread.Run(() =>
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (_, _) =>
            {
                card = Application.OpenForms.OfType<AddEditPhysicalPersonForm>().FirstOrDefault(f => f.Visible);
                card?.Close();
            };
            timer.Start();
            try
            {
                new PhysicalPersonNavigator(null!).AddRecord().AsTask().Wait();
            }
            catch (Exception e)
            {
                failure = e;
            }
            timer.Dispose();
        }, TimeSpan.FromMinutes(1)));
        Assert.True(failure == null, failure?.ToString());
        Assert.NotNull(card);
        Assert.Equal(1, card!.EditCtx.Entity.RAOfficeId);
    }

    /// <summary>The boxes the address picker fills for the catalog entry of the id.</summary>
    private static (string province, string district, bool ofCity, string locality, byte type) Picked(int localityId)
    {
        PickAddressControl? picker = null;
        var entry = DataSetPager.Service.GetLocalityCatalogViewById((EntityId)localityId).AsTask().Result;
        // Made on the UI thread so the control's handle and its loading live there.
        Assert.True(UiThread.Run(() => picker = new PickAddressControl { AddressLocalityCatalog = entry }, TimeSpan.FromSeconds(30)));
        (string, string, bool, string, byte) boxes = default;
        // Polls up to 100 × 100 ms = 10 s until the locality box is filled; after that whatever
        // the boxes hold is returned, empty or not.
        for (var i = 0; i < 100 && string.IsNullOrEmpty(boxes.Item4); i++)
        {
            Thread.Sleep(100);
            // Read on the UI thread, since the picker's controls belong to it; a timed-out read
            // leaves the previous values.
            UiThread.Run(() => boxes = (picker!.edtProvince.Text, picker.edtDistrict.Text, picker.chboxIsDistrictOfCity.Checked,
                picker.edtLocality.Text, picker.AddressLocalityType), TimeSpan.FromSeconds(30));
        }
        return boxes;
    }

    [Fact]
    public async Task PickerFillsKyivAsTheCityAndAVillageUnderItsDistrict()
    {
        await LogIn();
        Assert.Equal(("м. Київ", "", false, "Київ", LocalityType.CITY), Picked(26));
        Assert.Equal(("Київська", "Бориспільський", false, "Гора", LocalityType.VILLAGE), Picked(30));
    }

    [Fact]
    public async Task WizardImportsAFileWithALocalityCodeAndAnAppointment()
    {
        var context = await LogIn();
        // A random number between 1000 and 29999 keeps reruns from colliding; it also makes the
        // passport number, zero-padded to nine digits: 1234 gives "000001234".
        var orgNum = new Random().Next(1000, 30000);
        var organization = new OrganizationEditCtx(new Organization { ShortName = "Імпорт " + orgNum, FullName = "Імпорт " + orgNum,
            OrgNum = orgNum, MaxOULevel = 3, CountryId = 804, Locality = "Київ" }, ContextMode.New, context.SignProvider);
        await organization.UpdateDataBase();
        var position = new OrgPositionEditCtx(new OrgPosition { OrganizationId = organization.Entity.OrganizationId, PositionName = "Інженер" },
            ContextMode.New, context.SignProvider);
        await position.UpdateDataBase();
        var number = "І-" + orgNum;
        // In the fixture's folder, so the file is removed with it.
        var file = Path.Combine(pki.Folder, number + ".xml");
        File.WriteAllText(file, $"""
            <PhyPersonRecord><Version>1</Version>
              <PhysicalPerson><LastName>Ковальчук</LastName><FirstName>Ірина</FirstName><MiddleName>Олексіївна</MiddleName><Gender>0</Gender>
                <DateOfBirth>1991-04-05</DateOfBirth><PassportCountryCode>UA</PassportCountryCode><PassportSeriesNumber>{orgNum:000000000}</PassportSeriesNumber>
                <PassportIssueDate>2020-01-10</PassportIssueDate><PassportLocality>3220881001</PassportLocality><PassportStreet>Садова</PassportStreet>
                <PassportHouse>3</PassportHouse><ResidenceSameAsRegistration>true</ResidenceSameAsRegistration></PhysicalPerson>
              <OfficialPerson><OrganizationId>{orgNum}</OrganizationId><OrgPosition>Інженер</OrgPosition><OrderNumber>{number}</OrderNumber>
                <OrderIssueDate>2026-12-01</OrderIssueDate><OrderValidityDate>2026-12-02</OrderValidityDate></OfficialPerson>
            </PhyPersonRecord>
            """);

        // What FormImportWizard reads from the file and PhysicalPersonNavigator.ImportWizard saves.
        Assert.True(ImportWizardBase.DetectVersion(file, out var version));
        // Made on the UI thread, as the navigator makes it: its constructor waits for the organization it suggests.
        ImportWizardBase wizard = null!;
        // A null wizard here would fail only at the next line, because the result of Run is
        // checked first.
        Assert.True(UiThread.Run(() => wizard = ImportWizardBase.CreateWizardForVersion(version, file), TimeSpan.FromSeconds(30)));
        Assert.Equal(organization.Entity.OrganizationId, wizard.UserSpecifiedOrganization.OrganizationId);
        var person = new PhysicalPerson();
        // Initialized as the navigator does before the wizard fills the record.
        PhysicalPersonNavigator.InitializeNewRecord(person);
        await wizard.ImportPhysicalPerson(person);
        var saved = new PhysicalPersonEditCtx(person, ContextMode.Insert, context.SignProvider);
        await saved.UpdateDataBase();
        var decree = new OrgDecree();
        wizard.ImportOrgDecree(decree);
        var savedDecree = new OrgDecreeEditCtx(decree, ContextMode.Insert, context.SignProvider);
        await savedDecree.UpdateDataBase();
        // The root unit is the one with no parent; Single throws when there is none or more than
        // one.
        var root = (await wizard.UserSpecifiedOrganization.GetOrganizationStructure()).Single(u => u.ParentOUId == null);
        await new DeferredStaffJob { StaffActionTypeId = 1, OrgUnitId = root.OrgUnitId, OrgPositionId = position.Entity.OrgPositionId,
            OfficialRoleId = 1, InureDate = wizard.UserSpecifiedInureDate.Date, PhysicalPersonId = saved.Entity.PhysicalPersonId!.Value,
            OrgDecreeId = savedDecree.Entity.OrgDecreeId!.Value }.UpdateRecord(context.SignProvider);

        var stored = (PhysicalPerson)await DataSetPager.Service.GetPhysicalPersonById(saved.Entity.PhysicalPersonId!.Value);
        Assert.Equal(("Київська", "Бориспільський", "Гора", LocalityType.VILLAGE, (long?)30, "Гора"),
            (stored.PassportProvince, stored.PassportDistrict, stored.PassportLocality, stored.PassportLocalityTypeId, stored.PassportLocationId, stored.RealLocality));
        Assert.Equal((number, organization.Entity.OrganizationId), (decree.DecreeNumber, ((OrgDecree)await DataSetPager.Service.GetOrgDecreeById(savedDecree.Entity.OrgDecreeId!.Value)).OrganizationId));
        var jobs = await DataSetPager.Service.GetDeferredStaffJobViewPaged(new FilterPaged(
            new Filter { WhereClause = $" vw.PhysicalPersonId = {stored.PhysicalPersonId}" }, new Paged { PageSize = 10 }));
        Assert.Single(jobs.Result);
    }

    [Fact]
    public async Task AnUnknownLocalityCodeIsNotFound()
    {
        await LogIn();
        // An unknown code gives an entry with Id 0, not an exception.
        Assert.Equal(0, (await DataSetPager.Service.GetLocalityCatalogByCode(new AlphaNumCode("0000000000"))).Id);
    }

    [Fact]
    public async Task WizardFillsKyivAsThePickerDoes()
    {
        await LogIn();
        var file = Path.Combine(pki.Folder, "kyiv-" + Guid.NewGuid().ToString("N") + ".xml");
        File.WriteAllText(file, """
            <PhyPersonRecord><Version>1</Version>
              <PhysicalPerson><LastName>Ярошенко</LastName><FirstName>Євгенія</FirstName><PassportLocality>8000000000</PassportLocality>
                <ResidenceSameAsRegistration>true</ResidenceSameAsRegistration></PhysicalPerson>
            </PhyPersonRecord>
            """);
        var person = new PhysicalPerson();
        await ImportWizardBase.CreateWizardForVersion(1, file).ImportPhysicalPerson(person);

        // The import is held to what the picker shows for the same locality, not to fixed strings.
        var picked = Picked(26);
        Assert.Equal((picked.province, picked.district, picked.locality, picked.type),
            (person.PassportProvince, person.PassportDistrict, person.PassportLocality, person.PassportLocalityTypeId));
    }
}
