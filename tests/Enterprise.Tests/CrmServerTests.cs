/*
 * Runs the client's ProxyService code against the CrmServerDll process, which CrmServerFixture
 * starts once for the whole collection and kills when the collection ends. The collection disables
 * parallel runs because DataSetPager.Service and its session are process-wide. LogIn replays the
 * client's one-time-token password login on a new channel, so each test logs in first. Tests then
 * save, read, edit and delete entities through edit contexts signed by TestSigner. Tests that
 * change the admin's password or certificate link restore them in finally blocks, because later
 * tests log in with the seeded values.
 */
using System.Security.Cryptography;
using System.Text;
using BaseLib.DbUtils;
using FlexiCRMService;
using Grpc.Core;
using ModelLayer;
using ModelSignProvider;
using ProxyService;
using ProxyService.CRMWebService;
using ProxyService.EditContext;
using Xunit;
using static ProxyService.DataSetPager;

namespace Enterprise.Tests;

/// <summary>Starts the server stand-in (stubs/CrmServer, over the machine's MariaDB) once for the collection.</summary>
public sealed class CrmServerFixture : IDisposable
{
    /// <summary>The first operator of schema.sql.</summary>
    public const string Login = "admin", Password = "admin-pass";

    /// <summary>
    /// The initializer starts the process when xUnit creates the collection fixture;
    /// StandInProcess.Listening decides when it is ready.
    /// </summary>
    private readonly StandInProcess process = new("CrmServerDll", StandInProcess.Listening);

    public Uri Address => new(process.BaseUrl);

    public void Dispose() => process.Dispose();
}

/// <summary>DataSetPager is process-wide, so these tests run alone.</summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public sealed class CrmServerCollection : ICollectionFixture<CrmServerFixture>
{
    /// <summary>
    /// Other test classes name this collection too, so they share this one server and never run
    /// alongside these tests.
    /// </summary>
    public const string Name = "CrmServer";
}

/// <summary>The client's own code (ProxyService) against the server stand-in.</summary>
[Collection(CrmServerCollection.Name)]
public class CrmServerTests(CrmServerFixture server)
{
    /// <summary>A test signer: SHA-256 over the extra data and the model's property values.</summary>
    internal sealed class TestSigner : IModelSignProvider
    {
        public long? CertLinkId => null;

        public Task<byte[]> SignModel(Model model, byte[] extraData, long? entityId) => Task.FromResult(Digest(model, extraData));

        /// <summary>
        /// Verification recomputes the digest from the model as loaded, so any property value that
        /// changed since signing, or different extra data, yields BadSign.
        /// </summary>
        public Task<SignVerifyResult> CheckSignature(Model model, byte[] extraData, byte[] signature, long? entityId) =>
            Task.FromResult(new SignVerifyResult(
                Digest(model, extraData).SequenceEqual(signature) ? SignVerifyResultCode.Valid : SignVerifyResultCode.BadSign, null, null));

        private static byte[] Digest(Model model, byte[] extraData)
        {
            // Sorting by name keeps the text independent of reflection order; e.g. properties B=2
            // and A=null give "A=|B=2", as a null value interpolates as empty.
            var text = string.Join("|", model.GetType().GetProperties().OrderBy(p => p.Name).Select(p => $"{p.Name}={p.GetValue(model)}"));
            using var sha = SHA256.Create();
            // The hashed bytes are extraData followed by the UTF-8 text; a null extraData throws,
            // because Concat rejects a null source.
            return sha.ComputeHash(extraData.Concat(Encoding.UTF8.GetBytes(text)).ToArray());
        }
    }

    /// <summary>The password login as LoginControllerPKI.ExecuteLoginByOTT makes it, on a new channel.</summary>
    internal async Task<IFlexiCRMService.OTTLoginResult> LogIn(string password)
    {
        // Each login reconfigures the proxy to the fixture's address, so the session of an earlier
        // login is not reused.
        ConfigureProxy(server.Address);
        // The challenge is always asked for the admin's login name; only the password varies
        // between calls.
        var (userId, salt, oneTimeKey) = await Service.RequestOTTChallenge(CrmServerFixture.Login);
        using var sha1 = SHA1.Create();
        // The key is SHA-1 over the password's UTF-16LE bytes followed by the salt. A wrong
        // password gives another key and so another digest, which WrongPasswordIsRefused shows
        // being refused.
        var key = sha1.ComputeHash(Encoding.Unicode.GetBytes(password).Concat(salt).ToArray());
        // The 20 client random bytes go to the server with the digest, so both sides hash the same
        // input.
        var random = new byte[20];
        using (var rng = RandomNumberGenerator.Create())
            rng.GetBytes(random);
        using var hmac = new HMACSHA1(key);
        // HMAC-SHA1 keyed with that hash, over a two-byte prefix, then the one-time key, then the
        // client random, in that order.
        var digest = hmac.ComputeHash(new byte[] { 1, 1 }.Concat(oneTimeKey).Concat(random).ToArray());
        // The challenge is expected to return a user id; a null one throws at .Value before
        // anything is sent.
        return await Service.LoginByOneTimeToken(new IFlexiCRMService.OTTLoginRequest(userId!.Value, random, digest));
    }

