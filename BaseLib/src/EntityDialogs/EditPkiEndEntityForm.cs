/*
 * Edits one PKI end entity in a three-tab dialog: the main tab shows the registry number, keys
 * device, comment and client state; the certificates tab is handled by certInfoControl; the cloud
 * tab manages a virtual-token owner account and its tokens. The constructor reads the operator's
 * role credentials, which decide whether the entity is editable and whether the certificates tab
 * is present, then binds the comment and prepares the copy-to-clipboard variants of the registry
 * number. Certificate and cloud data are loaded only when their tab is first selected, guarded by
 * _gotCertStatus and _gotCloudStatus. Each cloud action calls the service inside
 * SimpleAsync.Execute and then redraws through DisplayCloudExistingUser and DisplayVirTokens,
 * which share displayedTokenOwner. In every catch block an RpcException carrying AuthErrorCode is
 * rethrown, and any other error is shown in ExceptionForm.
 */
using System.ComponentModel;
using ErrorLib;
using ProxyService;
using ProxyService.EditContext;
using ErrorLib.ErrorMsg;
using System.Xml.Serialization;
using ModelLayer;
using ModelLayer.Format;
using CRMIFS.PKI;
using BaseLib;
using System.Windows.Forms.VisualStyles;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using CRMIFS;
using BaseLib.CertInfoControl;
using AsyncOpLib;
using BaseLib.History;
using BaseLib.FindFilters;
using BaseLib.PickRecordForms;
using FlexiCRMService;
using System.Linq.Expressions;
using CipherRestClient.DataTypes;
using Grpc.Core;
using ProxyService.CRMWebService;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading.Tasks;
using MutualAuthLib;
using BaseLib.PickEntityControls;
using BaseLib.AppCredentials;
using VirTokenOwner = FlexiCRMService.IFlexiCRMService.VirTokenOwner;
using VirToken = FlexiCRMService.IFlexiCRMService.VirToken;
using CreateVirTokenOwnerResult = FlexiCRMService.IFlexiCRMService.CreateVirTokenOwnerResult;

namespace BaseLib.EntityDialogs
{
    /// <summary>
    /// Форма редактирования окончания сертификата
    /// </summary>
    public partial class EditPkiEndEntityForm : History.HistoryForm
    {
        /// <summary>
        /// Every catch block in this form compares the decoded RpcException code with this value
        /// and rethrows on a match, so a SESSION_EXPIRED error leaves the form instead of being
        /// shown in the error dialog.
        /// </summary>
        const WSErrorCode AuthErrorCode = WSErrorCode.SESSION_EXPIRED;

        /// <summary>
        /// Контекст редактирования параметров сертификата
        /// </summary>
        public PkiEndEntityEditCtx EditCtx { get; private set; }
        /// <summary>
        /// Set in the constructor only when the entity's base entity is an OfficialPerson;
        /// otherwise it stays null. btnPrint_Click reads its position and unit.
        /// </summary>
        OfficialPerson officialPerson;
        /// <summary>
        /// Filled from officialPerson, so it is null whenever officialPerson is null. It filters
        /// pickKeysDevice and supplies the name on the printed sheet.
        /// </summary>
        PhysicalPerson physicalPerson;
        /// <summary>
        /// Интерфейс для доступа к центру сертифкации
        /// </summary>
        public IPki PkiInterface 
        {
            set
            {
                // The setter only forwards the value and there is no getter.
                // tabControl_SelectedIndexChanged checks certInfoControl.PkiInterface, so
                // certificate status is not requested until this has been set.
                certInfoControl.PkiInterface = value;    
            }
        }

        /// <summary>
        /// The owner shown on the cloud tab. It is null before loading and after
        /// DisplayCloudNewUser. DisplayVirTokens reads its VirTokens, so DisplayCloudExistingUser
        /// must run first.
        /// </summary>
        VirTokenOwner displayedTokenOwner = null;
        /// <summary>
        /// Both values are computed once in the constructor and copied verbatim by the copyDecimal
        /// and copyHex menu items.
        /// </summary>
        String _decimalRegNumber;
        String _hexRegNumber;

        /// <summary>
        /// Set after GetCertStatus has been called once, so the certificate status is requested at
        /// most once for each form instance.
        /// </summary>
        bool _gotCertStatus = false;
        /// <summary>
        /// Set only at the end of a successful GetCloudStatus, so a failed load is attempted again
        /// the next time the cloud tab is selected.
        /// </summary>
        bool _gotCloudStatus = false;

        private struct TokenPinPuk
        {
            public byte[] pin;
            public byte[] puk;
        }
        Dictionary<String, TokenPinPuk> knownPins = new Dictionary<string, TokenPinPuk>();

