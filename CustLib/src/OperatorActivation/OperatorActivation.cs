/*
 * Activates an operator by finding their certificate in the PKI database and linking it to the
 * operator record. Activate builds a filter from the passport number and email. SearchCertificate
 * loads the key container, opens the database, keeps non-revoked certificates of four key profiles
 * in the wanted status, and picks one either automatically or through FormMultipleCert. If the
 * certificate's common name differs from the person's name, ActivateRequestCallback subscribers
 * decide whether to go on. LinkWithCertificate then claims the certificate's link record and
 * stores its id as the current or next link.
 */
using CipherLtd.PKI;
using CRMIFS.OperatorActivation;
using CustLib.PKI;
using FlexiCRMService;
using ModelLayer;
using ProxyService.CRMWebService;
using ProxyService.EditContext;
using System.Linq;
using Component = System.ComponentModel.Component;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using ModelSignProvider;
using static ProxyService.DataSetPager;

namespace CustLib.OperatorActivation
{
    public class OperatorActivation : IOperatorActivation
    {
        /// <summary>
        /// Holds the key container path and password and the PKI database settings, which
        /// SearchCertificate opens in that order.
        /// </summary>
        internal PkiCipherCfg _config;
        /// <summary>
        /// Passed to each CertLinkHelper.EditTransaction that writes a link record.
        /// </summary>
        private IModelSignProvider _signProvider;

        /// <summary>
        /// On cancel, selected is set to default and false is returned.
        /// </summary>
        private bool SelectCertificate(TCiXObjectRec[] usableObjects, out TCiXObjectRec selected, IWin32Window ownerWindow)
        {
            var form = new FormMultipleCert(usableObjects);
            if (form.ShowDialog(ownerWindow) == DialogResult.OK)
            {
                selected = form.SelectedItem;
                return true;
            }
            else
            {
                selected = default;
                return false;
            }
        }