    /// <summary>The admin's password login, for the other test classes of the collection.</summary>
    internal static Task LogInAdmin(CrmServerFixture server) => new CrmServerTests(server).LogIn(CrmServerFixture.Password);

    [Fact]
    public async Task PasswordLoginOpensSession()
    {
        var result = await LogIn(CrmServerFixture.Password);

        Assert.False(result.PwdChangeOnly);
        var current = await Service.GetCurrentOperatorId();
        var op = (Operator)await Service.GetOperatorById(current.Id!.Value);
        Assert.Equal(CrmServerFixture.Login, op.Login);
        Assert.True(op.Supervisor);
    }

    /// <summary>Every lookup list that the main window caches at its start is read from the server.</summary>
    [Fact]
    public async Task CachedStorageLoadsEveryLookupList()
    {
        await LogIn(CrmServerFixture.Password);

        // The constructor is non-public, so reflection makes a new instance on a thread-pool
        // thread instead of using the shared one.
        var storage = await Task.Run(() => Activator.CreateInstance(typeof(CachedStorage), nonPublic: true)!);

        // Only array-typed properties are checked: each must be non-null once the constructor has
        // loaded them.
        Assert.All(typeof(CachedStorage).GetProperties().Where(p => p.PropertyType.IsArray), p => Assert.NotNull(p.GetValue(storage)));
    }

    [Fact]
    public async Task WrongPasswordIsRefused()
    {
        // The refusal reaches the client as an RpcException, whose error code WSErrorDecoder
        // reads.
        var wrong = await Assert.ThrowsAsync<RpcException>(() => LogIn("not-the-password"));
        Assert.Equal(WSErrorCode.WRONG_LOGIN_OR_PASSWORD, WSErrorDecoder.ExtractCode(wrong));

        // The refused login leaves the new channel with no session, so the next call fails with
        // SESSION_EXPIRED.
        var noSession = await Assert.ThrowsAsync<RpcException>(() => Service.GetCurrentOperatorId().AsTask());
        Assert.Equal(WSErrorCode.SESSION_EXPIRED, WSErrorDecoder.ExtractCode(noSession));
    }

    /// <summary>The admin's login, then a new organization of a unique name saved as its card saves it.</summary>
    private async Task<(long Id, string Name)> LogInAndSaveOrganization(string namePrefix, TestSigner signer)
    {
        await LogIn(CrmServerFixture.Password);
        // Eight hex digits of a GUID make the name unique, so the prefix search below finds only
        // this run's organization.
        var name = namePrefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        var created = new OrganizationEditCtx(
            new Organization { ShortName = name, FullName = name, OrgNum = 1, MaxOULevel = 3, CountryId = 804, Locality = "Київ" },
            ContextMode.New, signer);
        // Saving fills Entity.OrganizationId, which is read next.
        await created.UpdateDataBase();
        return (created.Entity.OrganizationId!.Value, name);
    }

    [Fact]
    public async Task OrganizationIsSignedFoundEditedAndDeleted()
    {
        var signer = new TestSigner();
        var (id, name) = await LogInAndSaveOrganization("Test organization ", signer);

        // The name holds only the prefix and hex digits, so it goes into the clause as is; the
        // trailing % makes it a prefix match.
        var byName = new FilterPaged(new Filter { WhereClause = $" vw.ShortName LIKE '{name}%'", OrderByClause = " vw.Id DESC" }, new Paged { PageSize = 10 });
        var (rows, paged) = await Service.GetOrganizationViewPaged(byName);
        var row = Assert.Single(rows);
        // The saved organization is expected to come with exactly one org unit, the unit the RA
        // office test below picks up.
        Assert.Equal((id, 1, 1), (row.Id, row.OrgUnitChildCount, paged.TotalRow));

        var edited = new OrganizationEditCtx((Organization)await Service.GetOrganizationById(id), ContextMode.Write, signer);
        // The record as loaded must verify with the same TestSigner, since its digest is
        // recomputed from the server's values.
        Assert.True(edited.IsSignValid);
        edited.Entity.FullName = name + ", renamed";
        await edited.UpdateDataBase();
        var history = await Service.GetEntityAndHistory(new IFlexiCRMService.GetEntityHistoryRequest(EnityType.Organization, id));
        Assert.Equal(name + ", renamed", ((Organization)history.ModelEntity).FullName);
        // Two history entries: the creation and this edit.
        Assert.Equal(2, history.HistoryEntries.Length);

        await Service.DeleteOrganization(id);
        Assert.Empty((await Service.GetOrganizationViewPaged(byName)).Result);
    }

