// Stand-in for the product's server: the methods of IFlexiCRMService not done yet. Each answers
// Unimplemented (one place: Pending); the issues of the tabs and special jobs move them into
// CrmService.cs as they implement them.
using System.Collections.Generic;
using DataAccessLayer;
using FlexiCRMService;
using Grpc.Core;
using ModelLayer;
using static FlexiCRMService.IFlexiCRMService;

namespace CrmServer;

public sealed partial class CrmService
{
    private static RpcException Pending([System.Runtime.CompilerServices.CallerMemberName] string method = "") =>
        new(new Status(StatusCode.Unimplemented, $"{method} is not implemented by the server stand-in yet"));

    public ValueTask<PagedResult<CertLink>> GetCertLinkPaged(FilterPaged filterPaged) => throw Pending();
    public ValueTask<CertLink> UpdateCertLink(UpdateCertLinkRequest request) => throw Pending();
    public ValueTask SwitchToNextCert(EntitySign entitySign) => throw Pending();
    public ValueTask OUStaffTransfer(OrgUnitTransferRequest request) => throw Pending();
    public ValueTask<StateOfClient> GetStateOfClient(EntityId pkiEndEntityId) => throw Pending();
    public ValueTask<StateOfClient> UpdateStateOfClient(UpdateStateOfClientRequest request) => throw Pending();
    public ValueTask<VirTokenOwner> GetVirTokenOwner(EntityId pkiEndEntityId) => throw Pending();
    public ValueTask<CreateVirTokenOwnerResult> CreateVirTokenOwner(EntityId pkiEndEntityId) => throw Pending();
    public ValueTask ChangeVirTokenOwnerPassword(ChangeVirTokenOwnerPasswordRequest request) => throw Pending();
    public ValueTask BlockVirTokenOwner(EntityId pkiEndEntityId) => throw Pending();
    public ValueTask UnblockVirTokenOwner(EntityId pkiEndEntityId) => throw Pending();
    public ValueTask<VirTokenOwner> UpdateVirTokenOwnerData(EntityId pkiEndEntityId) => throw Pending();
    public ValueTask<VirToken> CreateVirToken(EntityId pkiEndEntityId) => throw Pending();
    public ValueTask DeleteVirToken(Ref<string> virTokenUri) => throw Pending();
    public ValueTask<VirToken> ResetVirToken(Ref<string> virTokenUri) => throw Pending();
    public ValueTask<MaintenanceJobInfo[]> srvGetMaintenanceJobInfo(JobId jobId) => throw Pending();
    public ValueTask<MaintenanceJobSchedule[]> srvGetMaintenanceJobSchedule(JobId jobId) => throw Pending();
    public ValueTask srvEnableMaintenanceJob(srvEnableMaintenanceJobRequest request) => throw Pending();
    public ValueTask srvStartMaintenanceJob(JobId jobId) => throw Pending();
}
