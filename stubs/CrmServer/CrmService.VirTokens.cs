// Stand-in for the product's server: the cloud signing user (owner) of a PKI end entity and its
// virtual tokens, kept by the crypto vendor's auth and VTMS services, which the server reaches
// through CipherRestClient's clients (CloudSigning). The owner's password and the tokens' PINs and PUKs go to
// the client encrypted with the session's sensitive-data key.
using CipherRestClient.DataTypes;
using CipherRestClient.Requests;
using DataAccessLayer;
using FlexiCRMService;
using static FlexiCRMService.IFlexiCRMService;

namespace CrmServer;

public sealed partial class CrmService
{
    private const string Digits = "0123456789";
    private const string PasswordChars = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz23456789";

    /// <summary>The owner and its tokens; an empty owner (UserName null) when the end entity has none.</summary>
    public async ValueTask<VirTokenOwner> GetVirTokenOwner(EntityId pkiEndEntityId)
    {
        var name = await OwnerName(pkiEndEntityId.Value);
        if (name == null)
            return new VirTokenOwner { VirTokens = [] };
        using var auth = cloud.Auth();
        if (!await CloudSigning.Call(() => auth.CheckUserExists(name)))
        {
            // Revoked at the vendor (or forgotten by its stand-in, which keeps users in memory):
            // the end entity has no owner any more and may get a new one.
            await using var connection = await db.Open();
            await Db.Exec(connection, null, "DELETE FROM dbo.VirTokenSecret WHERE PkiEndEntityId = @id", ("id", pkiEndEntityId.Value));
            await Db.Exec(connection, null, "DELETE FROM dbo.VirTokenOwner WHERE PkiEndEntityId = @id", ("id", pkiEndEntityId.Value));
            return new VirTokenOwner { VirTokens = [] };
        }
        var user = await CloudSigning.Call(() => auth.GetUserData(name));
        var profile = await OwnerProfile<UpdateUserRequest>(pkiEndEntityId.Value);
        return new VirTokenOwner
        {
            UserName = name,
            Status = user.Status,
            VirTokens = await VirTokensOf(name),
            IsUserDataOutdated = user.ConfirmedProfile == null || !profile.UserDataEquals(user),
        };
    }

    /// <summary>
    /// Creates the end entity's cloud signing user with the end entity's personal data and a new
    /// password, which the reply carries encrypted.
    /// </summary>
    public async ValueTask<CreateVirTokenOwnerResult> CreateVirTokenOwner(EntityId pkiEndEntityId)
    {
        var id = pkiEndEntityId.Value;
        if (await OwnerName(id) != null)
            throw new CrmError(ErrorCode.DUPLICATE_KEY, "The end entity already has a cloud signing user");
        var request = await OwnerProfile<CreateUserRequest>(id);
        request.UserName = $"ee{id}-{CloudSigning.Secret(6, "0123456789abcdef")}";
        request.Password = CloudSigning.Secret(12, PasswordChars);
        request.Status = TripleStatusEnum.ACTIVE;
        request.Roles = ["virtual-token-owner"];
        using var auth = cloud.Auth();
        var user = await CloudSigning.Call(() => auth.CreateUser(request));
        await Exec("INSERT INTO dbo.VirTokenOwner (PkiEndEntityId, UserName, Created) VALUES (@id, @name, @now)",
            ("id", id), ("name", request.UserName), ("now", Clock.Now));
        return new CreateVirTokenOwnerResult
        {
            Password = await EncryptForSession(request.Password),
            VirTokenOwner = new VirTokenOwner { UserName = request.UserName, Status = user.Status, VirTokens = [] },
        };
    }

    /// <summary>Sets the owner's password to the one the operator entered.</summary>
    public async ValueTask ChangeVirTokenOwnerPassword(ChangeVirTokenOwnerPasswordRequest request)
    {
        var name = await RequireOwner(request.PkiEndEntityId);
        using var auth = cloud.Auth();
        await CloudSigning.Call(() => auth.ResetUserPassword(name, request.Password));
    }

    public async ValueTask BlockVirTokenOwner(EntityId pkiEndEntityId)
    {
        var name = await RequireOwner(pkiEndEntityId.Value);
        using var auth = cloud.Auth();
        await CloudSigning.Call(() => auth.BlockUser(name));
    }

    public async ValueTask UnblockVirTokenOwner(EntityId pkiEndEntityId)
    {
        var name = await RequireOwner(pkiEndEntityId.Value);
        using var auth = cloud.Auth();
        await CloudSigning.Call(() => auth.UnblockUser(name));
    }

