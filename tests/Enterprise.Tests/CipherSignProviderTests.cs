/*
 * Signs an Organization model with CipherSignProvider and checks the signature. It uses the
 * fixture's PKCS#12 store, copied to a temporary file for each instance, and passes the crypto
 * service URL through an environment variable. The constructor writes the file and sets the
 * variable, and Dispose deletes the file. xUnit creates a new instance for each test, so each test
 * gets its own file.
 */
using System.Text;
using ModelLayer;
using ModelSignProvider;
using Org.BouncyCastle.Pkcs;
using Xunit;

namespace Enterprise.Tests;

/// <summary>
/// lib/CipherSignProvider signing and checking a record over the crypto stand-in started by
/// CipherServicesFixture, with the fixture's PKCS#12 key store written to a file as the key store path.
/// </summary>
public class CipherSignProviderTests : IClassFixture<CipherServicesFixture>, IDisposable
{
    private readonly CipherServicesFixture services;
    private readonly string keyStorePath = Path.Combine(Path.GetTempPath(), $"signer-{Guid.NewGuid():N}.p12");

    public CipherSignProviderTests(CipherServicesFixture services)
    {
        this.services = services;
        File.WriteAllBytes(keyStorePath, services.KeyStore);
        // Set process-wide before Provider builds any instance; the value is the fixture's base
        // URL with /crypto appended.
        Environment.SetEnvironmentVariable(CipherSignProvider.CipherSignProvider.ServiceUrlVariable, services.BaseUrl + "/crypto");
    }

    public void Dispose() => File.Delete(keyStorePath);

    private CipherSignProvider.CipherSignProvider Provider(string password) =>
        new(new CipherRestClient.DataTypes.CryptoSessionOptions { CaId = "stand-in" }, keyStorePath, password, 7, "Tests");

    private static Organization Organization() => new()
    {
        OrganizationId = 42, OrgNum = 17, ShortName = "Test RA", FullName = "Test Registration Authority",
        MaxOULevel = 3, Created = new DateTime(2024, 5, 6, 7, 8, 9, 123), Updated = new DateTime(2024, 5, 6, 7, 8, 9, 123),
    };

    /// <summary>
    /// Extra bytes passed alongside the model: the 8 bytes of the long 1001, then the 2 bytes of
    /// the Organization entity type. The same array is given to signing and to every check.
    /// </summary>
    private static readonly byte[] Extra = BitConverter.GetBytes(1001L).Concat(BitConverter.GetBytes((short)EnityType.Organization)).ToArray();

    [Fact]
    public async Task SignedModelChecksAndAChangedPropertyFails()
    {
        var provider = Provider(CipherServicesFixture.KeyStorePassword);
        var finished = 0;
        provider.SigningFinished += () => finished++;
        var organization = Organization();

        var signature = await provider.SignModel(organization, Extra, organization.OrganizationId);
        // A freshly built but equal Organization must check as Valid, so the signature follows the
        // property values, not the instance.
        var valid = await provider.CheckSignature(Organization(), Extra, signature, 42);
        organization.FullName += ".";
        var changed = await provider.CheckSignature(organization, Extra, signature, 42);

        Assert.Equal(1, finished);
        Assert.Equal(7, provider.CertLinkId);
        Assert.Equal(SignVerifyResultCode.Valid, valid.ResultCode);
        var store = new Pkcs12StoreBuilder().Build();
        store.Load(new MemoryStream(services.KeyStore), CipherServicesFixture.KeyStorePassword.ToCharArray());
        // The serial reported by the check must equal the serial of the store's "signer"
        // certificate, which is loaded here separately with BouncyCastle.
        Assert.Equal(store.GetCertificate("signer").Certificate.SerialNumber.ToByteArray(), valid.SignerCertSerial);
        Assert.Equal(SignVerifyResultCode.BadSign, changed.ResultCode);
        // Passing no signature yields NotSignedYet rather than an exception.
        Assert.Equal(SignVerifyResultCode.NotSignedYet, (await provider.CheckSignature(organization, Extra, null!, 42)).ResultCode);
    }

    [Fact]
    public async Task WrongKeyStorePasswordThrowsUntilItIsSet()
    {
        var provider = Provider("wrong password");

        await Assert.ThrowsAsync<SignException>(() => provider.SignModel(Organization(), Extra, 42));
        provider.KeyStorePassword = CipherServicesFixture.KeyStorePassword;
        var signature = await provider.SignModel(Organization(), Extra, 42);

        Assert.NotEmpty(signature);
    }
}