    [Fact]
    public async Task RAOfficeOfAnOrgUnitIsDeletedOnlyAfterTheUnitDropsIt()
    {
        var signer = new TestSigner();
        var (organizationId, name) = await LogInAndSaveOrganization("Unit office ", signer);
        var office = new RAOfficeEditCtx(new RAOffice { OfficeName = name, IDNumber = 77, CountryId = 804, Locality = "Київ" }, ContextMode.New, signer);
        await office.UpdateDataBase();
        var officeId = office.Entity.RAOfficeId!.Value;
        // With PageSize 1 and Assert.Single, the organization must have exactly one unit.
        var (units, _) = await Service.GetOrgUnitViewPaged(new FilterPaged(
            new Filter { WhereClause = $" vw.OrganizationId = {organizationId}" }, new Paged { PageSize = 1 }));
        var unit = new OrgUnit { OrgUnitId = Assert.Single(units).Id };
        // Only the id is set on the unit; AddRAOffice links the office to it.
        await unit.AddRAOffice(officeId);

        // While the unit holds the office, deletion fails with CAN_NOT_DELETE_RECORD. Cleanup must
        // go in order: unlink, delete the office, then the organization.
        var refused = await Assert.ThrowsAsync<RpcException>(() => Service.DeleteRAOffice(officeId).AsTask());
        Assert.Equal(WSErrorCode.CAN_NOT_DELETE_RECORD, WSErrorDecoder.ExtractCode(refused));
        await unit.DeleteRAOffice(officeId);
        await Service.DeleteRAOffice(officeId);
        await Service.DeleteOrganization(organizationId);
    }

    [Fact]
    public async Task FindFilterClauseFindsThePersonOnTheServer()
    {
        await LogIn(CrmServerFixture.Password);
        // The apostrophe in the surname tests the quote doubling of the generated clause (see
        // FilterBaseTests) on the real server.
        var created = new PhysicalPersonEditCtx(
            new PhysicalPerson { LastName = "Д'Артаньян", FirstName = "Олена", MiddleName = "Іванівна", DateOfBirth = new DateTime(1985, 3, 7),
                PassportSeriesNumber = "АВ123456", CitizenshipId = 804, PassportCountryId = 804, RealCountryId = 804 },
            ContextMode.New, new TestSigner());
        await created.UpdateDataBase();
        var id = created.Entity.PhysicalPersonId!.Value;

        // The clause of the find form's filter, with the "not an operator" condition, runs as written.
        var filter = new BaseLib.FindFilters.FilterPhysicalPerson
        {
            SearchByLastName = "Д'Арт*", SearchByDateOfBirth = new DateTime(1985, 3, 7), IsSearchByDateOfBirth = true,
            IdSearchString = id.ToString(), IsShowNotOperatorsOnly = true,
        };
        // The clause joins the surname pattern, the date, the id and the "not an operator"
        // condition, and exactly one row must match.
        var (rows, paged) = await Service.GetPhysicalPersonViewPaged(new FilterPaged(filter.Filter, new Paged { PageSize = 10 }));
        Assert.Equal((id, "Д'Артаньян", 1), (Assert.Single(rows).Id, rows[0].LastName, paged.TotalRow));

        await Service.DeletePhysicalPerson(id);
        Assert.Empty((await Service.GetPhysicalPersonViewPaged(new FilterPaged(filter.Filter, new Paged { PageSize = 10 }))).Result);
    }