    /// <summary>Sends the end entity's current personal data to the owner; its roles and token settings stay.</summary>
    public async ValueTask<VirTokenOwner> UpdateVirTokenOwnerData(EntityId pkiEndEntityId)
    {
        var name = await RequireOwner(pkiEndEntityId.Value);
        using (var auth = cloud.Auth())
        {
            var user = await CloudSigning.Call(() => auth.GetUserData(name));
            var request = await OwnerProfile<UpdateUserRequest>(pkiEndEntityId.Value);
            request.Roles = user.Roles ?? [];
            request.ActiveTokenNumber = user.ActiveTokenNumber;
            request.TokenExpiredAfterSec = user.TokenExpiredAfterSec;
            request.TwoFactorChannelId = user.TwoFactorChannelId;
            request.TwoFactorSettings = user.TwoFactorSettings;
            request.AllowTokenIssuing = user.AllowTokenIssuing;
            await CloudSigning.Call(() => auth.UpdateUser(name, request));
        }
        return await GetVirTokenOwner(pkiEndEntityId);
    }

    /// <summary>
    /// Creates a virtual token of the owner with a new PIN and PUK: the VTMS makes the token for
    /// the caller, so the server calls it with an access token issued to the owner for this call.
    /// </summary>
    public async ValueTask<VirToken> CreateVirToken(EntityId pkiEndEntityId)
    {
        var name = await RequireOwner(pkiEndEntityId.Value);
        var (pin, puk) = (CloudSigning.Secret(8, Digits), CloudSigning.Secret(10, Digits));
        using var auth = cloud.Auth();
        var access = await CloudSigning.Call(() => auth.IssueToken(new IssueTokenRequest { SubjectType = TokenSubjectTypeEnum.USER, SubjectId = name }));
        VirtualTokenData token;
        try
        {
            using var vtms = cloud.Vtms(access.Body);
            token = await CloudSigning.Call(() => vtms.CreateVirtualToken(new CreateVirtualTokenRequest { Pin = pin, Puk = puk }));
        }
        finally
        {
            await CloudSigning.Call(() => auth.RevokeToken(access.Id!));
        }
        await KeepSecrets(token.Uri!, pkiEndEntityId.Value, pin, puk);
        return await ToVirToken(token, pin, puk);
    }

    /// <summary>Deletes the token (as the HSM's security officer).</summary>
    public async ValueTask DeleteVirToken(Ref<string> virTokenUri)
    {
        var uri = virTokenUri?.Value ?? throw new CrmError(ErrorCode.UnknownCode, "No token given", Grpc.Core.StatusCode.InvalidArgument);
        using (var vtms = cloud.Vtms())
            await CloudSigning.Call(() => vtms.DeleteVirtualToken(uri, cloud.HsmSoPin));
        await Exec("DELETE FROM dbo.VirTokenSecret WHERE Uri = @uri", ("uri", uri));
    }

    /// <summary>Gives the token a new PIN and PUK (as the HSM's security officer).</summary>
    public async ValueTask<VirToken> ResetVirToken(Ref<string> virTokenUri)
    {
        var uri = virTokenUri?.Value ?? throw new CrmError(ErrorCode.UnknownCode, "No token given", Grpc.Core.StatusCode.InvalidArgument);
        var (pin, puk) = (CloudSigning.Secret(8, Digits), CloudSigning.Secret(10, Digits));
        using var vtms = cloud.Vtms();
        await CloudSigning.Call(() => vtms.ResetVirtualToken(uri, pin, puk, cloud.HsmSoPin));
        var filter = new ListVirtualTokensRequest { Uri = uri };
        var token = (await CloudSigning.Call(() => vtms.GetVirtualTokensList(filter, 0, 1))).Content?.FirstOrDefault()
            ?? throw new CrmError(ErrorCode.UnknownCode, "The token is gone", Grpc.Core.StatusCode.NotFound);
        long owner;
        await using (var connection = await db.Open())
            owner = Convert.ToInt64(await Db.Scalar(connection, null, "SELECT PkiEndEntityId FROM dbo.VirTokenOwner WHERE UserName = @name", ("name", token.Owner?.Id)));
        await KeepSecrets(uri, owner, pin, puk);
        return await ToVirToken(token, pin, puk);
    }

    private async Task<string?> OwnerName(long pkiEndEntityId)
    {
        await using var connection = await db.Open();
        return await Db.Scalar(connection, null, "SELECT UserName FROM dbo.VirTokenOwner WHERE PkiEndEntityId = @id", ("id", pkiEndEntityId)) as string;
    }

