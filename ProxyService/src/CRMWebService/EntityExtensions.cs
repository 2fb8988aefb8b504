/*
 * Extension methods that let model entities and their list-view rows load related records, fetch
 * themselves by id and delete themselves through the shared DataSetPager.Service proxy. Each
 * method reads a key property, casts it to EntityId and forwards a single service call. Results of
 * fetch-by-id calls pass through WrapGetEntityById before they are returned. When a nullable key
 * is empty, many methods return null, an empty array or a completed task without calling the
 * service, while those that use ! or a non-nullable key always call it. PhysicalPerson also
 * converts its stored photo and signature bytes to and from System.Drawing images, and
 * PkiEndEntity picks a lookup from its type code.
 */
using FlexiCRMService;

using ModelLayer;

using ModelQuerySystem;

using ProxyService.CRMWebService;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace ProxyService.CRMWebService {
    /// <summary>
    /// Credential and role-code helpers for OfficialRole, all keyed on OfficialRoleId.
    /// </summary>
    public static class OfficialRoleExtensions {

        /// <summary>
        /// Maps a role code to another role code; the OrdinalIgnoreCase comparer lets a lookup with
        /// "analyst" or "Analyst" find the same entry as "ANALYST".
        /// </summary>
        public static readonly IReadOnlyDictionary<string, string> BoostedRoleCodes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
            ["ANALYST"] = "PROSECUTOR"
        };


        /// <summary>
        /// Returns the ids of the credentials linked to this role, as the service reports them for
        /// OfficialRoleId.
        /// </summary>
        public static ValueTask<int[]> GetRoleCredentials(this OfficialRole entity) {
            return DataSetPager.Service.GetOfficialRoleCredentials((EntityId)entity.OfficialRoleId);
        }

        /// <summary>
        /// The request carries the role id first and the credential id second; DisableCredential
        /// builds its request in the same order.
        /// </summary>
        public static ValueTask EnableCredential(this OfficialRole entity, int credentialId) {
            return DataSetPager.Service.EnableCredential(new IFlexiCRMService.CredentialRequest(entity.OfficialRoleId, credentialId));
        }

        public static ValueTask DisableCredential(this OfficialRole entity, int credentialId) {
            return DataSetPager.Service.DisableCredential(new IFlexiCRMService.CredentialRequest(entity.OfficialRoleId, credentialId));
        }
    }

    public static class OperatorExtensions {


        /// <summary>
        /// Requires OperatorId to be set: with a null id, .Value throws InvalidOperationException
        /// instead of returning a completed task as the Organization and OrgUnit versions do.
        /// </summary>
        public static ValueTask DeleteRecord(this Operator entity) {
            return DataSetPager.Service.DeleteOperator((EntityId)entity.OperatorId!.Value);
        }

        /// <summary>
        /// An operator without an id yields null straight away, so no service round trip is made
        /// for unsaved records.
        /// </summary>
        public static async ValueTask<Operator?> GetEntityById(this Operator entity) {

            return entity.OperatorId.HasValue
                ? (await DataSetPager.Service.GetOperatorById((EntityId)entity.OperatorId.Value).ConfigureAwait(false)).WrapGetEntityById()
                : null!;
        }

        /// <summary>
        /// PhysicalPersonId is cast with no null check, so every call reaches the service.
        /// </summary>
        public static async ValueTask<PhysicalPerson?> GetPhysicalPersonIdValue(this Operator entity) {

            return (await DataSetPager.Service.GetPhysicalPersonById((EntityId)entity.PhysicalPersonId).ConfigureAwait(false)).WrapGetEntityById();
        }

        public static async ValueTask<RAOffice?> GetRAOfficeIdValue(this Operator entity) {

            return (await DataSetPager.Service.GetRAOfficeById((EntityId)entity.RAOfficeId).ConfigureAwait(false)).WrapGetEntityById();
        }
    }

    public static class OperatorViewExtensions {

        /// <summary>
        /// Views expose their key as Id, so this overload has no null check and always queries the
        /// service.
        /// </summary>
        public static async ValueTask<Operator> GetEntityById(this OperatorView entity) {

            return (await DataSetPager.Service.GetOperatorById((EntityId)entity.Id).ConfigureAwait(false)).WrapGetEntityById();
        }

        public static ValueTask DeleteRecord(this OperatorView entity) {

            return DataSetPager.Service.DeleteOperator((EntityId)entity.Id);
        }
    }

    public static class OrganizationExtensions {

        /// <summary>
        /// Unsaved organizations have no id; deleting one is a no-op that completes at once.
        /// </summary>
        public static ValueTask DeleteRecord(this Organization entity) {

            if (entity.OrganizationId == null)
                return ValueTask.CompletedTask;
            return DataSetPager.Service.DeleteOrganization((EntityId)entity.OrganizationId.Value);
        }

        /// <summary>
        /// Returns null without a service call when the organization has no head assigned.
        /// </summary>
        public static async ValueTask<OfficialPerson?> GetHeadIdValue(this Organization entity) {

            return entity.HeadId.HasValue
                ? (await DataSetPager.Service.GetOfficialPersonById((EntityId)entity.HeadId.Value).ConfigureAwait(false)).WrapGetEntityById()
                : null!;
        }

        public static async ValueTask<RAOffice?> GetRAOfficeIdValue(this Organization entity) {

            return entity.RAOfficeId.HasValue
                ? (await DataSetPager.Service.GetRAOfficeById((EntityId)entity.RAOfficeId.Value).ConfigureAwait(false)).WrapGetEntityById()
                : null!;
        }

        /// <summary>
        /// GetValueOrDefault turns a missing OrganizationId into 0, so the service is still called,
        /// with id 0.
        /// </summary>
        public static ValueTask<OrgUnit[]> GetOrganizationStructure(this Organization entity) {
            return DataSetPager.Service.GetAllOrgUnitsOfOrganization((EntityId)entity.OrganizationId.GetValueOrDefault());
        }

        /// <summary>
        /// Unlike GetOrganizationStructure, a missing id returns an empty array here without
        /// calling the service.
        /// </summary>
        public static ValueTask<OfficialRole[]> GetAvailableRoles(this Organization entity) {
            return entity.OrganizationId is null ? ValueTask.FromResult(Array.Empty<OfficialRole>()) : DataSetPager.Service.GetOfficialRoleByOrganizationId((EntityId)entity.OrganizationId.Value);
        }
    }

    public static class OrganizationViewExtensions {


        public static ValueTask DeleteRecord(this OrganizationView view) {
            return DataSetPager.Service.DeleteOrganization((EntityId)view.Id);
        }

        public static async ValueTask<Organization> GetEntityById(this OrganizationView view) {

            return (await DataSetPager.Service.GetOrganizationById((EntityId)view.Id).ConfigureAwait(false)).WrapGetEntityById();
        }
    }

    public static class OrgDecreeExtensions {

        /// <summary>
        /// OrganizationId is cast with no null check, so the lookup always reaches the service.
        /// </summary>
        public static async ValueTask<Organization?> GetOrganizationIdValue(this OrgDecree entity) {

            return (await DataSetPager.Service.GetOrganizationById((EntityId)entity.OrganizationId).ConfigureAwait(false)).WrapGetEntityById();
        }

        /// <summary>
        /// Joins the two fields with nothing between them: DecreeNumber "15" and FileNameExtention
        /// ".pdf" give "15.pdf", so any dot must already be part of the extension.
        /// </summary>
        public static string GetFormattedName(this OrgDecree entity) {
            return $"{entity.DecreeNumber}{entity.FileNameExtention}";
        }
    }

    public static class OrgDecreeViewExtensions {

        public static async ValueTask<OrgDecree> GetEntityById(this OrgDecreeView view) {

            return (await DataSetPager.Service.GetOrgDecreeById((EntityId)view.Id).ConfigureAwait(false)).WrapGetEntityById();
        }
    }

    public static class OrgPositionExtensions {

        /// <summary>
        /// Skips the service call when the position has no id yet.
        /// </summary>
        public static ValueTask DeleteRecord(this OrgPosition entity) {

            if (entity.OrgPositionId is null)
                return ValueTask.CompletedTask;
            return DataSetPager.Service.DeleteOrgPosition((EntityId)entity.OrgPositionId.Value);

        }

        public static async ValueTask<Organization?> GetOrganizationIdValue(this OrgPosition entity) {
            return (await DataSetPager.Service.GetOrganizationById((EntityId)entity.OrganizationId).ConfigureAwait(false)).WrapGetEntityById();
        }

        /// <summary>
        /// A position with no creating decree yields null without a service call.
        /// </summary>
        public static async ValueTask<OrgDecree?> GetCreateDecreeIdValue(this OrgPosition entity) {

            return entity.CreateDecreeId.HasValue
                ? (await DataSetPager.Service.GetOrgDecreeById((EntityId)entity.CreateDecreeId.Value).ConfigureAwait(false)).WrapGetEntityById()
                : null!;
        }
    }

    public static class OrgPositionViewExtensions {

        public static ValueTask DeleteRecord(this OrgPositionView entity) {

            return DataSetPager.Service.DeleteOrgPosition((EntityId)entity.Id);
        }

        public static async ValueTask<OrgPosition> GetEntityById(this OrgPositionView entity) {

            return (await DataSetPager.Service.GetOrgPositionById((EntityId)entity.Id).ConfigureAwait(false)).WrapGetEntityById();
        }
    }

    public static class OrgRoleFilterExtensions {

        /// <summary>
        /// Skips the service call when the filter has no id yet.
        /// </summary>
        public static ValueTask DeleteRecord(this OrgRoleFilter entity) {

            if (entity.OrgRoleFilterId is null)
                return ValueTask.CompletedTask;
            return DataSetPager.Service.DeleteOrgRoleFilter((EntityId)entity.OrgRoleFilterId.Value);

        }

        public static async ValueTask<Organization?> GetOrganizationIdValue(this OrgRoleFilter entity) {
            return (await DataSetPager.Service.GetOrganizationById((EntityId)entity.OrganizationId).ConfigureAwait(false)).WrapGetEntityById();
        }

        /// <summary>
        /// A filter with no creating decree yields null without a service call.
        /// </summary>
        public static async ValueTask<OrgDecree?> GetCreateDecreeIdValue(this OrgRoleFilter entity) {

            return entity.CreateDecreeId.HasValue
                ? (await DataSetPager.Service.GetOrgDecreeById((EntityId)entity.CreateDecreeId.Value).ConfigureAwait(false)).WrapGetEntityById()
                : null!;
        }
    }

    public static class OrgRoleFilterViewExtensions {

        public static async ValueTask<OrgRoleFilter> GetEntityById(this OrgRoleFilterView view) {

            return (await DataSetPager.Service.GetOrgRoleFilterById((EntityId)view.Id).ConfigureAwait(false)).WrapGetEntityById();
        }

        public static ValueTask DeleteRecord(this OrgRoleFilterView view) {

            return DataSetPager.Service.DeleteOrgRoleFilter((EntityId)view.Id);
        }
    }

    public static class OrgUnitExtensions {

        /// <summary>
        /// Skips the service call when the unit has no id yet.
        /// </summary>
        public static ValueTask DeleteRecord(this OrgUnit entity) {

            if (entity.OrgUnitId is null)
                return ValueTask.CompletedTask;
            return DataSetPager.Service.DeleteOrgUnit((EntityId)entity.OrgUnitId.Value);

        }

        public static async ValueTask<Organization?> GetOrganizationIdValue(this OrgUnit entity) {
            return (await DataSetPager.Service.GetOrganizationById((EntityId)entity.OrganizationId).ConfigureAwait(false)).WrapGetEntityById();
        }

        /// <summary>
        /// A top-level unit has no ParentOUId and yields null, which lets callers walk up the tree
        /// until null.
        /// </summary>
        public static async ValueTask<OrgUnit?> GetParentOUIdValue(this OrgUnit entity) {

            return entity.ParentOUId.HasValue
                ? (await DataSetPager.Service.GetOrgUnitById((EntityId)entity.ParentOUId.Value).ConfigureAwait(false)).WrapGetEntityById()
                : null!;
        }

        public static async ValueTask<OfficialPerson?> GetHeadIdValue(this OrgUnit entity) {

            return entity.HeadId.HasValue
                ? (await DataSetPager.Service.GetOfficialPersonById((EntityId)entity.HeadId.Value).ConfigureAwait(false)).WrapGetEntityById()
                : null!;
        }

        /// <summary>
        /// Needs OrgUnitId to be set. The service result is cast to OrgUnit rather than passed
        /// through WrapGetEntityById.
        /// </summary>
        public static async ValueTask<OrgUnit> GetEffectiveEDRPOUCodeOrgUnit(this OrgUnit entity) {

            return (OrgUnit)await DataSetPager.Service.GetEffectiveEDRPOUCodeOrgUnit((EntityId)entity.OrgUnitId!.Value).ConfigureAwait(false);
        }

        public static async ValueTask<OrgDecree?> GetCreateDecreeIdValue(this OrgUnit entity) {

            return entity.CreateDecreeId.HasValue
                ? (await DataSetPager.Service.GetOrgDecreeById((EntityId)entity.CreateDecreeId.Value).ConfigureAwait(false)).WrapGetEntityById()
                : null!;
        }

        /// <summary>
        /// The locality view from the service is returned as is, without WrapGetEntityById.
        /// </summary>
        public static async ValueTask<LocalityCatalogView?> GetReportingTerritoryIdValue(this OrgUnit entity) {

            return entity.ReportingTerritoryId.HasValue
                ? await DataSetPager.Service.GetLocalityCatalogViewById((EntityId)entity.ReportingTerritoryId.Value).ConfigureAwait(false)
                : null!;
        }

        /// <summary>
        /// Returns an empty array for an unsaved unit instead of querying the service.
        /// </summary>
        public static ValueTask<RAOffice[]> GetRAOfficeList(this OrgUnit entity) {
            return entity.OrgUnitId is null ? ValueTask.FromResult(Array.Empty<RAOffice>()) : DataSetPager.Service.GetRAOfficeListByOrgUnitId((EntityId)entity.OrgUnitId.Value);
        }

        /// <summary>
        /// OrgUnitRAOfficeRequest takes the unit id first and the office id second; AddRAOffice
        /// uses the same order.
        /// </summary>
        public static ValueTask DeleteRAOffice(this OrgUnit entity, int raOfficeId) {
            return DataSetPager.Service.DeleteOrgUnitRAOffice(new IFlexiCRMService.OrgUnitRAOfficeRequest(entity.OrgUnitId!.Value, raOfficeId));
        }

        public static ValueTask AddRAOffice(this OrgUnit entity, int raOfficeId) {
            return DataSetPager.Service.AddOrgUnitRAOffice(new IFlexiCRMService.OrgUnitRAOfficeRequest(entity.OrgUnitId!.Value, raOfficeId));
        }

        /// <summary>
        /// Returns an empty array for an unsaved unit instead of querying the service.
        /// </summary>
        public static ValueTask<LocalityCatalogView[]> GetTerritoryList(this OrgUnit entity) {
            return entity.OrgUnitId is null ? ValueTask.FromResult(Array.Empty<LocalityCatalogView>()) : DataSetPager.Service.GetLocalityCatalogByOrgUnitId((EntityId)entity.OrgUnitId.Value);
        }

        /// <summary>
        /// OrgUnitTerritoryRequest takes the locality id first and the unit id second, the reverse
        /// of OrgUnitRAOfficeRequest; AddTerritory keeps this order.
        /// </summary>
        public static ValueTask DeleteTerritory(this OrgUnit entity, int localityCatalogId) {
            return DataSetPager.Service.DeleteOrgUnitTerritory(new IFlexiCRMService.OrgUnitTerritoryRequest(localityCatalogId, entity.OrgUnitId!.Value));
        }

        public static ValueTask AddTerritory(this OrgUnit entity, int localityCatalogId) {
            return DataSetPager.Service.AddOrgUnitTerritory(new IFlexiCRMService.OrgUnitTerritoryRequest(localityCatalogId, entity.OrgUnitId!.Value));
        }

        /// <summary>
        /// Roles are looked up by the unit's organization, not by the unit. The result is an empty
        /// array when the unit is unsaved or its OrganizationId is 0.
        /// </summary>
        public static ValueTask<OfficialRole[]> GetAvailableRoles(this OrgUnit entity) {
            var organizationId = (EntityId)entity.OrganizationId;

            return entity.OrgUnitId is null || entity.OrganizationId == 0 ? ValueTask.FromResult(Array.Empty<OfficialRole>()) : DataSetPager.Service.GetOfficialRoleByOrganizationId((EntityId)entity.OrganizationId);
        }
    }

    public static class OrgUnitViewExtensions {


        public static ValueTask DeleteRecord(this OrgUnitView view) {
            return DataSetPager.Service.DeleteOrgUnit((EntityId)view.Id);
        }
        public static async ValueTask<OrgUnit> GetEntityById(this OrgUnitView view) {

            return (await DataSetPager.Service.GetOrgUnitById((EntityId)view.Id).ConfigureAwait(false)).WrapGetEntityById();
        }
    }

    public static class PhysicalPersonExtensions {

        /// <summary>
        /// Skips the service call when the person has no id yet.
        /// </summary>
        public static ValueTask DeleteRecord(this PhysicalPerson entity) {

            if (entity.PhysicalPersonId is null)
                return ValueTask.CompletedTask;
            return DataSetPager.Service.DeletePhysicalPerson((EntityId)entity.PhysicalPersonId.Value);
        }

        /// <summary>
        /// The stream is not disposed here. GDI+ may need the source stream for the image's
        /// lifetime, so it stays open until the image is no longer used.
        /// </summary>
        public static Image DecodeImage(byte[] image) {
            var ms = new MemoryStream(image);
            return Image.FromStream(ms);
        }

        /// <summary>
        /// Always writes PNG, whatever format the source image had. ToArray copies the bytes out
        /// before the using block disposes the stream.
        /// </summary>
        public static byte[] EncodeImage(Image image) {
            using var ms = new MemoryStream();
            image.Save(ms, ImageFormat.Png);
            return ms.ToArray();
        }

        /// <summary>
        /// A null array and a zero-length array both count as no photo. Check this before
        /// GetPhotoAsImage, because DecodeImage cannot build an image from either.
        /// </summary>
        public static bool IsPhotoPresent(this PhysicalPerson entity) {
            var bytes = entity.ScanPhoto;
            return bytes is not null && bytes.Length > 0;
        }

        /// <summary>
        /// Decodes the stored bytes on every call; the returned Image relies on its stream as
        /// described on DecodeImage.
        /// </summary>
        public static Image GetPhotoAsImage(this PhysicalPerson entity) {
            return DecodeImage(entity.ScanPhoto);
        }

        /// <summary>
        /// Replaces ScanPhoto with a PNG encoding of the image, so reading it back gives PNG bytes.
        /// </summary>
        public static void SetPhotoAsImage(this PhysicalPerson entity, Image value) {
            entity.ScanPhoto = EncodeImage(value);
        }

        /// <summary>
        /// Same presence rule as IsPhotoPresent, applied to the signature scan.
        /// </summary>
        public static bool IsScanSignPresent(this PhysicalPerson entity) {
            var bytes = entity.ScanSign;
            return bytes is not null && bytes.Length > 0;
        }

        public static Image GetScanSignAsImage(this PhysicalPerson entity) {
            return DecodeImage(entity.ScanSign);
        }

        /// <summary>
        /// Stores the signature as PNG bytes, the same way as SetPhotoAsImage.
        /// </summary>
        public static void SetScanSignAsImage(this PhysicalPerson entity, Image value) {
            entity.ScanSign = EncodeImage(value);
        }

        /// <summary>
        /// Orders the name last, first, middle with single spaces; an empty MiddleName leaves a
        /// trailing space.
        /// </summary>
        public static string GetFormattedName(this PhysicalPerson entity) {
            return $"{entity.LastName} {entity.FirstName} {entity.MiddleName}";
        }

        /// <summary>
        /// Builds initials followed by the last name. First name "Anna", middle "Beth" and last
        /// "Cole" give "A. B.Cole". The middle initial is added only when a first name exists, and
        /// with no first name the result is just LastName.
        /// </summary>
        public static string GetFormattedShortName(this PhysicalPerson entity) {
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(entity.FirstName)) {

                sb.Append($"{entity.FirstName[0]}.");

                if (!string.IsNullOrEmpty(entity.MiddleName)) {

                    sb.Append($" {entity.MiddleName[0]}.");
                }
            }

            sb.Append(entity.LastName);

            return sb.ToString();
        }

        /// <summary>
        /// A missing passport location yields a completed null result without a service call.
        /// </summary>
        public static ValueTask<LocalityCatalogView?> GetPassportLocationIdValue(this PhysicalPerson entity) {

            return entity.PassportLocationId is null ? ValueTask.FromResult<LocalityCatalogView?>(null) : DataSetPager.Service.GetLocalityCatalogViewById((EntityId)entity.PassportLocationId.Value);
        }

        /// <summary>
        /// A missing real location yields a completed null result without a service call.
        /// </summary>
        public static ValueTask<LocalityCatalogView?> GetRealLocationIdValue(this PhysicalPerson entity) {

            return entity.RealLocationId is null ? ValueTask.FromResult<LocalityCatalogView?>(null) : DataSetPager.Service.GetLocalityCatalogViewById((EntityId)entity.RealLocationId.Value);
        }

        /// <summary>
        /// RAOfficeId is cast with no null check, so every call reaches the service.
        /// </summary>
        public static async ValueTask<RAOffice?> GetRAOfficeIdValue(this PhysicalPerson entity) {

            return (await DataSetPager.Service.GetRAOfficeById((EntityId)entity.RAOfficeId).ConfigureAwait(false)).WrapGetEntityById();
        }
    }

    public static class PhysicalPersonViewExtensions {


        public static async ValueTask<PhysicalPerson> GetEntityById(this PhysicalPersonView view) {

            return (await DataSetPager.Service.GetPhysicalPersonById((EntityId)view.Id).ConfigureAwait(false)).WrapGetEntityById();
        }

        public static ValueTask DeleteRecord(this PhysicalPersonView view) {

            return DataSetPager.Service.DeletePhysicalPerson((EntityId)view.Id);
        }
    }

    public static class PkiEndEntityExtensions {


        public static ValueTask DeleteRecord(this PkiEndEntity entity) {

            if (entity.PkiEndEntityId is null)
                return ValueTask.CompletedTask;
             return DataSetPager.Service.DeletePkiEndEntity((EntityId)entity.PkiEndEntityId.Value);

        }

        /// <summary>
        /// BaseEntityId points into a different table depending on EndEntityTypeId. A throwaway
        /// view carrying only that Id is built so the matching view's GetEntityById can load the
        /// record.
        /// </summary>
        public static async ValueTask<ModelEntity?> GetBaseEntityIdValue(this PkiEndEntity entity) {
            switch ((PkiEndEntityTypeConst)entity.EndEntityTypeId) {
                case PkiEndEntityTypeConst.Operator:
                    return await new OperatorView { Id = entity.BaseEntityId }.GetEntityById().ConfigureAwait(false);

                case PkiEndEntityTypeConst.PhysicalPerson:
                    return await new PhysicalPersonView { Id = entity.BaseEntityId }.GetEntityById().ConfigureAwait(false);

                case PkiEndEntityTypeConst.OfficialPerson:
                    return await new OfficialPersonView { Id = entity.BaseEntityId }.GetEntityById().ConfigureAwait(false);
            }

            // Type codes that match no case fall through to here and yield null.
            return null;
        }
    }

    public static class PkiEndEntityViewExtensions {


        public static ValueTask DeleteRecord(this PkiEndEntityView view) {

            return DataSetPager.Service.DeletePkiEndEntity((EntityId)view.Id);
        }

        /// <summary>
        /// Loads the full PkiEndEntity for a view row by its Id.
        /// </summary>
        public static async ValueTask<PkiEndEntity> GetEntityById(this PkiEndEntityView view) {

            return (await DataSetPager.Service.GetPkiEndEntityById((EntityId)view.Id).ConfigureAwait(false)).WrapGetEntityById();
        }
    }
}
