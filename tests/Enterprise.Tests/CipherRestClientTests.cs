/*
 * Runs the crypto, auth and virtual-token REST clients against the HTTP service that the shared
 * fixture starts, building each client on the fixture's base URL plus a path. Signing uses the
 * fixture's key store and password. The user and token tests use the fixture's admin token and a
 * freshly made name or token, so repeated runs don't collide.
 */
using System.Text;
using CipherRestClient;
using CipherRestClient.DataTypes;
using CipherRestClient.Requests;
using Xunit;

namespace Enterprise.Tests;

/// <summary>CipherRestClient's clients against the REST stand-in started by CipherServicesFixture.</summary>
public class CipherRestClientTests : IClassFixture<CipherServicesFixture>
{
    private readonly CipherServicesFixture services;

    public CipherRestClientTests(CipherServicesFixture services) => this.services = services;

    private CipherCryptoServiceClient Crypto() => new(services.BaseUrl + "/crypto");

    /// <summary>
    /// Signs with the fixture's key store and fails the test, showing the result's text, when the
    /// result is not valid; the returned signature is what the verify tests check.
    /// </summary>
    private async Task<byte[]> Sign(CipherCryptoServiceClient crypto, byte[] data)
    {
        var result = await crypto.SignData(data, new CryptoSessionOptions(), services.KeyStore, CipherServicesFixture.KeyStorePassword);
        Assert.True(result.IsValid, result.ToString());
        return result.Signature!;
    }

    [Fact]
    public async Task SignedDataVerifies()
    {
        using var crypto = Crypto();
        var data = Encoding.UTF8.GetBytes("Decree 42: appoint the operator");
        var signature = await Sign(crypto, data);

        var verified = await crypto.VerifySignature(data, signature, new CryptoSessionOptions());

        Assert.True(verified.IsValid, verified.FailureCause);
        var signer = Assert.Single(verified.VerifyResults!);
        Assert.True(signer.IsUntrustedValid);
        Assert.Equal("Test Signer", (string?)signer.SignerInfo!.ownerCertificateInfo!.Value!["commonName"]);
    }

    [Fact]
    public async Task TamperedDataFailsToVerify()
    {
        using var crypto = Crypto();
        var data = Encoding.UTF8.GetBytes("Decree 42: appoint the operator");
        var signature = await Sign(crypto, data);
        // Flipping the lowest bit of one byte after signing must make verification fail, while
        // still reporting exactly one signer.
        data[7] ^= 1;

        var verified = await crypto.VerifySignature(data, signature, new CryptoSessionOptions());

        Assert.False(verified.IsValid);
        Assert.False(Assert.Single(verified.VerifyResults!).IsUntrustedValid);
    }

    [Fact]
    public async Task CreatesGetsAndBlocksAUser()
    {
        using var auth = new CipherAuthServiceClient(services.BaseUrl + "/auth", CipherServicesFixture.AdminToken);
        // An eight-hex-character suffix from a new Guid keeps the user name unique across runs
        // against the same service.
        var userName = "operator" + Guid.NewGuid().ToString("N").Substring(0, 8);

        await auth.CreateUser(new CreateUserRequest
        {
            UserName = userName, Password = "Str0ngPassw0rd", Roles = new[] { "operator" },
            FirstName = "Olena", SecondName = "Koval", Email = "olena@example.ua",
        });
        // The data is read before blocking, so its ACTIVE status can be compared with the BLOCKED
        // status read afterwards.
        var created = await auth.GetUserData(userName);
        await auth.BlockUser(userName);

        Assert.Equal(TripleStatusEnum.ACTIVE, created.Status);
        Assert.Equal("Koval", created.SecondName);
        Assert.Equal(new[] { "operator" }, created.Roles);
        Assert.True(await auth.CheckUserExists(userName));
        Assert.Equal(TripleStatusEnum.BLOCKED, (await auth.GetUserData(userName)).Status);
    }

    [Fact]
    public async Task CreatesAndListsAVirtualToken()
    {
        using var vtms = new CipherVTMSServiceClient(services.BaseUrl + "/vtms", CipherServicesFixture.AdminToken);

        var token = await vtms.CreateVirtualToken(new CreateVirtualTokenRequest { Pin = "246810", Puk = "13579111" });
        // Filtering the list by the new token's Uri must find exactly that token, with a page
        // TotalElements of 1.
        var list = await vtms.GetVirtualTokensList(new ListVirtualTokensRequest { Uri = token.Uri });

        Assert.Equal(TripleStatusEnum.ACTIVE, token.Status);
        Assert.Equal(token.Uri, Assert.Single(list.Content!).Uri);
        Assert.Equal(1, list.Page!.TotalElements);
    }
}
