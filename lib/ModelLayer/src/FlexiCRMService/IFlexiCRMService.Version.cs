using ProtoBuf;

namespace FlexiCRMService;

public partial interface IFlexiCRMService
{
    /// <summary>
    /// The versions of the server's database and of the service, which the client checks before
    /// it logs in (LoginContextPKI.CheckServerVersion); callable without a session.
    /// </summary>
    ValueTask<ServerVersion> GetServerVersion();

    /// <summary>Database version ("2.5.x") and service version ("2.5.0.x").</summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed record ServerVersion(string DbVersion, string WebVersion);
}