    [Fact]
    public async Task OperatorSwitchesToItsNextCertificateLink()
    {
        await LogIn(CrmServerFixture.Password);
        var signer = new TestSigner();
        // The current link is kept so the finally block can restore it.
        var (operatorId, currentLink) = await Service.GetCurrentOperatorId();
        // The GUID's 16 bytes make a unique serial; the lookup writes them as a hex literal, e.g.
        // bytes 0A FF give 0x0AFF once BitConverter's dashes are removed.
        var serial = Guid.NewGuid().ToByteArray();
        var link = new CertificateLinkEditCtx(
            new CertLink { CertSerialNum = serial, PkiEntityId = operatorId!.Value, IsOperatorCert = true, Issued = DateTime.Now }, ContextMode.New, signer);
        await link.UpdateDataBase();
        // Found by serial as CertLinkHelper looks a certificate up.
        var bySerial = new FilterPaged(new Filter { WhereClause = $" CertSerialNum = CAST( 0x{BitConverter.ToString(serial).Replace("-", "")} AS BINARY)" },
            new Paged { PageSize = 1 });
        Assert.Equal(link.Entity.CertLinkId, Assert.Single((CertLink[])await Service.GetCertLinkPaged(bySerial)).CertLinkId);
        try
        {
            // Each edit context is built from a fresh read, so its signature is checked against
            // the server's current values.
            var next = new OperatorEditCtx((Operator)await Service.GetOperatorById(operatorId.Value), ContextMode.Edit, signer);
            next.Entity.NextCertLinkId = link.Entity.CertLinkId;
            await next.UpdateDataBase();
            // As LoginControllerPKI switches after a login with the next certificate.
            var @switch = new OperatorEditCtx((Operator)await Service.GetOperatorById(operatorId.Value), ContextMode.Edit, signer);
            // The switch moves NextCertLinkId into CertLinkId, clears the next link and sets
            // SwitchToNextCert, all before the save.
            @switch.Entity.CertLinkId = @switch.Entity.NextCertLinkId;
            @switch.Entity.NextCertLinkId = null;
            @switch.SwitchToNextCert = true;
            await @switch.UpdateDataBase();
            var switched = (Operator)await Service.GetOperatorById(operatorId.Value);
            Assert.Equal((link.Entity.CertLinkId, (long?)null), (switched.CertLinkId, switched.NextCertLinkId));
        }
        finally
        {
            // Back to the registered certificate for the certificate login.
            var back = new OperatorEditCtx((Operator)await Service.GetOperatorById(operatorId.Value), ContextMode.Edit, signer);
            (back.Entity.CertLinkId, back.Entity.NextCertLinkId) = (currentLink, null);
            // The restore runs even when an assertion fails, so the certificate login and later
            // tests see the original link again.
            await back.UpdateDataBase();
        }
    }

    /// <summary>The own password change as ChangeOperatorPwdForm.ChangeCurrentOperatorPassword makes it.</summary>
    private static async Task ChangeOwnPassword(string oldPassword, string newPassword)
    {
        // The old password's hash is SHA-1 over its UTF-16LE bytes followed by the encryptedData
        // this call returns.
        var (userEntityId, salt, serverEntityId, encryptedData) = await Service.GenMyNewPasswordUID();
        using var sha1 = SHA1.Create();
        var oldHash = sha1.ComputeHash(Encoding.Unicode.GetBytes(oldPassword).Concat(encryptedData).ToArray());
        var challenge = new byte[20];
        using (var rng = RandomNumberGenerator.Create())
            rng.GetBytes(challenge);
        // indexSalt is the BitConverter bytes of userEntityId, serverEntityId and salt, in that
        // order and in the machine's byte order.
        var indexSalt = BitConverter.GetBytes(userEntityId).Concat(BitConverter.GetBytes(serverEntityId)).Concat(BitConverter.GetBytes(salt)).ToArray();
        // fullSalt = SHA-1(indexSalt, challenge), and the new password's hash is SHA-1 over its
        // UTF-16LE bytes followed by fullSalt.
        var fullSalt = sha1.ComputeHash(indexSalt.Concat(challenge).ToArray());
        var newHash = sha1.ComputeHash(Encoding.Unicode.GetBytes(newPassword).Concat(fullSalt).ToArray());
        using var hmac = new HMACSHA1(oldHash);
        // The proof is an HMAC-SHA1 keyed with the old hash, over a two-byte prefix, indexSalt,
        // fullSalt and newHash. A wrong old password changes the key, and the server answers
        // SignInFailed.
        var proof = hmac.ComputeHash(new byte[] { 3, 1 }.Concat(indexSalt).Concat(fullSalt).Concat(newHash).ToArray());
        // Only the salt, the challenge, the new hash and the proof are sent; the entity ids go
        // only into the hashes.
        await Service.ChangeUserPasswordEx(new(salt, challenge, newHash, proof));
    }

    [Fact]
    public async Task OwnPasswordChangeWorksForTheNextLogin()
    {
        const string changed = "changed-Pass-1";
        await LogIn(CrmServerFixture.Password);
        // The refused change leaves the seeded password in place, so the correct change that
        // follows still works.
        var wrong = await Assert.ThrowsAsync<RpcException>(() => ChangeOwnPassword("not-the-password", changed));
        Assert.Equal(WSErrorCode.SignInFailed, WSErrorDecoder.ExtractCode(wrong));
        await ChangeOwnPassword(CrmServerFixture.Password, changed);
        try
        {
            await LogIn(changed);
            Assert.NotNull((await Service.GetCurrentOperatorId()).Id);
        }
        finally
        {
            // Back to the seeded password for the other tests.
            await LogIn(changed);
            await ChangeOwnPassword(changed, CrmServerFixture.Password);
        }
        // A last login with the seeded password proves the restore worked and that it needs no
        // forced change.
        Assert.False((await LogIn(CrmServerFixture.Password)).PwdChangeOnly);
    }
}