        /// <summary>
        /// Конструктор
        /// </summary>
        public EditPkiEndEntityForm(PkiEndEntityEditCtx editCtx)
            : base(editCtx)
        {
            // Must come first, because every following line sets properties on controls that
            // InitializeComponent creates.
            InitializeComponent();

            EditCtx = editCtx;

            // The credentials are a bit-flag set derived from the current operator's role and
            // supervisor flag. The same lookup is repeated in UpdateVirTokenButtons.
            AppCredentials.AppCredentials c = AppCredentialsMapping.GetRolesCredential(
                VolatileStorage.Instance.LoginContext.CurrentOperatorRole,
                VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor);

            // The masked comparison requires every bit of PKIEndEntityEditAndView to be set; an
            // operator who holds only some of those bits gets MayEdit false.
            MayEdit = (c & AppCredentials.AppCredentials.PKIEndEntityEditAndView) == AppCredentials.AppCredentials.PKIEndEntityEditAndView;

            // True only for an operator without edit rights who holds the
            // SpecialPkiEndEntityBlockOnly flag. A full editor always gets false here, even if
            // that flag is also set.
            bool blockOnly = !MayEdit && ((c & AppCredentials.AppCredentials.SpecialPkiEndEntityBlockOnly) ==
                    AppCredentials.AppCredentials.SpecialPkiEndEntityBlockOnly);

            certInfoControl.BlockOnly = blockOnly;

            // Заполняем общую информацию о сертификате

            var peeDisplayHelper = new PickEntityControls.PickPkiEndEntity();
            // GetResultSync waits for the display text, so the constructor does not return until
            // it is available.
            edtPkiEndEntity.Text = peeDisplayHelper.EntityToDisplay(EditCtx.Entity).GetResultSync();


            // With automatic columns off, the grid shows only the four designer columns. Their
            // DataPropertyName values match the VirTokenDisplay properties, so Uri is bound but
            // not displayed.
            dataGridTokens.AutoGenerateColumns = false;
            // Заполняем только основные параметры набора ключей
            edtRegNum.Text = ModelLayer.Format.RegNumber.FormatRegistryNumber(EditCtx.Entity.RegistryNum);

            // In view mode or block-only mode the comment and keys device cannot be changed; the
            // certificate control gets its own flags separately.
            if (IsView | blockOnly)
            {
                edtComment.ReadOnly = true;
                pickKeysDevice.ReadOnly = true;
            }

            // Index 1 places the certificates tab between the main tab and the cloud tab. The
            // Contains checks keep the tab from being inserted twice or removed when it is absent.
            if (MayEdit || blockOnly)
            {
                if (!tabControl.TabPages.Contains(tabPageCertificates))
                {
                    tabControl.TabPages.Insert(1, tabPageCertificates);
                }
            }
            else
            {
                // Без соответствующих прав не покажем вкладку с сертификатами
                if (tabControl.TabPages.Contains(tabPageCertificates))
                {
                    tabControl.TabPages.Remove(tabPageCertificates);
                }
            }

            
            // Binds the comment box to Entity.Comment, so edits made in the box go to the entity
            // held by EditCtx.
            BindHelper.AddBinding<PkiEndEntity>(edtComment, EditCtx.Entity, e => e.Comment);

            // Strips the spaces from the formatted number; for example, a displayed "123 456"
            // becomes "123456".
            _decimalRegNumber = edtRegNum.Text.Replace(" ", "");
            // BitConverter writes the bytes in array order as uppercase pairs joined by dashes,
            // such as "0A-1B-FF", and removing the dashes gives "0A1BFF".
            _hexRegNumber = BitConverter.ToString(EditCtx.Entity.RegistryNum).Replace("-", "");

            // The value is appended to each resource caption, so the menu shows exactly what each
            // item will copy.
            copyNormal.Text += " " + edtRegNum.Text;
            copyHex.Text += " " + _hexRegNumber;
            copyDecimal.Text += " " + _decimalRegNumber;


            // If the base entity is not an OfficialPerson, the as cast yields null, no person
            // filter is applied, and physicalPerson stays null.
            officialPerson = EditCtx.Entity.GetBaseEntityIdValue().GetResultSync() as OfficialPerson;
            if(officialPerson != null)
            {
                physicalPerson = officialPerson.GetPhysicalPersonValue().GetResultSync();
                pickKeysDevice.FilterPhysicalPerson = physicalPerson;
            }

            // The certificate control gets the same entity, and it is read-only in view mode
            // regardless of blockOnly.
            certInfoControl.IsReadOnly = IsView;
            certInfoControl.Entity = editCtx.Entity;

            // Устанавливаем набор ключей
            if (EditCtx.Entity.KeysDeviceId.HasValue)
            {
                // The linked device is loaded by its id and selected in the picker.
                SimpleAsync.Execute(async () =>
                {
                    pickKeysDevice.SelectedItem = await (new KeysDeviceView { Id = EditCtx.Entity.KeysDeviceId.Value }).GetEntityById();
                });
            }
            else
            {
                // Adding a new device from the picker is enabled only when no device is linked
                // yet.
                pickKeysDevice.AllowAddNewDevice = true;
            }

            // Отображаем состояние клиента
            edtClientState.Text = certInfoControl.StateOfCleint;
        }

