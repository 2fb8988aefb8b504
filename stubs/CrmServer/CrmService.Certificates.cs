// Stand-in for the product's server: certificate links, the switch of an operator to its next
// certificate and the state of an end entity's certificate (sp_GetCertLinkPaged, sp_UpdateCertLink,
// sp_SwitchToNextCert, sp_GetStateOfClient, sp_UpdateStateOfClient of the real database).
using DataAccessLayer;
using FlexiCRMService;
using ModelLayer;
using static FlexiCRMService.IFlexiCRMService;

namespace CrmServer;

public sealed partial class CrmService
{
    /// <summary>
    /// A page of certificate links: the client's clauses name CertLink's own columns
    /// (CertSerialNum = CAST(0x.. AS BINARY), PkiEntityId = .., IsOperatorCert &lt;&gt; 1).
    /// </summary>
    public async ValueTask<PagedResult<CertLink>> GetCertLinkPaged(FilterPaged filterPaged) => await records.Paged<CertLink>(filterPaged);

    /// <summary>
    /// Stores a link (the type is saved unsigned, under the lock of ObtainRecordIdsForSign like
    /// every record); a serial number belongs to one live link only.
    /// </summary>
    public async ValueTask<CertLink> UpdateCertLink(UpdateCertLinkRequest request) =>
        await records.Update(request.EntitySign, request.Entity, async (connection, tx) =>
        {
            if (Convert.ToInt64(await Db.Scalar(connection, tx,
                    "SELECT COUNT(*) FROM dbo.CertLink WHERE CertSerialNum = @serial AND CertLinkId <> @id AND Deleted IS NULL",
                    ("serial", request.Entity.CertSerialNum), ("id", request.Entity.CertLinkId))) > 0)
                throw new CrmError(ErrorCode.DUPLICATE_KEY, "Another certificate link has this serial number");
        });

    /// <summary>
    /// The session's operator takes its next certificate as the current one and the next slot is
    /// cleared (LoginControllerPKI after a login with the next certificate). Only the signature
    /// comes from the client: it signed the operator record changed so, under the lock of
    /// ObtainRecordIdsForSign, and the new version is built here the same way.
    /// </summary>
    public async ValueTask SwitchToNextCert(EntitySign entitySign)
    {
        var operatorId = records.Session.OperatorId;
        if (entitySign?.EntityId != operatorId)
            throw new CrmError(ErrorCode.PERMISSION_DENIED, "An operator switches only its own certificate", Grpc.Core.StatusCode.PermissionDenied);
        var entity = (Operator?)await records.ById(EntityMeta.Of(typeof(Operator)), operatorId, null)
            ?? throw new CrmError(ErrorCode.USER_DOES_NOT_EXIST, "No such operator", Grpc.Core.StatusCode.NotFound);
        await using (var connection = await db.Open())
        {
            if (entity.NextCertLinkId == null || Convert.ToInt64(await Db.Scalar(connection, null,
                    "SELECT COUNT(*) FROM dbo.CertLink WHERE CertLinkId = @id AND PkiEntityId = @op AND IsOperatorCert = 1 " +
                    "AND Revoked IS NULL AND Blocked IS NULL AND Deleted IS NULL",
                    ("id", entity.NextCertLinkId), ("op", operatorId))) == 0)
                throw new CrmError(ErrorCode.AUTH_OPERATOR_CERT_INVALID, "The operator has no valid next certificate");
        }
        entity.CertLinkId = entity.NextCertLinkId;
        entity.NextCertLinkId = null;
        entity.Updated = entitySign.LockTime;
        await records.Update(entitySign, entity);
    }

    /// <summary>
    /// The end entity's state; one never saved is the first state (1), as of the entity's creation.
    /// </summary>
    public async ValueTask<StateOfClient> GetStateOfClient(EntityId pkiEndEntityId)
    {
        var state = (StateOfClient?)await records.ById(EntityMeta.Of(typeof(StateOfClient)), pkiEndEntityId.Value, null);
        if (state != null)
            return state;
        var entity = await records.ById<PkiEndEntity>(pkiEndEntityId.Value)
            ?? throw new CrmError(ErrorCode.UnknownCode, "No such end entity", Grpc.Core.StatusCode.NotFound);
        return new StateOfClient
        {
            PkiEndEntityId = pkiEndEntityId.Value,
            ActualStateId = 1,
            OriginStateId = 1,
            Created = entity.Created,
            Updated = entity.Created,
        };
    }

    /// <summary>Stores the end entity's state (unsigned, as the client sends it).</summary>
    public async ValueTask<StateOfClient> UpdateStateOfClient(UpdateStateOfClientRequest request)
    {
        if (await records.ById<PkiEndEntity>(request.Entity.PkiEndEntityId) == null)
            throw new CrmError(ErrorCode.UnknownCode, "No such end entity", Grpc.Core.StatusCode.NotFound);
        return await records.Update(request.EntitySign, request.Entity);
    }
}
