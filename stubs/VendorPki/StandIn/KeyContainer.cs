// Stand-in for the crypto vendor's PKI SDK: the stand-in's key container (not vendor code).
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.X509;

namespace VendorPkiStandIn;

/// <summary>
/// A key container: a PKCS#12 file protected by its password (on a key device: by the device
/// PIN). Entry "ctx" holds the key in force with its certificate and the CA certificate;
/// entry "ctx-pending" holds a key whose certificate is not issued yet, with a self-signed
/// placeholder certificate: a new user's key before its request is confirmed, or the next key
/// of a key change. A container with only "ctx-pending" is not active yet.
/// </summary>
internal sealed class KeyContainer
{
    private const string CurrentAlias = "ctx";
    private const string PendingAlias = "ctx-pending";

    public AsymmetricCipherKeyPair Key { get; set; }
    public X509Certificate Certificate { get; set; }
    public List<X509Certificate> CaChain { get; set; } = new List<X509Certificate>();
    public AsymmetricCipherKeyPair PendingKey { get; set; }
    public X509Certificate PendingPlaceholder { get; set; }

    /// <summary>Reads a container. Throws <see cref="WrongPasswordException"/> or <see cref="InvalidDataException"/>.</summary>
    public static KeyContainer Read(byte[] data, string password)
    {
        var store = new Pkcs12StoreBuilder().Build();
        try
        {
            store.Load(new MemoryStream(data), (password ?? "").ToCharArray());
        }
        catch (IOException ex) when (ex.Message.IndexOf("MAC", StringComparison.OrdinalIgnoreCase) >= 0
                                     || ex.Message.IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0)
        {
            throw new WrongPasswordException();
        }
        catch (Exception ex)
        {
            throw new InvalidDataException("Not a key container: " + ex.Message, ex);
        }

        var result = new KeyContainer();
        foreach (string alias in store.Aliases)
        {
            if (!store.IsKeyEntry(alias))
                continue;
            var privateKey = store.GetKey(alias).Key;
            var chain = store.GetCertificateChain(alias)?.Select(e => e.Certificate).ToArray() ?? new X509Certificate[0];
            if (chain.Length == 0)
                throw new InvalidDataException("Key entry without a certificate: " + alias);
            var pair = new AsymmetricCipherKeyPair(chain[0].GetPublicKey(), privateKey);
            if (alias == CurrentAlias)
            {
                result.Key = pair;
                result.Certificate = chain[0];
                result.CaChain = chain.Skip(1).ToList();
            }
            else if (alias == PendingAlias)
            {
                result.PendingKey = pair;
                result.PendingPlaceholder = chain[0];
            }
        }
        if (result.Key == null && result.PendingKey == null)
            throw new InvalidDataException("The container holds no key.");
        return result;
    }

    public byte[] Write(string password)
    {
        var store = new Pkcs12StoreBuilder()
            .SetCertAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc)
            .SetKeyAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc)
            .Build();
        if (Key != null)
        {
            var chain = new[] { Certificate }.Concat(CaChain).Select(c => new X509CertificateEntry(c)).ToArray();
            store.SetKeyEntry(CurrentAlias, new AsymmetricKeyEntry(Key.Private), chain);
        }
        if (PendingKey != null)
        {
            store.SetKeyEntry(PendingAlias, new AsymmetricKeyEntry(PendingKey.Private),
                new[] { new X509CertificateEntry(PendingPlaceholder) });
        }
        var ms = new MemoryStream();
        store.Save(ms, (password ?? "").ToCharArray(), StandInCrypto.Random);
        return ms.ToArray();
    }
}

internal sealed class WrongPasswordException : Exception
{
    public WrongPasswordException() : base("Wrong password.") { }
}

/// <summary>Where a container lives: a file, or the container of a key device ("#:SERIAL" / "@:SERIAL").</summary>
internal sealed class ContainerLocation
{
    private ContainerLocation(string path, TokenDevice device, string filePath)
    {
        Path = path;
        Device = device;
        FilePath = filePath;
    }

    public string Path { get; }
    /// <summary>The key device, or null for a file container.</summary>
    public TokenDevice Device { get; }
    /// <summary>The PKCS#12 file; null when the device does not exist.</summary>
    public string FilePath { get; }
    public bool IsDevice => TokenStore.IsDevicePath(Path);

    public static ContainerLocation Resolve(string path)
    {
        if (TokenStore.IsDevicePath(path))
        {
            var device = TokenStore.Find(path);
            return new ContainerLocation(path, device, device?.ContainerFile);
        }
        return new ContainerLocation(path, null, path);
    }

    public bool Exists => FilePath != null && File.Exists(FilePath);

    /// <summary>Checks the secret: a device's PIN (when it has one) is checked apart from the file.</summary>
    public bool CheckDevicePin(string pin) => Device == null || !Device.HasPin || Device.CheckPin(pin);

    public void Save(KeyContainer container, string password)
    {
        if (IsDevice && Device == null)
            throw new IOException("Key device not found: " + Path);
        FileUtil.WriteAllBytesAtomic(FilePath, container.Write(password));
    }
}