    private async Task<string> RequireOwner(long pkiEndEntityId) => await OwnerName(pkiEndEntityId)
        ?? throw new CrmError(ErrorCode.UnknownCode, "The end entity has no cloud signing user", Grpc.Core.StatusCode.NotFound);

    /// <summary>
    /// The personal data the owner carries: the holder's names, unit, position and contacts, and
    /// the end entity's id and registry number in the confirmed profile.
    /// </summary>
    private async Task<T> OwnerProfile<T>(long pkiEndEntityId) where T : UpdateUserRequest, new()
    {
        await using var connection = await db.Open();
        var row = await Db.Row(connection, null,
            "SELECT vw.PhysicFullName, vw.OrganizationName, vw.OrgUnitName, vw.OrgPositionName, HEX(vw.RegistryNum) AS RegistryNum, " +
            "pp.FirstName, pp.LastName, op.Email, op.WorkPhone FROM dbo.vw_PkiEndEntity vw " +
            "LEFT JOIN dbo.PhysicalPerson pp ON pp.PhysicalPersonId = vw.PhysicalPersonId " +
            "LEFT JOIN dbo.OfficialPerson op ON vw.EndEntityTypeId = 2 AND op.OfficialPersonId = vw.BaseEntityId " +
            "WHERE vw.Id = @id AND vw.Deleted IS NULL", ("id", pkiEndEntityId))
            ?? throw new CrmError(ErrorCode.UnknownCode, "No such end entity", Grpc.Core.StatusCode.NotFound);
        string? Text(string column) => row[column] as string is { Length: > 0 } s ? s : null;
        return new T
        {
            FirstName = Text("FirstName"),
            SecondName = Text("LastName"),
            Position = Text("OrgPositionName"),
            Department = Text("OrgUnitName"),
            Email = Text("Email"),
            Phone = Text("WorkPhone"),
            ExtendedData = pkiEndEntityId.ToString(),
            ConfirmedProfile = new Dictionary<string, string>
            {
                ["pkiEndEntityId"] = pkiEndEntityId.ToString(),
                ["registryNum"] = Text("RegistryNum") ?? "",
                ["fullName"] = Text("PhysicFullName") ?? "",
                ["organization"] = Text("OrganizationName") ?? "",
            },
            Roles = [],
        };
    }

    /// <summary>The owner's tokens at the VTMS, with the PINs and PUKs the server gave them.</summary>
    private async Task<VirToken[]> VirTokensOf(string userName)
    {
        var filter = new ListVirtualTokensRequest();
        filter.Owner.Id = userName;
        using var vtms = cloud.Vtms();
        var tokens = (await CloudSigning.Call(() => vtms.GetVirtualTokensList(filter, 0, 1000, "createdDateTime"))).Content ?? [];
        var result = new List<VirToken>();
        foreach (var token in tokens)
        {
            var secret = (await Rows<VirTokenSecretRow>("SELECT Pin, Puk FROM dbo.VirTokenSecret WHERE Uri = @uri", ("uri", token.Uri))).FirstOrDefault();
            result.Add(await ToVirToken(token, secret?.Pin, secret?.Puk));
        }
        return result.ToArray();
    }

    private async Task KeepSecrets(string uri, long pkiEndEntityId, string pin, string puk) =>
        await Exec("INSERT INTO dbo.VirTokenSecret (Uri, PkiEndEntityId, Pin, Puk, Updated) VALUES (@uri, @id, @pin, @puk, @now) " +
            "ON DUPLICATE KEY UPDATE Pin = @pin, Puk = @puk, Updated = @now",
            ("uri", uri), ("id", pkiEndEntityId), ("pin", pin), ("puk", puk), ("now", Clock.Now));

    private async Task<VirToken> ToVirToken(VirtualTokenData token, string? pin, string? puk) => new()
    {
        Uri = token.Uri,
        Title = token.Title,
        Pin = await EncryptForSession(pin),
        Puk = await EncryptForSession(puk),
        Status = token.Status,
        CreatedDateTime = token.CreatedDateTime,
        StatusChangeDateTime = token.StatusChangeDateTime,
    };

    /// <summary>A secret encrypted with the session's sensitive-data key (the versions and the operator the login established).</summary>
    private async Task<string> EncryptForSession(string? secret)
    {
        var version = await GetServerVersion();
        return CloudSigning.Encrypt(secret, version.DbVersion, version.WebVersion, records.Session.OperatorId);
    }

    private sealed class VirTokenSecretRow
    {
        public string? Pin { get; set; }
        public string? Puk { get; set; }
    }
}