        void DisplayCloudNewUser()
        {
            // Clearing the owner makes UpdateVirTokenButtons treat the status as Terminated, so
            // the token buttons stay disabled while this panel is shown.
            displayedTokenOwner = null;
            tblPanelCloudUser.Visible = false;
            tblPanelCloudUser.Enabled = false;

            tblPanelCloudNewUser.Visible = true;
            tblPanelCloudNewUser.Enabled = true;
            tblPanelCloudNewUser.Dock = DockStyle.Fill;

            // Here any mode other than View counts as editing; UpdateVirTokenButtons is stricter
            // and requires Edit exactly.
            var modeEditing = EditCtx.EditMode != ContextMode.View;
            btnCreateCloudUser.Visible = true;
            btnCreateCloudUser.Enabled = modeEditing;

            chkCreateVirtualToken.Visible = true;
            chkCreateVirtualToken.Enabled = modeEditing;
        }

        void DisplayCloudExistingUser(VirTokenOwner virTokenOwner)
        {
            // Becomes the shared owner that DisplayVirTokens, UpdateVirTokenButtons and the block,
            // unblock, reset and create handlers read and modify.
            displayedTokenOwner = virTokenOwner;

            edtCloudUser.Text = virTokenOwner?.UserName;
            // A null owner is treated as Terminated, which disables every button below except the
            // visibility toggles.
            var status = virTokenOwner?.Status ?? TripleStatusEnum.Terminated;

            bool modeEditing = EditCtx.EditMode != ContextMode.View;

            bool isBlocked = TripleStatusEnum.Hold == status;

            bool isTerminated = TripleStatusEnum.Terminated == status;

            bool isCreated = status == TripleStatusEnum.State;

            tblPanelCloudNewUser.Visible = false;
            tblPanelCloudNewUser.Enabled = false;

            tblPanelCloudUser.Visible = true;
            tblPanelCloudUser.Enabled = true;
            tblPanelCloudUser.Dock = DockStyle.Fill;

            btnResetPassword.Visible = true;

            // Block and Unblock occupy the same spot and exactly one of them is visible. For
            // example, status Reset shows Block, but Block stays disabled because it is enabled
            // only for State, while Reset Password stays enabled.
            btnBlockCloudUser.Visible = !isBlocked;
            btnUnblockCloudUser.Visible = isBlocked;

            btnBlockCloudUser.Enabled = modeEditing && isCreated;
            btnUnblockCloudUser.Enabled = modeEditing && isBlocked;
            btnResetPassword.Enabled = modeEditing && !isTerminated;
            
            // Unlike the lines above, this dereferences virTokenOwner directly, so callers pass a
            // non-null owner. The button is enabled only while the service reports the user data
            // as outdated.
            btnUpdateUserData.Enabled = modeEditing && virTokenOwner.IsUserDataOutdated;

            edtCloudUserStatus.Text = GetStatusString(status);
        }

        /// <summary>
        /// Maps four statuses to localized resource strings and falls back to the enum name for any
        /// other value. Both the owner status box and the grid's Status column use it.
        /// </summary>
        static string GetStatusString(TripleStatusEnum status)
        {
            switch (status)
            {
                case TripleStatusEnum.State: return PkiObjStatusRes.ACTUAL;
                case TripleStatusEnum.Hold: return PkiObjStatusRes.BLOCKED;
                case TripleStatusEnum.Terminated: return PkiObjStatusRes.REVOKED;
                case TripleStatusEnum.Reset: return PkiObjStatusRes.RESET_BY_SO;
                default: return status.ToString();
            }
        }

        void DisplayVirTokens()
        {
            // Each token is wrapped in a VirTokenDisplay. A null VirTokens array leaves DataSource
            // null, which shows an empty grid with RowCount 0.
            dataGridTokens.DataSource = displayedTokenOwner.VirTokens?.Select(x =>
            {
                return new VirTokenDisplay(x);
            })
                .ToArray();

            dataGridTokens.Visible = true;

            // Called after rebinding because row count and selection may have changed; it also
            // refreshes the PIN and PUK rows.
            this.UpdateVirTokenButtons();
        }

        void DisplayCloudUserPassword(string password)
        {
            // A null or empty password hides and disables its table row, and any other value shows
            // it. The PIN and PUK methods below follow the same rule.
            if (string.IsNullOrEmpty(password))
            {
                edtCloudUserPassword.Text = "";
                SetRowVisible(edtCloudUserPassword, false);
            }
            else
            {
                edtCloudUserPassword.Text = password;
                SetRowVisible(edtCloudUserPassword, true);
            }
        }

        void DisplayVirtualTokenPin(string pin)
        {
            if (string.IsNullOrEmpty(pin))
            {

                edtVirtualTokenPin.Text = "";
                SetRowVisible(edtVirtualTokenPin, false);
            }
            else
            {
                edtVirtualTokenPin.Text = pin;
                SetRowVisible(edtVirtualTokenPin, true);
            }
        }

        void DisplayVirtualTokenPuk(string puk)
        {
            if (string.IsNullOrEmpty(puk))
            {

                edtVirtualTokenPuk.Text = "";
                SetRowVisible(edtVirtualTokenPuk, false);
            }
            else
            {
                edtVirtualTokenPuk.Text = puk;
                SetRowVisible(edtVirtualTokenPuk, true);
            }
        }