        /// <summary>
        /// Returns true with the chosen record. canceled becomes true only when the user dismisses
        /// the picker, so a failed load, a failed connection or no match returns false with
        /// canceled still false.
        /// </summary>
        private bool SearchCertificate(TCiXObjectRec filterObj, out TCiXObjectRec certRecord, bool bFutureCert,
            IWin32Window ownerWindow, out bool canceled)
        {
            canceled = false;
            var rec = default(CiXResult);
            using (var api = new CiXCtx())
            {
                rec = api.Load(_config.ContainerPath, _config.ContainerPassword);
                if (rec.IsSuccessful)
                {
                    rec = api.OpenDatabase(_config.PKIConfig.CipherPKIPathDB, _config.PKIConfig.CipherPKIServerHost,
                        _config.PKIConfig.CipherPKIDataBaseLogin, _config.PKIConfig.CipherPKIDataBasePassword);
                    if (rec.IsSuccessful)
                    {
                        rec = api.EnumDBX509Objects(filterObj, out var allObjects);
                        // Only an enumeration that returns objects goes further; every other path
                        // falls through to the default result at the end.
                        if (allObjects.Length > 0)
                        {
                            IEnumerable<TCiXObjectRec> cert;
                            // A current activation accepts Valid or PreCrypt certificates, and a
                            // future one accepts Pending ones.
                            if (!bFutureCert)
                            {
                                cert = allObjects.Where(item => item.Status == (CixStatuses)CixStatus.Valid ||
                                                                item.Status == (CixStatuses)CixStatus.PreCrypt);
                            }
                            else
                            {
                                cert = allObjects.Where(item => item.Status == (CixStatuses)CixStatus.Pending);
                            }

                            // Revoked certificates are excluded whatever their status.
                            cert = cert.Where(item => !item.Flags.HasFlag(CixFlags.Revoked));
                            cert = cert.Where(item => item.ObjectPofileID == CixProfile.AuthenticationKeys ||
                                                     item.ObjectPofileID == CixProfile.ElectronicSignatureKeys ||
                                                     item.ObjectPofileID == CixProfile.UserKey ||
                                                     item.ObjectPofileID == CixProfile.IdentityKeys);
                            if (cert.Count() > 0)
                            {
                                // A single candidate is taken without showing the picker.
                                if (cert.Count() == 1)
                                {
                                    certRecord = cert.First();
                                    return true;
                                }

                                var isPickOk = false;
                                TCiXObjectRec selectedItem = default;
                                // The picker must run on the UI thread, so a call from another
                                // thread is marshalled with Invoke through the active form or the
                                // first open form.
                                var syncForm = Form.ActiveForm ?? Application.OpenForms[0];
                                if (syncForm != null && syncForm.InvokeRequired)
                                {
                                    syncForm.Invoke(() => isPickOk = SelectCertificate(cert.ToArray(), out selectedItem, ownerWindow));
                                }
                                else
                                {
                                    isPickOk = SelectCertificate(cert.ToArray(), out selectedItem, ownerWindow);
                                }

                                if (isPickOk)
                                {
                                    certRecord = selectedItem;
                                    return true;
                                }
                                else
                                {
                                    // cancel
                                    canceled = true;
                                    certRecord = default;
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            certRecord = default;
            return false;
        }

        public OperatorActivation(PkiCipherCfg config, IModelSignProvider signProvider)
        {
            _config = config;
            _signProvider = signProvider;
        }

        /// <summary>
        /// Raised with an ActivationNameMismatchEventArgs when the names differ; the handler sets
        /// Result to say whether activation continues.
        /// </summary>
        public event EventHandler<ActivationEventArgs> ActivateRequestCallback;

        private void AskForDifferentNames(ActivationNameMismatchEventArgs args)
        {
            // With no subscriber the args stay as they were created, so Activate reads their
            // initial Result.
            if (ActivateRequestCallback != null)
            {
                ActivateRequestCallback(this, args);
            }
        }

        /// <summary>
        /// Shows a warning and returns false when the certificate is already tied to something
        /// else. Otherwise it records this operator as owner where needed and sets the operator's
        /// link id.
        /// </summary>
        private async ValueTask<bool> LinkWithCertificate(Control ownerWindow, TCiXObjectRec activeCertificate,
            OperatorEditCtx operatorEditCtx, bool bFutureCert)
        {
            var certLink = new CertLinkHelper(activeCertificate.SerialNumber);
            // When IsCertIssued is false, the existing link decides. A non-operator link, or one
            // held by another operator, is refused. A link with PkiEntityId 0 is claimed, and one
            // already held by this operator is kept unchanged.
            if (!certLink.IsCertIssued)
            {
                if (!certLink.CertLinkRecord.IsOperatorCert)
                {
                    Form.ActiveForm.Invoke(() => MessageBox.Show(string.Format(CustLibRes.ErrorExistingNonOperatorCert, activeCertificate.SerialNumber,
                        certLink.CertLinkRecord.PkiEntityId), CustLibRes.WarningTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning));
                    return false;
                }
                else if (certLink.CertLinkRecord.PkiEntityId == 0)
                {
                    await certLink.EditTransaction(ctx =>
                    {
                        // An operator without an id yet writes 0 here.
                        ctx.Entity.PkiEntityId = operatorEditCtx.Entity.OperatorId.GetValueOrDefault();
                        ctx.Entity.IsOperatorCert = true;
                        CertLinkHelper.UpdateFields(ctx.Entity, activeCertificate);
                        return ValueTask.CompletedTask;
                    }, _signProvider);
                }
                else if (certLink.CertLinkRecord.PkiEntityId != operatorEditCtx.Entity.OperatorId)
                {
                    ownerWindow.Invoke(() => MessageBox.Show(string.Format(CustLibRes.ErrorExistingOperatorCert, 
                        activeCertificate.SerialNumber, certLink.CertLinkRecord.PkiEntityId), CustLibRes.WarningTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning));
                    return false;
                }
            }
            else
            {
                // When IsCertIssued is true, the link record is written with this operator as
                // owner and the certificate's fields copied in.
                await certLink.EditTransaction(ctx =>
                {
                    ctx.Entity.PkiEntityId = operatorEditCtx.Entity.OperatorId.GetValueOrDefault();
                    ctx.Entity.IsOperatorCert = true;
                    CertLinkHelper.UpdateFields(ctx.Entity, activeCertificate);
                    return ValueTask.CompletedTask;
                }, _signProvider);
            }

            // A current certificate sets CertLinkId, while a future one sets NextCertLinkId and
            // leaves the current link unchanged.
            if (!bFutureCert)
            {
                operatorEditCtx.Entity.CertLinkId = certLink.CertLinkRecord.CertLinkId!.Value;
            }
            else
                operatorEditCtx.Entity.NextCertLinkId = certLink.CertLinkRecord.CertLinkId!.Value;

            return true;
        }

        /// <summary>
        /// Returns a ValueTask instead of being async because C# async methods cannot have out
        /// parameters. The search and any picker therefore run synchronously before the task is
        /// created.
        /// </summary>
        public ValueTask<bool> Activate(OperatorEditCtx operatorRecord, bool bFutureCert,
            Control ownerWindow, out bool canceled)
        {
            var filter = TCiXObjectRec.New(UsedField.CN | UsedField.PSPNumber | UsedField.SubjectEMail);
            filter.PSPNumber = operatorRecord.PhyPerson.PassportSeriesNumber;
            filter.SubjectEMail = operatorRecord.Entity.Email;
            filter.Flags = CixFlags.AddCertInDB;

            if (SearchCertificate(filter, out TCiXObjectRec cert, bFutureCert, ownerWindow, out canceled))
            {
                bool showDialog = false;
                // CompareTo uses a culture-sensitive comparison, so any difference, including
                // letter case, counts as a mismatch.
                var checkNames = operatorRecord.PhyPerson.GetFormattedName().CompareTo(cert.SubjectCommonName) != 0;
                if (checkNames)
                {
                    // ask to update names
                    var askEventArgs = new ActivationNameMismatchEventArgs(cert.SubjectCommonName, operatorRecord.PhyPerson.GetFormattedName(), 
                        operatorRecord.PhyPerson.PassportSeriesNumber);
                    AskForDifferentNames(askEventArgs);
                    // A declined prompt marks the call as canceled and falls through to false
                    // without linking.
                    showDialog = askEventArgs.Result;
                    if (!showDialog)
                        canceled = true;
                }
                if (showDialog || !checkNames)
                {
                    // see if we need to update records accordingly
                    return LinkWithCertificate(ownerWindow, cert, operatorRecord, bFutureCert);
                }
            }
            // Reached when no certificate was found or chosen, or when the name prompt was
            // declined.
            return ValueTask.FromResult(false);
        }
    }
}
