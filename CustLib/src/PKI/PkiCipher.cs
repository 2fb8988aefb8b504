/*
 * Implements the IPki operations over the vendor PKI by handing each one to a short-lived request
 * object built from the shared Config. It covers status reads, certificate requests, and three
 * revocation actions that differ only in their reason code. Status results are normalized so that
 * "found" and "not found" both count as success. GetAvailableCommands maps a certificate state to
 * the commands that may be offered for it.
 */
using System;
using System.Windows.Forms;
using CipherLtd.PKI;
using CRMIFS.PKI;
using ModelLayer;

namespace CustLib.PKI
{
    /// <summary>
    /// The certificate operations over the crypto vendor's PKI: the operator's key container
    /// signs the requests, the CA database holds the certificates.
    /// </summary>
    public class PkiCipher : IPki
    {
        public PkiCipher(PkiCipherCfg config)
        {
            Config = config;
        }

        public PkiCipherCfg Config { get; }

        public PkiResult GetStatus(ModelEntity entity, out PkiStatus statusDigitalSignature, out PkiStatus statusKeyAgreement, IWin32Window ownerWindow)
        {
            // A new request object is created and disposed for every lookup; it fills both out
            // statuses.
            using (var request = new AsyncRequestInfo(Config))
                return StatusRead(request.GetStatus(entity, out statusDigitalSignature, out statusKeyAgreement, ownerWindow));
        }

        /// <summary>
        /// Looks up by a certificate link instead of an entity and needs no owner window.
        /// </summary>
        public PkiResult GetStatusSync(CertLink certLink, out PkiStatus statusDigitalSignature, out PkiStatus statusKeyAgreement)
        {
            using (var request = new AsyncRequestInfo(Config))
                return StatusRead(request.GetStatusInternal(certLink, out statusDigitalSignature, out statusKeyAgreement));
        }

        /// <summary>
        /// The status lookup reports whether it found certificates (Fail when it did); either way
        /// the statuses were read.
        /// </summary>
        private static PkiResult StatusRead(PkiResult result) =>
            result == PkiResult.Successful || result == PkiResult.Fail ? PkiResult.pkiSucess : result;

        /// <summary>
        /// The dialog is modal. On cancel the method returns SilentCancel and config stays a fresh
        /// empty PkiRequestConfig, so callers get a non-null value either way.
        /// </summary>
        public PkiResult ConfigureRequest(PkiEndEntity entity, out PkiRequestConfig config, PkiAvailCmd command, IWin32Window ownerWindow)
        {
            config = new PkiRequestConfig();
            using (var form = new FormRequestConfig(config))
            {
                if (form.ShowDialog(ownerWindow) != DialogResult.OK)
                    return PkiResult.SilentCancel;
                config = form.Config;
                return PkiResult.pkiSucess;
            }
        }

        public PkiRequestResult Request(PkiEndEntity entity, PkiRequestConfig config, ConfigOptions configOptions, IWin32Window ownerWindow)
        {
            // A new start-certificate request object is built per call from both the PKI config
            // and the system options.
            return new AsyncRequestStartCert(Config, configOptions).CreateRequest(entity, ownerWindow);
        }

        public PkiRequestResult Revoke(PkiEndEntity entity, PkiRequestConfig config, IWin32Window ownerWindow)
        {
            return RevokeRequest(entity, CixRevokeReason.CessationOfOperation, ownerWindow);
        }

        public PkiRequestResult Block(PkiEndEntity entity, PkiRequestConfig config, IWin32Window ownerWindow)
        {
            return RevokeRequest(entity, CixRevokeReason.CertificateHold, ownerWindow);
        }

        public PkiRequestResult Unblock(PkiEndEntity entity, PkiRequestConfig config, IWin32Window ownerWindow)
        {
            return RevokeRequest(entity, CixRevokeReason.RemoveFromCRL, ownerWindow);
        }

        /// <summary>
        /// Revoke, block and unblock all arrive here and differ only in their reason code:
        /// CessationOfOperation, CertificateHold or RemoveFromCRL. Unblocking is itself a
        /// revocation request that lifts the hold.
        /// </summary>
        private PkiRequestResult RevokeRequest(PkiEndEntity entity, CixRevokeReason reason, IWin32Window ownerWindow)
        {
            // The time is read once and passed as both timestamps, so the two are always equal.
            var now = DateTime.Now;
            return new AsyncRequestRevoke(Config).RevokeRequest(entity, reason, now, now, ownerWindow);
        }

        /// <summary>
        /// The results are flags combined with OR. For example, ActiveCert yields Revoke plus
        /// Block, and BlockedCert yields Revoke plus Unblock.
        /// </summary>
        public PkiAvailCmd GetAvailableCommands(PkiObjState state)
        {
            switch (state)
            {
                // No certificate, a revoked one, or one outside its dates each allow only a new
                // request.
                case PkiObjState.NotExist:
                case PkiObjState.RevokedCert:
                case PkiObjState.OutOfOrderDate:
                    return PkiAvailCmd.pkiCmdRequest;
                case PkiObjState.ActiveCert:
                    return PkiAvailCmd.pkiCmdRevoke | PkiAvailCmd.pkiCmdBlock;
                case PkiObjState.BlockedCert:
                case PkiObjState.BlockedChangePin:
                    return PkiAvailCmd.pkiCmdRevoke | PkiAvailCmd.pkiCmdUnblock;
                case PkiObjState.WaitForConfirm:
                case PkiObjState.InActiveRegistry:
                    // A start certificate not activated yet can only be withdrawn.
                    return PkiAvailCmd.pkiCmdRevoke;
                // Any state not listed above offers no command at all.
                default:
                    return PkiAvailCmd.pkiCmdNone;
            }
        }
    }
}