        /// <summary>
        /// Hiding the control alone would keep the row's space in the table, so the row style is
        /// collapsed to an absolute height of 0 and set back to AutoSize to show it again. The
        /// control must sit in tblPanelCloudUser, and its row must have a RowStyles entry.
        /// </summary>
        void SetRowVisible(Control control, bool visible)
        {
            var row = tblPanelCloudUser.GetRow(control);
            var style = tblPanelCloudUser.RowStyles[row];
            if (visible)
            {
                style.SizeType = SizeType.AutoSize;
            }
            else
            {
                style.SizeType = SizeType.Absolute;
                style.Height = 0;
            }
            control.Visible = visible;
            control.Enabled = visible;
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Certificate status is requested only once, only when a PKI interface has been
            // supplied, and only when its tab is selected.
            if (certInfoControl.PkiInterface != null && !_gotCertStatus && tabControl.SelectedTab == tabPageCertificates)
            {
                certInfoControl.GetCertStatus();
                _gotCertStatus = true;
            }
            
            // The cloud tab is loaded on each selection until a load succeeds.
            if (!_gotCloudStatus && tabControl.SelectedTab == tabPageCloudVT)
            {
                GetCloudStatus();
            }
        }

        void GetCloudStatus()
        {
            // Both panels are hidden first, so if the load fails, neither a stale owner nor the
            // create-user panel is shown.
            tblPanelCloudUser.Visible = false;
            tblPanelCloudUser.Enabled = false;
            tblPanelCloudNewUser.Visible = false;
            tblPanelCloudNewUser.Enabled = false;

            // Runs while displayedTokenOwner may still be null; a null owner counts as Terminated,
            // which disables the token buttons.
            UpdateVirTokenButtons();

            try
            {
                // Сегодня новость: vTMS теперь операция синхронная
                VirTokenOwner virTokenOwner = null;

                // The following lines read virTokenOwner, so they depend on Execute having
                // completed the delegate before it returns.
                SimpleAsync.Execute(async () =>
                {
                    virTokenOwner = await DataSetPager.Service.GetVirTokenOwner((EntityId)EditCtx.Entity.PkiEndEntityId.Value);
                });

                // An owner whose UserName is null or empty means that no cloud account exists, and
                // the create-user panel is shown instead.
                var virTokenOwnerEmpty = string.IsNullOrEmpty(virTokenOwner.UserName);
                
                {
                    if (!virTokenOwnerEmpty)
                    {
                        DisplayCloudExistingUser(virTokenOwner);
                        DisplayVirTokens();
                        // After a fresh load no password is known and no token is selected yet, so
                        // the password, PIN and PUK rows are collapsed.
                        DisplayCloudUserPassword(null);
                        DisplayVirtualTokenPin(null);
                        DisplayVirtualTokenPuk(null);
                    }
                    else
                    {
                        DisplayCloudNewUser();
                    }
                }
                _gotCloudStatus = true;
            }
            catch (Exception e)
            {
                // Only session expiry propagates; every other failure, including service errors,
                // is reported and leaves _gotCloudStatus false.
                if (e is RpcException rpcEx && WSErrorDecoder.ExtractCode(rpcEx) == AuthErrorCode)
                {
                    throw;
                }

                ExceptionForm.Show(ErrorLib.FlexiCRMSeverity.FatalError,
                    ErrorLib.FlexiCRMFacilityCode.USER_INTERFACE, ErrorLib.FlexiCRMErrorCode.S_PREPARE_SIEVE, e);
            }
        }

        /// <summary>
        /// история для окончания сертификата
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonHistory_Click(object sender, EventArgs e)
        {
            // The filter is fixed to this end entity, and AddUnchangableProperty keeps the history
            // dialog from changing that criterion. Reading .Value requires the entity to have an
            // id.
            FilterCAActionsHistory filter = new FilterCAActionsHistory();

            filter.IsSearchByPkiEndEntityId = true;
            filter.SearchByPkiEndEntityId = EditCtx.Entity.PkiEndEntityId.Value;
            filter.AddUnchangableProperty(() => filter.SearchByPkiEndEntityId);

            PickCAAHistory form = new PickCAAHistory(filter, false);
            form.ShowDialog(this);
        }

        private void copyNormal_Click(object sender, EventArgs e)
        {
            // Copies the number as displayed, spaces included.
            Clipboard.SetText(edtRegNum.Text);
        }

        private void copyDecimal_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(_decimalRegNumber);
        }

