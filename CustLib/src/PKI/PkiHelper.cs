using System;
using System.Linq;
using CipherLtd.PKI;
using ModelLayer;

namespace CustLib.PKI
{
    /// <summary>Lookups in the CA database shared by the PKI operations.</summary>
    internal static class PkiHelper
    {
        /// <summary>
        /// The CA database filter of an entity's certificates: an end entity's by its registry
        /// number (the external user id, upper-case hex as in its requests), a certificate link's
        /// by the certificate's serial number. The link's filter is marked as a PSPNumber one (the
        /// field itself empty, so it selects nothing), so that a status lookup keeps the records
        /// found even when none is active: the state of that very certificate is wanted.
        /// </summary>
        public static TCiXObjectRec CreateFilterFromExternalId(ModelEntity entity)
        {
            switch (entity)
            {
                case PkiEndEntity pkiEndEntity:
                    var filter = TCiXObjectRec.New(UsedField.ExternalUID);
                    filter.ExternalUserID = ParamGenerator.FormatRegistryNum(pkiEndEntity.RegistryNum);
                    return filter;
                case CertLink certLink:
                    var linkFilter = TCiXObjectRec.New(UsedField.PSPNumber);
                    linkFilter.SerialNumber = ParamGenerator.FormatRegistryNum(certLink.CertSerialNum);
                    return linkFilter;
                default:
                    throw new NotSupportedException($"No CA filter for {entity?.GetType().Name}");
            }
        }

        /// <summary>
        /// Whether the CA database (open in <paramref name="context"/>) holds a certificate or a
        /// request of the end entity that is still in force or in progress.
        /// </summary>
        public static bool IsObjectAlreadyExist(CiXCtx context, PkiEndEntity entity)
        {
            var result = context.EnumDBX509Objects(CreateFilterFromExternalId(entity), out var records);
            if (!result.IsSuccessful)
                throw new CRMIFS.PKI.PkiOperationException(new CiXException(result, "EnumDBX509Objects"));
            return records.Any(r => r.Status != CiXStatus.stsReqRejected
                                    && r.Status != CiXStatus.stsReqCompleted
                                    && r.Status != CiXStatus.stsExpired
                                    && r.Status != CiXStatus.stsCertRevoked
                                    && r.Status != CiXStatus.stsRevRejRecovered
                                    && r.Status != CiXStatus.stsNone);
        }

        /// <summary>
        /// Whether the certificate of the operator's container may issue start certificates;
        /// <paramref name="keyID"/> gets the certificate's common name (the operator's name).
        /// </summary>
        public static bool CheckIssueStartCertRights(string containerPath, string containerPassword, out string keyID)
        {
            keyID = null;
            using (var context = new CiXCtx())
            {
                var result = context.Load(containerPath, containerPassword);
                if (!result.IsSuccessful)
                    throw new CRMIFS.PKI.PkiOperationException(new CiXException(result, "LoadCtx"));
                var certificate = new TCiXObjectRec();
                result = context.GetX509ObjectDescriptor(CiXObjType.CIX_CERTIFICATE_OBJ, ref certificate);
                if (!result.IsSuccessful)
                    throw new CRMIFS.PKI.PkiOperationException(new CiXException(result, "GetX509ObjectDescriptor"));
                keyID = certificate.SubjectCommonName ?? "";
                return context.IsHasRightToIssueStartCert;
            }
        }
    }
}