        private void copyHex_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(_hexRegNumber);
        }

        private void pickKeysDevice_ItemSelectionChanged(object sender, EventArgs e)
        {
            // A cleared selection sets KeysDeviceId to null, which unlinks the device from the
            // entity.
            EditCtx.Entity.KeysDeviceId = pickKeysDevice.SelectedItem?.KeysDeviceId;
        }

        private void certInfoControl_ClientStateChanged(object sender, EventArgs e)
        {
            // certInfoControl raises this when the client state changes after a certificate
            // operation, so the main tab is refreshed without reopening the form.
            edtClientState.Text = certInfoControl.StateOfCleint;
        }


        private void dataGridTokens_SelectionChanged(object sender, EventArgs e)
        {
            UpdateVirTokenButtons();
        }

        void UpdateVirTokenButtons()
        {
            // Re-evaluated on every call, so it reflects the current operator's credentials each
            // time the buttons are refreshed.
            bool checkAllowToResetVirToken()
            {
                return (AppCredentialsMapping.GetRolesCredential(
                            VolatileStorage.Instance.LoginContext.CurrentOperatorRole,
                            VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor) &
                        AppCredentials.AppCredentials.SpecialResetVirToken) == AppCredentials.AppCredentials.SpecialResetVirToken;
            }
            
            var status = displayedTokenOwner?.Status ?? TripleStatusEnum.Terminated;

            // Reset, delete and create all need Edit mode and an owner that is not Terminated. A
            // null owner counts as Terminated.
            var clientMode = EditCtx.EditMode == ContextMode.Edit && status != TripleStatusEnum.Terminated;

            bool resetOrDeleteAllowed = clientMode && checkAllowToResetVirToken();

            // Example: an owner on Hold with one selected row and the reset credential enables
            // Delete and Reset, while Create stays disabled because it also requires status State.
            var tokenSelected = this.dataGridTokens.SelectedRows.Count > 0;
            btnDeleteVirToken.Enabled = resetOrDeleteAllowed && tokenSelected;
            btnResetVirToken.Enabled = resetOrDeleteAllowed && tokenSelected;

            // Create is enabled only when the grid has no rows, so this form adds a token only to
            // an owner that has none.
            btnCreateVirtualToken.Enabled = (clientMode && (status == TripleStatusEnum.State) && this.dataGridTokens.RowCount == 0);

            btnDeleteVirToken.Visible = btnResetVirToken.Visible = btnCreateVirtualToken.Visible = true;

            // The selected token's PIN and PUK are stored encrypted and are decrypted for display
            // with the login context's SensitiveDataEncryptor. With no selection, both rows
            // collapse.
            if (this.dataGridTokens.SelectedRows.Count > 0)
            {
                var encoder = VolatileStorage.Instance.LoginContext.SensitiveDataEncryptor;

                // The cast relies on DisplayVirTokens binding VirTokenDisplay objects; GetVirToken
                // returns the underlying service token.
                VirToken virToken = ((VirTokenDisplay)this.dataGridTokens.SelectedRows[0].DataBoundItem).GetVirToken();

                DisplayVirtualTokenPin(encoder.DecryptString(virToken.Pin));
                DisplayVirtualTokenPuk(encoder.DecryptString(virToken.Puk));
            }
            else
            {
                DisplayVirtualTokenPin(null);
                DisplayVirtualTokenPuk(null);
            }
        }

        private void btnCreateCloudUser_Click(object sender, EventArgs e)
        {
            try
            {
                // The checkbox and id are read before the delegate, whose continuations after
                // ConfigureAwait(false) may not run on the UI thread, so nothing inside the
                // delegate touches a control.
                var createVirtualToken = chkCreateVirtualToken.Checked;
                var pkiEndEntityId = EditCtx.Entity.PkiEndEntityId.Value;

                CreateVirTokenOwnerResult result = null;

                SimpleAsync.Execute(async () =>
                {
                    // The owner is created first, because the token request for the same entity
                    // follows it.
                    result = await DataSetPager.Service.CreateVirTokenOwner((EntityId)pkiEndEntityId).ConfigureAwait(false);

                    if (createVirtualToken)
                    {
                        var virToken = await DataSetPager.Service.CreateVirToken((EntityId)pkiEndEntityId).ConfigureAwait(false);

                        // Appends the new token to the returned list, or to an empty array if the
                        // list is null, so the grid shows the token without a reload; for example,
                        // an empty owner ends up with a one-element array.
                        var tokens = Enumerable.Append(result.VirTokenOwner.VirTokens ?? Array.Empty<VirToken>(), virToken).ToArray();
                        result.VirTokenOwner.VirTokens = tokens;
                    }
                });

                this.DisplayCloudExistingUser(result.VirTokenOwner);
                this.DisplayVirTokens();
                // The print button is shown here because the new account's password is displayed
                // on the tab.
                btnPrint.Visible = true;
                // The password arrives encrypted and is decrypted only for display. This is the
                // only place in the form where a non-empty password is passed to
                // DisplayCloudUserPassword.
                DisplayCloudUserPassword(VolatileStorage.Instance.LoginContext.SensitiveDataEncryptor.DecryptString(result.Password));
            }
            catch (Exception ee)
            {
                if (ee is RpcException rpcEx && WSErrorDecoder.ExtractCode(rpcEx) == AuthErrorCode)
                {
                    throw;
                }

                ErrorLib.ErrorMsg.ExceptionForm.Show(ErrorLib.FlexiCRMSeverity.FatalError,
                    ErrorLib.FlexiCRMFacilityCode.USER_INTERFACE, ErrorLib.FlexiCRMErrorCode.S_CREATE_CLOUD_USER, ee);
            }
        }

        private void btnResetPassword_Click(object sender, EventArgs e)
        {
            var resetPassword = new ResetPasswordForm();

            resetPassword.ShowDialog(this);
            // Closing the dialog without OK returns before any service call.
            if (resetPassword.DialogResult != DialogResult.OK) { return; }


            try
            {
                SimpleAsync.Execute(async () =>
                {
                    await DataSetPager.Service.ChangeVirTokenOwnerPassword(
                        new IFlexiCRMService.ChangeVirTokenOwnerPasswordRequest(
                            EditCtx.Entity.PkiEndEntityId.Value, resetPassword.Password));
                });

                // The password the operator just typed is not kept; the password row is collapsed
                // and an info message confirms the change.
                DisplayCloudUserPassword(null);

                ExceptionForm.Show(ErrorLib.FlexiCRMSeverity.Info,
                    ErrorLib.FlexiCRMFacilityCode.USER_INTERFACE, ErrorLib.FlexiCRMErrorCode.RESET_PASSWORD);
            }
            catch (Exception ee)
            {
                if (ee is RpcException rpcEx && WSErrorDecoder.ExtractCode(rpcEx) == AuthErrorCode)
                {
                    throw;
                }


                ExceptionForm.Show(ErrorLib.FlexiCRMSeverity.FatalError,
                    ErrorLib.FlexiCRMFacilityCode.USER_INTERFACE, ErrorLib.FlexiCRMErrorCode.S_RESET_PASSWORD, ee);
            }
        }

        private void btnBlockCloudUser_Click(object sender, EventArgs e)
        {
            try
            {
                SimpleAsync.Execute(async () =>
                {
                    await DataSetPager.Service.BlockVirTokenOwner((EntityId)EditCtx.Entity.PkiEndEntityId.Value);
                });

                // After the service call succeeds, the status is changed locally instead of
                // reloading the owner. If the call throws, this line is skipped and the display
                // stays as it was.
                displayedTokenOwner.Status = TripleStatusEnum.Hold;

                // Redrawing swaps Block for Unblock and re-evaluates the token buttons for the
                // Hold status.
                DisplayCloudExistingUser(displayedTokenOwner);
                DisplayVirTokens();
            }
            catch (Exception ee)
            {
                if (ee is RpcException rpcEx && WSErrorDecoder.ExtractCode(rpcEx) == AuthErrorCode)
                {
                    throw;
                }


                ExceptionForm.Show(
                    ErrorLib.FlexiCRMSeverity.FatalError, 
                    ErrorLib.FlexiCRMFacilityCode.USER_INTERFACE, 
                    ErrorLib.FlexiCRMErrorCode.S_BLOCK_CLOUD_USER, 
                    ee);
            }

        }

        private void btnUnblockCloudUser_Click(object sender, EventArgs e)
        {
            try
            {
                SimpleAsync.Execute(async () =>
                {
                    await DataSetPager.Service.UnblockVirTokenOwner((EntityId)EditCtx.Entity.PkiEndEntityId.Value);
                });

                // Mirrors the block handler: State is set locally and the redraw shows Block
                // again.
                displayedTokenOwner.Status = TripleStatusEnum.State;
                DisplayCloudExistingUser(displayedTokenOwner);
                DisplayVirTokens();
            }
            catch (Exception ee)
            {
                if (ee is RpcException rpcEx && WSErrorDecoder.ExtractCode(rpcEx) == AuthErrorCode)
                {
                    throw;
                }


                ExceptionForm.Show(
                    ErrorLib.FlexiCRMSeverity.FatalError,
                    ErrorLib.FlexiCRMFacilityCode.USER_INTERFACE,
                    ErrorLib.FlexiCRMErrorCode.S_BLOCK_CLOUD_USER,
                    ee);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                using (var printDialog = new PrintDialog())
                {
                    // A5 landscape is applied only if the chosen printer's list contains an A5
                    // size; otherwise the printer's default paper and orientation stay in place.
                    var paperSize = printDialog.PrinterSettings.PaperSizes.Cast<PaperSize>().FirstOrDefault(x => x.Kind == PaperKind.A5);
                    printDialog.UseEXDialog = true;
                    if (paperSize != null)
                    {
                        printDialog.PrinterSettings.DefaultPageSettings.PaperSize = paperSize;
                        printDialog.PrinterSettings.DefaultPageSettings.Landscape = true;
                    }

                    // Margins are given in hundredths of an inch and are applied whether or not A5
                    // was found.
                    printDialog.PrinterSettings.DefaultPageSettings.Margins = new Margins(30, 30, 50, 10);
                    if (printDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        using (var pd = new PrintDocument()
                        {
                            PrinterSettings = printDialog.PrinterSettings
                        })
                        {
                            var orgPositionName = "";
                            var orgUnitName = "";
                            // The position and unit names are fetched before Print, because the
                            // PrintPage handler reads these locals. This requires officialPerson
                            // to be non-null.
                            SimpleAsync.Execute(async () =>
                            {
                                orgPositionName = (await officialPerson.GetOrgPositionIdValue().ConfigureAwait(false)).PositionName;
                                orgUnitName = (await officialPerson.GetOrgUnitIdValue().ConfigureAwait(false))!.ShortName;
                            });
                            // Builds one page with the person's name, position, unit, registry
                            // number, cloud user name and password, then the PIN and PUK only when
                            // non-blank, the web address from the PKI configuration, and a closing
                            // confidentiality notice.
                            pd.PrintPage += (_, ev) =>
                            {
                                var mb = ev.MarginBounds;
                                var layoutArea = new RectangleF(mb.Left, mb.Top, mb.Width, mb.Height);

                                var sb = new StringBuilder();
                                sb.AppendFormat("П.І.Б.: {0}\r\n", physicalPerson.GetFormattedName());
                                sb.AppendFormat("Посада: {0}\r\n", orgPositionName);
                                sb.AppendFormat("Підрозділ: {0}\r\n", orgUnitName);
                                sb.AppendFormat("Користувач ЕП: {0}\r\n", edtRegNum.Text);
                                // Labels are taken from the form's controls, so these captions
                                // follow the localized resources, while the first lines use fixed
                                // text.
                                sb.AppendFormat("{0} {1}\r\n", labelUserName.Text, edtCloudUser.Text);
                                sb.AppendFormat("{0} {1}\r\n", labelPassword.Text, edtCloudUserPassword.Text);
                                if (!String.IsNullOrWhiteSpace(edtVirtualTokenPin.Text))
                                {
                                    sb.AppendFormat("{0} {1}\r\n", labelPin.Text, edtVirtualTokenPin.Text);
                                }
                                if (!String.IsNullOrWhiteSpace(edtVirtualTokenPuk.Text))
                                {
                                    sb.AppendFormat("{0} {1}\r\n", labelPuk.Text, edtVirtualTokenPuk.Text);
                                }

                                // The cast requires the login context's PkiInterface to be that
                                // concrete type in order to read the web address from its
                                // configuration.
                                sb.AppendFormat("URL кабінету vTMS: {0}\r\n", ((CustLib.PKI.PkiCipher)VolatileStorage.Instance.LoginContext.PkiInterface).Config.PKIConfig.CipherVTMSWebPageAddress);

                                sb.Append("\r\n\r\nУвага! Конфіденційно! Лише для власного використання! Не передавати та не розголошувати зміст іншим особам! Після застосування - знищити!");

                                using (var fp = new Font("Courier New", 14f))
                                {
                                    ev.Graphics.DrawString(sb.ToString(), fp, Brushes.Black, layoutArea);
                                }
                                // Exactly one page is printed; text that does not fit inside the
                                // margin rectangle is not carried over to another page.
                                ev.HasMorePages = false;
                            };

                            pd.Print();
                        }
                    }

                }
            }
            catch (Exception ee)
            {
                if (ee is RpcException rpcEx && WSErrorDecoder.ExtractCode(rpcEx) == AuthErrorCode)
                {
                    throw;
                }


                ExceptionForm.Show(
                    ErrorLib.FlexiCRMSeverity.FatalError,
                    ErrorLib.FlexiCRMFacilityCode.USER_INTERFACE,
                    ErrorLib.FlexiCRMErrorCode.PRINT_DATA_FORM,
                    ee);
            }
        }

        private void btnDeleteVirToken_Click(object sender, EventArgs e)
        {
            // The second button, No, is the default, so pressing Enter does not delete.
            if (MessageBox.Show(EntityDialogsRes.ConfirmDeleteVirToken,
                EntityDialogsRes.EntityMsgTitle, 
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                try
                {
                    // The token is identified by the Uri of the first selected row; the grid
                    // allows single selection only.
                    var virTokenUri = ((VirTokenDisplay)dataGridTokens.SelectedRows[0].DataBoundItem).Uri;

                    VirTokenOwner virTokenOwner = null;

                    SimpleAsync.Execute(async () =>
                    {
                        await DataSetPager.Service.DeleteVirToken(virTokenUri).ConfigureAwait(false);
                        // After deletion the owner is fetched again from the service rather than
                        // edited locally, so the grid shows the server's list.
                        virTokenOwner = await DataSetPager.Service.GetVirTokenOwner((EntityId)this.EditCtx.Entity.PkiEndEntityId.Value).ConfigureAwait(false);
                    });
                    DisplayCloudExistingUser(virTokenOwner);
                    DisplayVirTokens();
                    // The print button is hidden after a deletion.
                    btnPrint.Visible = false;
                }
                catch (Exception ee)
                {
                    if (ee is RpcException rpcEx && WSErrorDecoder.ExtractCode(rpcEx) == AuthErrorCode)
                    {
                        throw;
                    }


                    ExceptionForm.Show(
                        ErrorLib.FlexiCRMSeverity.FatalError,
                        ErrorLib.FlexiCRMFacilityCode.USER_INTERFACE,
                        ErrorLib.FlexiCRMErrorCode.S_DELETE_VIRTOKEN,
                        ee);
                }
            }
        }

        private void btnResetVirToken_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(EntityDialogsRes.ConfirmResetVirToken,
                EntityDialogsRes.EntityMsgTitle,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                try
                {
                    // Reset is addressed by Uri, the same key used to find the entry to replace
                    // below.
                    var virTokenUri = ((VirTokenDisplay)dataGridTokens.SelectedRows[0].DataBoundItem).Uri;

                    SimpleAsync.Execute(async () =>
                    {
                        var updatedToken = await DataSetPager.Service.ResetVirToken(virTokenUri).ConfigureAwait(false);

                        // The returned token replaces the entry with the same Uri, so the grid and
                        // the PIN/PUK rows show the reset values. FindIndex returns -1 if no entry
                        // matches, so the returned Uri must match a listed token.
                        displayedTokenOwner.VirTokens[Array.FindIndex(displayedTokenOwner.VirTokens, (VirToken x) => x.Uri == updatedToken.Uri)] = updatedToken;
                    });
                    this.DisplayVirTokens();
                    // The print button is shown because fresh token data is now available.
                    btnPrint.Visible = true;
                }
                catch (Exception ee)
                {
                    if (ee is RpcException rpcEx && WSErrorDecoder.ExtractCode(rpcEx) == AuthErrorCode)
                    {
                        throw;
                    }


                    ExceptionForm.Show(
                        ErrorLib.FlexiCRMSeverity.FatalError,
                        ErrorLib.FlexiCRMFacilityCode.USER_INTERFACE,
                        ErrorLib.FlexiCRMErrorCode.S_RESET_VIRTOKEN,
                        ee);
                }
            }


        }

        private void btnCreateVirtualToken_Click(object sender, EventArgs e)
        {
            try
            {
                var pkiEndEntityId = EditCtx.Entity.PkiEndEntityId.Value;
                SimpleAsync.Execute(async () =>
                {
                    var virToken = await DataSetPager.Service.CreateVirToken((EntityId)pkiEndEntityId).ConfigureAwait(false);

                    // A null list is treated as empty; Array.Resize allocates a longer array, for
                    // example from 0 to 1 element with the new token at index 0, and the array is
                    // assigned back to the owner.
                    var tokens = displayedTokenOwner.VirTokens ?? Array.Empty<VirToken>();
                    Array.Resize(ref tokens, tokens.Length + 1);
                    tokens[tokens.Length - 1] = virToken;
                    displayedTokenOwner.VirTokens = tokens;
                });

                // Redrawing rebinds the grid; with one row, Create becomes disabled.
                this.DisplayVirTokens();
                btnPrint.Visible = true;
            }
            catch (Exception ee)
            {
                if (ee is RpcException rpcEx && WSErrorDecoder.ExtractCode(rpcEx) == AuthErrorCode)
                {
                    throw;
                }

                ErrorLib.ErrorMsg.ExceptionForm.Show(ErrorLib.FlexiCRMSeverity.FatalError,
                    ErrorLib.FlexiCRMFacilityCode.USER_INTERFACE, ErrorLib.FlexiCRMErrorCode.S_RESET_VIRTOKEN, ee);
            }
        }

        private void btnUpdateUserData_Click(object sender, EventArgs e)
        {
            try
            {
                var teeId = EditCtx.Entity.PkiEndEntityId.Value;
                VirTokenOwner virTokenOwner = null;

                SimpleAsync.Execute(async () =>
                {
                    // The service returns the refreshed owner, which replaces displayedTokenOwner
                    // when it is redrawn below.
                    virTokenOwner = await DataSetPager.Service.UpdateVirTokenOwnerData((EntityId)teeId).ConfigureAwait(false);
                });

                // Redrawing re-evaluates IsUserDataOutdated, so the update button is disabled once
                // the data is current.
                this.DisplayCloudExistingUser(virTokenOwner);
                this.DisplayVirTokens();

                MessageBox.Show(EntityDialogsRes.CloudUserDataUpdated, EntityDialogsRes.EntityMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ee)
            {
                if (ee is RpcException rpcEx && WSErrorDecoder.ExtractCode(rpcEx) == AuthErrorCode)
                {
                    throw;
                }


                ExceptionForm.Show(ErrorLib.FlexiCRMSeverity.FatalError,
                    ErrorLib.FlexiCRMFacilityCode.USER_INTERFACE, ErrorLib.FlexiCRMErrorCode.S_UPDATE_CLOUD_USER_DATA, ee);
            }
        }

        /// <summary>
        /// Строка таблицы виртуальных токенов
        /// </summary>
        private class VirTokenDisplay
        {
            /// <summary>
            /// The wrapped service token. The property names below match the grid columns'
            /// DataPropertyName values, so renaming one breaks its column binding.
            /// </summary>
            private readonly VirToken virToken;

            public VirTokenDisplay(VirToken virToken)
            {
                this.virToken = virToken;
            }

            public string Title
            {
                get { return virToken.Title; }
            }

            public string Status
            {
                // Uses the same mapping as the owner status, so unknown values appear as enum
                // names.
                get { return GetStatusString(virToken.Status); }
            }

            public string CreatedDateTime
            {
                // ToLocalTime converts UTC and unspecified values to local time and leaves local
                // values unchanged; the format is zero-padded day.month.year followed by 24-hour
                // hours:minutes.
                get { return virToken.CreatedDateTime.ToLocalTime().ToString("dd.MM.yyyy HH:mm"); }
            }

            public string StatusChangeDateTime
            {
                get { return virToken.StatusChangeDateTime.ToLocalTime().ToString("dd.MM.yyyy HH:mm"); }
            }

            public string Uri
            {
                // The key that the delete and reset handlers send to the service.
                get { return virToken.Uri; }
            }

            public VirToken GetVirToken()
            {
                // Gives UpdateVirTokenButtons the encrypted PIN and PUK, which this row class does
                // not expose as columns.
                return virToken;
            }
        }
    }
}
