/*
 * Drives a Windows Forms dialog that shows, creates or modifies an org unit held in an
 * OrgUnitEditCtx. The constructor locks controls by mode and operator rights, binds simple fields
 * to the entity, builds the territory and office controllers, and fills the pickers in an async
 * block. Picker handlers write each selection straight into the entity. The ZENROTRA boxes and the
 * sub-type combo feed each other: a change to the organization number refills the sub-types, and
 * that refill parses all three boxes back into the entity. OnAcceptChanges runs validation,
 * territory, address, EDRPOU and ZENROTRA checks in sequence and returns true only when all of
 * them pass.
 */
using BaseLib.DbUtils;
using Validator;
using ModelLayer;
using ProxyService;
using ProxyService.CRMWebService;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BaseLib.PickEntityControls;
using BaseLib.ListItems;
using DataAccessLayer;
using System.Collections.Generic;
using FlexiCRMService;
using AsyncOpLib;
using ProxyService.EditContext;
using BaseLib.History;
using System.Linq;
using ErrorLib;

namespace BaseLib.EntityDialogs
{
    /// <summary>
    /// CreateNewForm near the end builds another instance of this dialog for a different edit
    /// context, with office changes disabled.
    /// </summary>
    public class AddEditOrgUnitForm : HistoryForm
    {
        /// <summary>
        /// Sub-type ids that count as obsolete for non-supervisors. Supervisors are judged by the
        /// fixed rule in IsObsoleteOrgSubType instead.
        /// </summary>
        private static readonly int[] ObsoleteOrgSubTypes = { 11, 7, 14 };
        /// <summary>
        /// Organization ids whose units get the obsolete-organization locks, the create-time
        /// warning or refusal, and the confirmation on accept.
        /// </summary>
        private static readonly long[] ObsoleteOrganizations = { 3L, 8L, 11L };

        /// <summary>
        /// Supervisors only see sub-types with OrgNum 7 as obsolete: ids 17 and 18 inside
        /// organization 11, and id 11 in any other organization. For other operators, membership in
        /// ObsoleteOrgSubTypes decides, whatever the organization. Example: id 11 with OrgNum 7 in
        /// organization 3 is obsolete for both. Id 17 in organization 3 is obsolete for neither.
        /// </summary>
        private static bool IsObsoleteOrgSubType(OrgSubType orgSubType, long orgId)
        {
            // A missing sub-type, such as an id with no cached entry, is never obsolete, so the
            // callers leave the combo enabled for it.
            if (orgSubType == null)
                return false;
            return VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor
                ? (orgId == 11L && orgSubType.OrgNum == 7 && (orgSubType.OrgSubTypeId == 17 || orgSubType.OrgSubTypeId == 18)) || (orgId != 11L && orgSubType.OrgNum == 7 && orgSubType.OrgSubTypeId == 11)
                : ObsoleteOrgSubTypes.Contains(orgSubType.OrgSubTypeId);
        }

        /// <summary>
        /// Membership in the fixed list is the whole test. The operator's rights are checked by the
        /// callers, not here.
        /// </summary>
        private static bool IsObsoleteOrgnanization(long orgId)
        {
            return ObsoleteOrganizations.Contains(orgId);
        }

        private bool IsEnabledReportingTerritory(LocalitySupervisorOUListItem t)
        {
            return t.IsEnabled && t.AssignedItem.Id == EditCtx.Entity.ReportingTerritoryId;
        }

        /// <summary>
        /// Snapshot taken when the dialog opens in Modify mode and null otherwise. OnAcceptChanges
        /// compares against it to detect edits to an obsolete organization's ZENROTRA code.
        /// </summary>
        private OrgUnit originalOrgUnit;
        /// <summary>
        /// Set once in the constructor. Its Entity is the object that the bindings, picker handlers
        /// and TryReadZenrotraCode all write into.
        /// </summary>
        public OrgUnitEditCtx EditCtx { get; private set; }

        /// <summary>
        /// Reads from the territory controller, so it is valid only after the constructor has
        /// created that controller.
        /// </summary>
        public LocalitySupervisorOUListItem[] TerritoryList
        {
            get
            {
                return _territoryController.TerritoryList;
            }
        }

        /// <summary>
        /// Reads from the office controller, which exists only once the main constructor has
        /// finished.
        /// </summary>
        public OrgUnitRAOfficeListItem[] RAOfficeList
        {
            get
            {
                return _officeController.OfficeList;
            }
        }

        /// <summary>
        /// Each controller is built read-only in view mode or while the unit is reorganising. The
        /// office controller is also read-only when office changes are not allowed.
        /// </summary>
        private TerritoryController _territoryController;
        private OrgUnitRAOfficeController _officeController;

        /// <summary>
        /// Chains to the main constructor first, so the office controller exists before the default
        /// office is added to it.
        /// </summary>
        public AddEditOrgUnitForm(OrgUnitEditCtx editCtx, bool isAllowToChangeOffice, RAOffice defaultOffice) : this(editCtx, isAllowToChangeOffice)
        {
            _officeController.AddRAOffice(defaultOffice);
        }

        /// <summary>
        /// The order of steps matters. EditCtx is set before anything reads it. The snapshot is
        /// cloned before bindings and pickers can write into the entity. ShowZenrotraCode fills the
        /// ZENROTRA text boxes before FillOrgSubTypes, because FillOrgSubTypes calls TryReadZenrotraCode,
        /// which writes those boxes back into the entity. The rights and reorganisation blocks run
        /// last so they override earlier enable and read-only settings.
        /// </summary>
        public AddEditOrgUnitForm(OrgUnitEditCtx editCtx, bool isAllowToChangeOffice) : base(editCtx)
        {
            InitializeComponent();

            EditCtx = editCtx;

            pickHead.IsAllowClear = true;
            pickCreateDecreeId.IsAllowClear = true;

            // View mode locks every editable control up front. SetOrganization later sets the
            // head, parent and decree pickers from IsView again, which keeps them locked here.
            if (IsView)
            {
                edtFullName.ReadOnly = true;
                edtShortName.ReadOnly = true;
                checkPutShortNameToCert.Enabled = false;
                edtLevel.ReadOnly = true;
                pickOrganization.ReadOnly = true;
                pickParentOU.ReadOnly = true;
                pickHead.ReadOnly = true;
                pickCreateDecreeId.ReadOnly = true;
                btnAddRAOffice.Enabled = false;
                pickAddressControl.ReadOnly = true;
                btnAddTerritory.Enabled = false;
                edtZenrotraDistrict.ReadOnly = true;
                edtZenrotraProvince.ReadOnly = true;
                checkIsSubDivision.Enabled = false;
                comboOrgSubType.Enabled = false;
                edtEdrpou.ReadOnly = true;
                checkEgrpou.Enabled = false;
                pickReportingTerritory.ReadOnly = true;
                checkIsReorganizing.Enabled = false;
            }

            // Outside Modify, head and parent stay locked until an organization is known.
            // SetOrganization then unlocks them for editable modes.
            if (EditCtx.EditMode != ContextMode.Modify)
            {
                pickHead.ReadOnly = true;
                pickParentOU.ReadOnly = true;
            }
            // The number inside the parent is shown only. ShowOrgNumbers writes it, and nothing
            // reads it back from the box.
            edtInsideParentNum.ReadOnly = true;

            if (!isAllowToChangeOffice)
                btnAddRAOffice.Enabled = false;

            if (EditCtx.EditMode == ContextMode.Modify)
            {
                originalOrgUnit = EditCtx.Entity.EntityClone();
            }

            ShowZenrotraCode();

            // The EDRPOU check box starts checked only when the entity already has a code.
            // UpdateEgrpou then copies that code into the empty box.
            checkEgrpou.Checked = EditCtx.Entity.EDRPOUCode != null;
            UpdateEgrpou();

            // No handler here copies these five controls into the entity. OnAcceptChanges reads
            // FullName and ShortName from the entity, so edits reach it through these bindings.
            BindHelper.AddBinding(edtFullName, EditCtx.Entity, x => x.FullName);
            BindHelper.AddBinding(edtShortName, EditCtx.Entity, x => x.ShortName);
            BindHelper.AddBinding(checkPutShortNameToCert, EditCtx.Entity, x => x.PutShortNameToCert);
            BindHelper.AddBinding(checkIsSubDivision, EditCtx.Entity, x => x.IsSubDivision);
            BindHelper.AddBinding(checkIsReorganizing, EditCtx.Entity, x => x.IsReorganizing);

            // Picker values come from awaited lookups, so this block can finish after the rest of
            // the constructor has run.
            SimpleAsync.Execute(async () =>
            {
                var or = await EditCtx.Entity.GetOrganizationIdValue();
                pickOrganization.SelectedItem = or;
                pickOrganization.FilterMinOULevel = 1;
                // This runs before parent, head and decree are loaded, so its clearing of picks
                // from another organization cannot drop the values loaded below.
                SetOrganization(or);

                pickParentOU.SelectedItem = await EditCtx.Entity.GetParentOUIdValue();
                pickParentOU.OrganizationFilter = await EditCtx.Entity.GetOrganizationIdValue();
                // The parent is required on create. On modify it is required only if the unit
                // already has one, so a root unit can be saved without a parent.
                pickParentOU.IsRequired = EditCtx.EditMode == ContextMode.Create || pickParentOU.SelectedItem != null;
                if (EditCtx.EditMode == ContextMode.Modify)
                {
                    // This flag is true when there is no parent. A root unit
                    // keeps its parent picker locked and cannot become a subdivision.
                    bool isRootUnit = pickParentOU.SelectedItem == null;
                    checkIsSubDivision.Enabled = !isRootUnit;
                    pickParentOU.ReadOnly = isRootUnit;
                }

                byte? ouLevel = null;
                if (EditCtx.EditMode != ContextMode.Create)
                {
                    // For an existing unit the level comes from the service, and the organization
                    // can no longer be changed.
                    ouLevel = (await DataSetPager.Service.GetOULevel(EditCtx.Entity.OrgUnitId.Value)).Value;
                    if (ouLevel != null)
                        edtLevel.Text = ouLevel.ToString();
                    pickOrganization.ReadOnly = true;
                    pickOrganization.IsRequired = false;
                }
                // A null level, which is always the case on create, leaves the EDRPOU check box
                // enabled when the context is editable.
                UpdateEgrpouEnabled(ouLevel);

                pickHead.SelectedItem = await EditCtx.Entity.GetHeadIdValue();
                pickCreateDecreeId.SelectedItem = await EditCtx.Entity.GetCreateDecreeIdValue();
                pickReportingTerritory.SelectedItem = await EditCtx.Entity.GetReportingTerritoryIdValue();

                // The steps above may unlock controls that the constructor locked, so the locks
                // are applied again once the pickers are filled.
                ApplyModifyLocks();
            });

            // Restores the "not entered" state before the address picker is bound. AddressToEntity
            // reads that state back on accept.
            pickAddressControl.IsNotEntered = EditCtx.Entity.IsPostAddressFake;
            pickAddressControl.AddBinding(EditCtx.Entity);

            // Unlike the pickers above, both lists are loaded synchronously through GetResultSync
            // before their controllers are built.
            _territoryController = new TerritoryController(chlistObservedTerritory, EditCtx.Entity.GetTerritoryList().GetResultSync(), IsView || EditCtx.Entity.IsReorganizing);
            _officeController = new OrgUnitRAOfficeController(chlistRAOffice, EditCtx.Entity.GetRAOfficeList().GetResultSync(), IsView || !isAllowToChangeOffice || EditCtx.Entity.IsReorganizing);

            ShowOrgNumbers();
            FillOrgSubTypes();

            // Limits the three ZENROTRA boxes to digits. TryReadZenrotraCode still rejects values
            // that do not fit a byte or a short, or that fall outside its ranges.
            EntityDialogHelper.SetNumberOnlyTextBox(edtZenrotraOrgNum);
            EntityDialogHelper.SetNumberOnlyTextBox(edtZenrotraProvince);
            EntityDialogHelper.SetNumberOnlyTextBox(edtZenrotraDistrict);

            // Applies the subdivision and obsolete sub-type locks to the initial state of the
            // check box.
            UpdateSubDivision();

            EntityDialogHelper.TabPageBindingWorkaround(this);

            // Both name validators share the configured language filter. edtOrgUnitName_KeyPress
            // checks keystrokes in both name boxes against valFullName.
            valFullName.LanguageFilter = CachedStorage.Instance.ConfigurationOptions.FilterLanguages;
            valShortName.LanguageFilter = CachedStorage.Instance.ConfigurationOptions.FilterLanguages;

            ApplyModifyLocks();
        }

        /// <summary>
        /// The rights and reorganisation locks. They run at the end of the constructor and again
        /// once the pickers are filled, so they override earlier enable and read-only settings.
        /// </summary>
        private void ApplyModifyLocks()
        {
            // Non-supervisors editing a unit of an obsolete organization cannot change its
            // ZENROTRA-related fields. They can never toggle reorganisation, and they cannot change
            // the head while the unit is reorganising.
            if (EditCtx.EditMode == ContextMode.Modify && !VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor)
            {
                if (IsObsoleteOrgnanization(EditCtx.Entity.OrganizationId))
                {
                    comboOrgSubType.Enabled = false;
                    edtZenrotraProvince.Enabled = false;
                    edtZenrotraDistrict.Enabled = false;
                    checkIsSubDivision.Enabled = false;
                }
                checkIsReorganizing.Enabled = false;
                // The head lock follows IsReorganizing on every call, so this can also unlock the
                // head for a unit that is not reorganising.
                pickHead.ReadOnly = EditCtx.Entity.IsReorganizing;
            }

            // A new unit can never be marked as reorganising, by supervisors either.
            if (EditCtx.EditMode == ContextMode.Create)
            {
                checkIsReorganizing.Enabled = false;
            }

            // A reorganising unit is locked as in view mode. Supervisors alone get back the
            // reorganising toggle and the head picker, so they can clear the flag or change the
            // head.
            if (EditCtx.EditMode == ContextMode.Modify && EditCtx.Entity.IsReorganizing)
            {
                edtFullName.ReadOnly = true;
                edtShortName.ReadOnly = true;
                checkPutShortNameToCert.Enabled = false;
                edtLevel.ReadOnly = true;
                pickOrganization.ReadOnly = true;
                pickParentOU.ReadOnly = true;
                pickHead.ReadOnly = true;
                pickCreateDecreeId.ReadOnly = true;
                btnAddRAOffice.Enabled = false;
                pickAddressControl.ReadOnly = true;
                btnAddTerritory.Enabled = false;
                edtZenrotraDistrict.ReadOnly = true;
                edtZenrotraProvince.ReadOnly = true;
                checkIsSubDivision.Enabled = false;
                comboOrgSubType.Enabled = false;
                edtEdrpou.ReadOnly = true;
                checkEgrpou.Enabled = false;
                pickReportingTerritory.ReadOnly = true;
                checkIsReorganizing.Enabled = false;

                if (VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor)
                {
                    checkIsReorganizing.Enabled = true;
                    pickHead.ReadOnly = false;
                }                
            }
        }

        /// <summary>
        /// The drop-down becomes as wide as the widest item text measured in the combo's font, and
        /// never narrower than the combo itself. Example: a combo 120 px wide with items measuring
        /// 90 and 180 px gets a 180 px drop-down.
        /// </summary>
        private void AdjustDropDownWidth(ComboBox myCombo)
        {
            int maxWidth = myCombo.Width;
            int temp = 0;
            foreach (var obj in myCombo.Items)
            {
                temp = TextRenderer.MeasureText(obj.ToString(), myCombo.Font).Width;
                if (temp > maxWidth)
                {
                    maxWidth = temp;
                }
            }
            myCombo.DropDownWidth = maxWidth;
        }

        /// <summary>
        /// Rebuilds the sub-type list for the entity's organization number. TryReadZenrotraCode
        /// runs first so OrgNum reflects the box; its true or false result is ignored here.
        /// </summary>
        private void FillOrgSubTypes()
        {
            TryReadZenrotraCode();

            int selectedOrgSubTypeId = EditCtx.Entity.OrgSubTypeId;

            // The combo's current choice is captured before Clear and takes priority over the
            // stored sub-type, so a user's pick survives the rebuild.
            if (comboOrgSubType.SelectedItem != null)
            {
                selectedOrgSubTypeId = ((OrgSubTypeItem)comboOrgSubType.SelectedItem).Item.OrgSubTypeId;
            }

            comboOrgSubType.Items.Clear();

            // Without an organization number the list stays empty, and the combo keeps whatever
            // enabled state it had before.
            if (EditCtx.Entity.OrgNum != null)
            {
                foreach (var orgSubType in CachedStorage.Instance.OrgSubTypeList.Where(x => x.OrgNum == EditCtx.Entity.OrgNum))
                {
                    bool isObsolete = IsObsoleteOrgSubType(orgSubType, EditCtx.Entity.OrganizationId);
                    bool isSelectedItem = selectedOrgSubTypeId == orgSubType.OrgSubTypeId;

                    // Obsolete sub-types are left out unless the entity already has that one, so a
                    // stored obsolete value still appears and stays selectable.
                    if (!isObsolete || EditCtx.Entity.OrgSubTypeId == orgSubType.OrgSubTypeId)
                    {
                        var item = new OrgSubTypeItem(orgSubType);
                        comboOrgSubType.Items.Add(item);
                        if (isSelectedItem)
                        {
                            comboOrgSubType.SelectedItem = item;
                        }

                        // This is assigned for each added item, so the enabled state left after
                        // the loop comes from the last item added. UpdateSubDivision may override
                        // it later.
                        comboOrgSubType.Enabled = !isObsolete || VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor;
                    }
                }
            }

            // Falls back to the first entry when neither the previous choice nor the stored id is
            // in the new list, for example after the organization number changes.
            if (comboOrgSubType.SelectedItem == null && comboOrgSubType.Items.Count > 0)
                comboOrgSubType.SelectedIndex = 0;

            AdjustDropDownWidth(comboOrgSubType);
        }

        private void ShowOrgNumbers()
        {
            if (EditCtx.Entity.InsideParentNum != null)
            {
                edtInsideParentNum.Text = EditCtx.Entity.InsideParentNum.Value.ToString();
            }
            else
            {
                edtInsideParentNum.Text = string.Empty;
            }
        }

        private void AutogenerateOrgNumbers(bool forceCalculation)
        {
            ShowOrgNumbers();
        }

        /// <summary>
        /// Shows null parts as empty boxes, and TryReadZenrotraCode turns empty boxes back into
        /// nulls.
        /// </summary>
        private void ShowZenrotraCode()
        {
            if (EditCtx.Entity.DistrictNum != null)
            {
                edtZenrotraDistrict.Text = EditCtx.Entity.DistrictNum.Value.ToString();
            }
            else
            {
                edtZenrotraDistrict.Text = string.Empty;
            }

            if (EditCtx.Entity.ProvinceNum != null)
            {
                edtZenrotraProvince.Text = EditCtx.Entity.ProvinceNum.Value.ToString();
            }
            else
            {
                edtZenrotraProvince.Text = string.Empty;
            }

            if (EditCtx.Entity.OrgNum != null)
            {
                edtZenrotraOrgNum.Text = EditCtx.Entity.OrgNum.Value.ToString();
            }
            else
            {
                edtZenrotraOrgNum.Text = string.Empty;
            }
        }

        /// <summary>
        /// Parses the three ZENROTRA parts into the entity as it goes. An early false return leaves the
        /// parts already parsed written to the entity. An empty box sets its part to null. The
        /// result is true only when all three parts are present and valid, and when the
        /// organization number matches the selected organization's number. A number of 0 from an
        /// unselected organization skips that match.
        /// </summary>
        private bool TryReadZenrotraCode()
        {
            int nulls = 0;
            int noNulls = 0;

            if (edtZenrotraOrgNum.Text.Length > 0)
            {
                if (byte.TryParse(edtZenrotraOrgNum.Text, out byte orgNum))
                {
                    // The organization number must be 1 to 7. A value of 0 or 8 returns false
                    // before OrgNum is written, so the entity keeps its previous number.
                    if (orgNum < 1 || orgNum > 7)
                        return false;

                    EditCtx.Entity.OrgNum = orgNum;
                    noNulls++;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // An empty box stores null and counts as a missing part. The result is then false,
                // but parsing still goes on to the other boxes.
                EditCtx.Entity.OrgNum = null;
                nulls++;
            }

            if (edtZenrotraProvince.Text.Length > 0)
            {
                if (byte.TryParse(edtZenrotraProvince.Text, out byte provinceCode))
                {
                    // A province above 40 returns false and leaves ProvinceNum as it was, although
                    // OrgNum has already been written above.
                    if (provinceCode < 0 || provinceCode > 40)
                        return false;

                    EditCtx.Entity.ProvinceNum = provinceCode;
                    noNulls++;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                EditCtx.Entity.ProvinceNum = null;
                nulls++;
            }

            if (edtZenrotraDistrict.Text.Length > 0)
            {
                // The district takes any value short.TryParse accepts. There is no range check as
                // there is for the other two parts.
                if (short.TryParse(edtZenrotraDistrict.Text, out short districtCode))
                {
                    EditCtx.Entity.DistrictNum = districtCode;
                    noNulls++;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                EditCtx.Entity.DistrictNum = null;
                nulls++;
            }

            if (noNulls == 3)
            {
                // Example: boxes 3, 12 and 105 with a selected organization whose OrgNum is 4
                // return false, even though all three parts were already stored.
                int orgNum = EditCtx.Entity.GetOrganizationIdValue().GetResultSync()?.OrgNum ?? 0;
                if (orgNum != 0 && EditCtx.Entity.OrgNum != orgNum)
                    return false;
                if (EditCtx.Entity.ProvinceNum > 40)
                    return false;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Copies only the ids the address picker exposes. When the address is marked as not
        /// entered, ResetPostAddress clears the entity's address instead.
        /// </summary>
        private void AddressToEntity()
        {
            EditCtx.Entity.IsPostAddressFake = pickAddressControl.IsNotEntered;

            if (!EditCtx.Entity.IsPostAddressFake)
            {
                EditCtx.Entity.LocationId = pickAddressControl.AddressLocalityCatalog?.Id;
                EditCtx.Entity.CountryId = pickAddressControl.AddressCountry;
                EditCtx.Entity.LocalityTypeId = pickAddressControl.AddressLocalityType;
                EditCtx.Entity.StreetTypeId = pickAddressControl.AddressStreetType;
            }
            else
            {
                EditCtx.Entity.ResetPostAddress();
            }
        }

        /// <summary>
        /// The checks run in a fixed order, and any failure returns false with the dialog still
        /// open. Fields written to the entity before a later check fails stay written, including
        /// the address and the EDRPOU code.
        /// </summary>
        protected override bool OnAcceptChanges()
        {
            // The user can keep an invalid EDRPOU by answering Yes. IsAllValid below is then told
            // to skip that validator.
            if (!validatorEdrpou.IsValid)
            {
                if (MessageBox.Show(EntityDialogsRes.WarningNotMatchingEDRPOU, EntityDialogsRes.EntityMsgTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return false;
                }
            }
            if (!EntityDialogHelper.IsAllValid(this, validatorEdrpou))
            {
                EntityDialogHelper.MsgInvalidData();
            }
            else
            {
                // At least one observed territory must be enabled. Otherwise an internal-error
                // message is shown and nothing is accepted.
                if (_territoryController.EnabledTerritoryCount < 1)
                {
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.CrmBase, FlexiCRMErrorCode.InternalProgramError_42);
                }
                else
                {
                    // The reporting territory should be among the enabled observed territories.
                    // Yes adds or enables it, No saves without it, and Cancel aborts.
                    if (!_territoryController.TerritoryList.Any(t => t.IsEnabled == true && t.AssignedItem.Id == EditCtx.Entity.ReportingTerritoryId))
                    {
                        switch (MessageBox.Show(EntityDialogsRes.WarningMissingReportingTerritory, EntityDialogsRes.EntityMsgTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
                        {
                            case DialogResult.Cancel: return false;
                            case DialogResult.Yes:
                                _territoryController.AddOrEnableTerritory(pickReportingTerritory.SelectedItem);
                                break;
                        }
                    }

                    AddressToEntity();

                    // Runs before the code is stored, so the entity keeps its old EDRPOU code if
                    // the check fails.
                    if (!ValidateUniqueEGRPOUCode())
                        return false;

                    var egrpou = edtEdrpou.Text;
                    // An empty box clears the code. Otherwise the text is parsed as a long with
                    // Convert.ToInt64.
                    EditCtx.Entity.EDRPOUCode = string.IsNullOrEmpty(egrpou) ? null : Convert.ToInt64(egrpou);
                    // Refuses a new unit, which has no id yet, when it has no parent. Existing
                    // units pass this check whatever their parent.
                    if (EditCtx.Entity.OrgUnitId == null && (EditCtx.Entity.OrgUnitId != null || EditCtx.Entity.ParentOUId == null))
                    {
                        ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.CrmBase, FlexiCRMErrorCode.CIV_NoParentChildConnection);
                    }
                    else if (TryReadZenrotraCode())
                    {
                        // Reached only when all three ZENROTRA parts are valid, stored, and match
                        // the selected organization.
                        EditCtx.Entity.FullName = Util.FixName(EditCtx.Entity.FullName);
                        EditCtx.Entity.ShortName = Util.FixName(EditCtx.Entity.ShortName);

                        var item = comboOrgSubType.SelectedItem as OrgSubTypeItem;
                        // With no sub-type selected, OrgSubTypeId becomes 0.
                        EditCtx.Entity.OrgSubTypeId = item != null ? item.Item.OrgSubTypeId : default(int);
                        // For an obsolete organization, any change to sub-type, ZENROTRA parts or the
                        // subdivision flag needs explicit confirmation. The default button is No.
                        if (originalOrgUnit != null)
                        {
                            if (IsObsoleteOrgnanization(EditCtx.Entity.OrganizationId))
                            {
                                if (!(originalOrgUnit.OrgSubTypeId == EditCtx.Entity.OrgSubTypeId
                                    && originalOrgUnit.OrgNum == EditCtx.Entity.OrgNum
                                    && originalOrgUnit.ProvinceNum == EditCtx.Entity.ProvinceNum
                                    && originalOrgUnit.DistrictNum == EditCtx.Entity.DistrictNum
                                    && originalOrgUnit.IsSubDivision == EditCtx.Entity.IsSubDivision))
                                {
                                    if (MessageBox.Show(this, EntityDialogsRes.ObsoleteOrganizationChangedWarning, EntityDialogsRes.EntityMsgTitle, MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                                        return false;
                                }
                            }
                        }
                        return true;
                    }
                    else
                    {
                        ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.CrmBase, FlexiCRMErrorCode.GAC_InvalidZenrotra);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Looks for one unit that already carries this code, ordered by Level ascending so the
        /// top-most match is taken. An empty box passes, and so does a match that is this same
        /// unit. Any other match shows an error naming its short name.
        /// </summary>
        private bool ValidateUniqueEGRPOUCode()
        {
            var egrpou = edtEdrpou.Text;
            if (string.IsNullOrEmpty(egrpou))
            {
                return true;
            }
            long l = Convert.ToInt64(egrpou);
            // The where clause is built from the parsed long value, not from the raw text.
            Filter filter = new Filter { WhereClause = $" EDRPOUCode = {l}", OrderByClause = " Level ASC" };
            // A page size of 1 means SingleOrDefault sees at most one row.
            Paged paged = new Paged { CurentPage = 0, PageSize = 1 };
            OrgUnitView entry = DataSetPager.Service.GetOrgUnitViewPaged(new FilterPaged(filter, paged)).GetResultSync().Result?.SingleOrDefault();
            if (entry is null || entry.Id == EditCtx.Entity?.OrgUnitId)
                return true;
            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.CrmBase, FlexiCRMErrorCode.GC_NotUniqueEDRPOUCode, entry.ShortName);
            return false;
        }

        /// <summary>
        /// Returns MaxOULevel − childLevel − 1, or 0 when MaxOULevel does not exceed childLevel.
        /// childLevel comes from the service for existing units, and is 0 on create or when the
        /// service returns null. Example: MaxOULevel 5 and childLevel 2 give 2.
        /// </summary>
        private byte MaxParentLevel
        {
            get
            {
                byte childLevel = 0;
                if (EditCtx.EditMode != ContextMode.Create)
                {
                    if (EditCtx.Entity.OrgUnitId != null)
                        childLevel = DataSetPager.Service.GetChildOULevel(EditCtx.Entity.OrgUnitId.Value).GetResultSync().Value ?? 0;
                }
                byte maxParentLevel = 0;
                var selectedOrg = EditCtx.Entity.GetOrganizationIdValue().GetResultSync();
                if (selectedOrg.MaxOULevel > childLevel)
                    maxParentLevel = (byte)(selectedOrg.MaxOULevel - childLevel - 1);

                return maxParentLevel;
            }
        }

        /// <summary>
        /// Picking an obsolete organization on create warns supervisors and is refused for others,
        /// with the picker cleared. Head, parent and decree are cleared when they belong to another
        /// organization. The filters and the ZENROTRA organization number then follow the new
        /// organization.
        /// </summary>
        private void SetOrganization(Organization org)
        {
            if (org != null && org.OrganizationId.HasValue)
            {
                if (IsObsoleteOrgnanization(org.OrganizationId.Value) && EditCtx.EditMode == ContextMode.Create)
                {
                    if (VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor)
                    {
                        MessageBox.Show(this, EntityDialogsRes.ObsoleteOrganizationWarning, EntityDialogsRes.EntityMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show(this, EntityDialogsRes.ObsoleteOrganizationError, EntityDialogsRes.EntityMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        pickOrganization.SelectedItem = null;
                        return;
                    }
                }
                // Written only after the obsolete check passes, so a refused pick leaves the
                // entity's organization unchanged.
                EditCtx.Entity.OrganizationId = org.OrganizationId.Value;
                if (pickParentOU.SelectedItem != null && pickParentOU.SelectedItem.OrganizationId != org.OrganizationId.Value)
                    pickParentOU.SelectedItem = null;
                // The head's organization is found through a synchronous lookup of the head's
                // position.
                if (pickHead.SelectedItem != null && pickHead.SelectedItem.GetOrgPositionIdValue().GetResultSync().OrganizationId != org.OrganizationId)
                    pickHead.SelectedItem = null;
                if (pickCreateDecreeId.SelectedItem != null && pickCreateDecreeId.SelectedItem.OrganizationId != org.OrganizationId)
                    pickCreateDecreeId.SelectedItem = null;

                // Unlocks the three pickers in editable modes, which undoes the constructor's lock
                // for non-Modify modes once an organization is known.
                pickHead.ReadOnly = IsView;
                pickParentOU.ReadOnly = IsView;
                pickCreateDecreeId.ReadOnly = IsView;
                pickParentOU.OrganizationFilter = org;
                pickHead.FilterByOrganizationId = pickOrganization.SelectedItem.OrganizationId;
                pickCreateDecreeId.FilterOrganizationId = org.OrganizationId.Value;
                pickParentOU.MaxOULevel = MaxParentLevel;
                // Setting the text triggers edtZenrotraOrgNum_TextChanged, which refills the
                // sub-types. FillOrgSubTypes below refills them again.
                edtZenrotraOrgNum.Text = org.OrgNum.ToString();
            }
            else
            {
                // With no organization, the dependent pickers lock and the ZENROTRA organization
                // number is emptied.
                pickHead.ReadOnly = true;
                pickParentOU.ReadOnly = true;
                pickCreateDecreeId.ReadOnly = true;
                edtZenrotraOrgNum.Text = string.Empty;
            }

            // Runs after both branches. A refused obsolete organization returns before reaching
            // it.
            FillOrgSubTypes();
        }

        /// <summary>
        /// Only a non-null choice is applied. Clearing the picker leaves the entity's organization
        /// and the filters as they were.
        /// </summary>
        private void edtOrganization_ItemSelectionChanged(object sender, EventArgs e)
        {
            if (pickOrganization.SelectedItem != null)
            {
                SetOrganization(pickOrganization.SelectedItem);
                AutogenerateOrgNumbers(true);
            }
        }

        /// <summary>
        /// On modify, the service checks that the new parent makes no loop and returns the unit's
        /// resulting level; a null result shows a loop error. The parent is stored either way. When
        /// no level was found, it is taken as the parent's level plus one (a parent at level 2
        /// gives 3), and that level decides whether EDRPOU may be set.
        /// </summary>
        private void edtParentOU_ItemSelectionChanged(object sender, EventArgs e)
        {
            byte? level = null;

            if (pickParentOU.SelectedItem != null)
            {
                if (EditCtx.EditMode == ContextMode.Modify && pickParentOU.SelectedItem.OrgUnitId != null && EditCtx.Entity.OrgUnitId != null)
                {
                    level = DataSetPager.Service.GetOULevelIfNoLoop(new IFlexiCRMService.ParentChildOrgUnitRequest(pickParentOU.SelectedItem.OrgUnitId.Value, EditCtx.Entity.OrgUnitId.Value)).GetResultSync().Value;
                    if (level == null)
                    {
                        ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.CrmIntegrControl, FlexiCRMErrorCode.WARN_DataBaseLoop);
                    }
                }

                // Choosing a parent before any organization also sets the organization, taken from
                // that parent.
                if (EditCtx.Entity.GetOrganizationIdValue().GetResultSync() == null)
                {
                    EditCtx.Entity.OrganizationId = pickParentOU.SelectedItem.OrganizationId;
                    pickOrganization.SelectedItem = pickParentOU.SelectedItem.GetOrganizationIdValue().GetResultSync();
                }
                EditCtx.Entity.ParentOUId = pickParentOU.SelectedItem.OrgUnitId;
                AutogenerateOrgNumbers(true);
                UpdateSubDivision();
            }

            if (level == null)
            {
                if (pickParentOU.SelectedItem?.OrgUnitId != null)
                {
                    level = DataSetPager.Service.GetOULevel(pickParentOU.SelectedItem.OrgUnitId.Value).GetResultSync().Value;
                    if (level != null)
                        level = (byte)(level + 1);
                }
            }
            // With no parent the level stays null, and the EDRPOU check box stays enabled if the
            // context is editable.
            UpdateEgrpouEnabled(level);
        }

        private void edtHeadId_ItemSelectionChanged(object sender, EventArgs e)
        {
            if (pickHead.SelectedItem != null)
                EditCtx.Entity.HeadId = pickHead.SelectedItem.OfficialPersonId;
            else
                EditCtx.Entity.HeadId = null;
        }

        private void edtCreateDecreeId_ItemSelectionChanged(object sender, EventArgs e)
        {
            if (pickCreateDecreeId.SelectedItem != null)
                EditCtx.Entity.CreateDecreeId = pickCreateDecreeId.SelectedItem.OrgDecreeId;
            else
                EditCtx.Entity.CreateDecreeId = null;
        }

        private void buttonAddTerritory_Click(object sender, EventArgs e)
        {
            _territoryController.AddNewTerritory();
        }

        private void buttonAddRAOffice_Click(object sender, EventArgs e)
        {
            _officeController.AddRAOffice();
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void edtLevel_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Any change to the organization number rebuilds the sub-type list. The box is read-only,
        /// so the changes come from SetOrganization and UpdateSubDivision.
        /// </summary>
        private void edtZenrotraOrgNum_TextChanged(object sender, EventArgs e)
        {
            FillOrgSubTypes();
        }

        /// <summary>
        /// Blocks characters the full-name validator rejects but lets control keys such as
        /// Backspace through. Both name boxes are wired to this handler.
        /// </summary>
        private void edtOrgUnitName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!valFullName.IsAllowedCharacter(e.KeyChar) && !Char.IsControl(e.KeyChar))
            {
                Util.MessageBeep(-1);
                e.Handled = true;
            }
        }

        private void checkIsSubDivision_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSubDivision();
        }

        /// <summary>
        /// The sub-type and the province and district are locked for subdivisions, in view mode,
        /// and for obsolete sub-types unless the operator is a supervisor. A subdivision copies the
        /// parent's ZENROTRA parts and sub-type, and a part the parent lacks shows as "0".
        /// </summary>
        private void UpdateSubDivision()
        {
            // Looks up the entity's stored sub-type, not the combo's current choice.
            var selectedOrgSubType = CachedStorage.Instance.OrgSubTypeList.FirstOrDefault(x => x.OrgSubTypeId == EditCtx.Entity.OrgSubTypeId);
            comboOrgSubType.Enabled = !IsView && !checkIsSubDivision.Checked &&
                (!IsObsoleteOrgSubType(selectedOrgSubType, EditCtx.Entity.OrganizationId)
                || VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor);
            // Province and district follow the combo: they are editable exactly when the sub-type
            // may be changed.
            edtZenrotraDistrict.ReadOnly = edtZenrotraProvince.ReadOnly = !comboOrgSubType.Enabled;
            if (checkIsSubDivision.Checked)
            {
                var parentOU = pickParentOU.SelectedItem;
                if (parentOU != null)
                {
                    // When the text changes, writing the organization number refills the sub-type
                    // list through its TextChanged handler, before the parent's sub-type is
                    // searched for in it.
                    edtZenrotraOrgNum.Text = parentOU.OrgNum.GetValueOrDefault().ToString();
                    edtZenrotraProvince.Text = parentOU.ProvinceNum.GetValueOrDefault().ToString();
                    edtZenrotraDistrict.Text = parentOU.DistrictNum.GetValueOrDefault().ToString();

                    foreach (OrgSubTypeItem it in comboOrgSubType.Items)
                    {
                        if (it.Item.OrgSubTypeId == parentOU.OrgSubTypeId)
                        {
                            comboOrgSubType.SelectedItem = it;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A level above 1 disables and unchecks the EDRPOU box, while null, 0 or 1 leave it
        /// enabled. Example: level 2 unchecks it, and through chkEgrpou_CheckedChanged that also
        /// empties the code box.
        /// </summary>
        private void UpdateEgrpouEnabled(long? level)
        {
            if (!EditCtx.IsEditable)
            {
                checkEgrpou.Enabled = false;
            }
            else
            {
                checkEgrpou.Enabled = !(level > 1);
                if (!checkEgrpou.Enabled)
                    checkEgrpou.Checked = false;
            }
        }

        /// <summary>
        /// Unchecking empties the box, so OnAcceptChanges stores a null code. Checking refills an
        /// empty box from the entity's stored code.
        /// </summary>
        private void UpdateEgrpou()
        {
            var check = checkEgrpou.Checked;
            edtEdrpou.Enabled = check;
            validatorEdrpou.Enabled = check;
            validatorEdrpou.Style = check ? ValidatorStyle.ControlPainting : ValidatorStyle.SilentStyle;
            if (!check)
            {
                edtEdrpou.Text = "";
            }
            else
            {
                if (string.IsNullOrWhiteSpace(edtEdrpou.Text))
                    edtEdrpou.Text = Util.EDRPOUCode2String(EditCtx.Entity.EDRPOUCode) ?? string.Empty;
            }
        }

        private void chkEgrpou_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEgrpou();
        }

        /// <summary>
        /// AutoCheck is off, so this handler alone flips the state. A subdivision cannot be
        /// switched on while the EDRPOU box is checked.
        /// </summary>
        private void checkIsSubDivision_Click(object sender, EventArgs e)
        {
            var check = !checkIsSubDivision.Checked;
            if (check)
            {
                if (checkEgrpou.Checked)
                {
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.CrmBase, FlexiCRMErrorCode.S_NoUncheckRegistrationCode);
                    return;
                }                
            }
            checkIsSubDivision.Checked = check;
        }

        /// <summary>
        /// Mirrors checkIsSubDivision_Click: EDRPOU cannot be switched on for a subdivision, so
        /// clicks never leave both boxes checked.
        /// </summary>
        private void chkEgrpou_Click(object sender, EventArgs e)
        {
            var check = !checkEgrpou.Checked;
            if (check)
            {
                if (checkIsSubDivision.Checked)
                {
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.CrmBase, FlexiCRMErrorCode.S_NoUncheckRegistrationCode);
                    return;
                }
            }
            checkEgrpou.Checked = check;
        }

        /// <summary>
        /// Stores null when the picker is cleared. OnAcceptChanges compares this id with the
        /// enabled territories.
        /// </summary>
        private void pickReportingTerritory_ItemSelectionChanged(object sender, EventArgs e)
        {
            EditCtx.Entity.ReportingTerritoryId = pickReportingTerritory.SelectedItem?.Id;
        }

        /// <summary>
        /// The new dialog has office changes disabled and no default office.
        /// </summary>
        protected override HistoryForm CreateNewForm(EditContextBase editContext)
        {
            return new AddEditOrgUnitForm((OrgUnitEditCtx)editContext, false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseLib.EntityDialogs.AddEditOrgUnitForm));
            this.tbcMain = new System.Windows.Forms.TabControl();
            this.tabPageMain = new System.Windows.Forms.TabPage();
            this.checkEgrpou = new System.Windows.Forms.CheckBox();
            this.edtEdrpou = new System.Windows.Forms.MaskedTextBox();
            this.pickAddressControl = new BaseLib.PickEntityControls.PickAddressControl();
            this.validatorEdrpou = new Validator.EdrpouValidator();
            this.pickCreateDecreeId = new BaseLib.PickEntityControls.PickOrgDecreeControl();
            this.checkPutShortNameToCert = new System.Windows.Forms.CheckBox();
            this.pickHead = new BaseLib.PickEntityControls.PickOfficialPersonControl();
            this.pickOrganization = new BaseLib.PickEntityControls.PickOrganizationControl();
            this.pickParentOU = new BaseLib.PickEntityControls.PickOrgUnitControl();
            this.valFullName = new Validator.OrgNameValidator();
            this.edtFullName = new System.Windows.Forms.TextBox();
            this.valShortName = new Validator.OrgNameValidator();
            this.edtShortName = new System.Windows.Forms.TextBox();
            this.labelFullName = new System.Windows.Forms.Label();
            this.labelHead = new System.Windows.Forms.Label();
            this.labelCreateDecreeId = new System.Windows.Forms.Label();
            this.labelShortName = new System.Windows.Forms.Label();
            this.labelParentOU = new System.Windows.Forms.Label();
            this.labelOrganization = new System.Windows.Forms.Label();
            this.tabPageTerritory = new System.Windows.Forms.TabPage();
            this.pickReportingTerritory = new BaseLib.PickEntityControls.PickLocalityControl();
            this.labelReportingTerritory = new System.Windows.Forms.Label();
            this.chlistObservedTerritory = new System.Windows.Forms.CheckedListBox();
            this.btnAddTerritory = new System.Windows.Forms.Button();
            this.labelObservedTerritoryList = new System.Windows.Forms.Label();
            this.tabPageExtra = new System.Windows.Forms.TabPage();
            this.btnAddRAOffice = new System.Windows.Forms.Button();
            this.chlistRAOffice = new System.Windows.Forms.CheckedListBox();
            this.grboxZenrotraCode = new System.Windows.Forms.GroupBox();
            this.checkIsReorganizing = new System.Windows.Forms.CheckBox();
            this.checkIsSubDivision = new System.Windows.Forms.CheckBox();
            this.comboOrgSubType = new System.Windows.Forms.ComboBox();
            this.labelOrgSubType = new System.Windows.Forms.Label();
            this.labelZenrotraCodeObligatory = new System.Windows.Forms.Label();
            this.edtInsideParentNum = new System.Windows.Forms.TextBox();
            this.edtZenrotraDistrict = new System.Windows.Forms.TextBox();
            this.edtZenrotraProvince = new System.Windows.Forms.TextBox();
            this.edtZenrotraOrgNum = new System.Windows.Forms.TextBox();
            this.labelZenrotraCode = new System.Windows.Forms.Label();
            this.labelLevel = new System.Windows.Forms.Label();
            this.edtLevel = new System.Windows.Forms.TextBox();
            this.labelInsideParentNum = new System.Windows.Forms.Label();
            this.labelRAOffice = new System.Windows.Forms.Label();
            this.tbcMain.SuspendLayout();
            this.tabPageMain.SuspendLayout();
            this.tabPageTerritory.SuspendLayout();
            this.tabPageExtra.SuspendLayout();
            this.grboxZenrotraCode.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbcMain
            // 
            resources.ApplyResources(this.tbcMain, "tbcMain");
            this.tbcMain.Controls.Add(this.tabPageMain);
            this.tbcMain.Controls.Add(this.tabPageTerritory);
            this.tbcMain.Controls.Add(this.tabPageExtra);
            this.tbcMain.Name = "tbcMain";
            this.tbcMain.SelectedIndex = 0;
            // 
            // tabPageMain
            // 
            resources.ApplyResources(this.tabPageMain, "tabPageMain");
            this.tabPageMain.Controls.Add(this.checkEgrpou);
            this.tabPageMain.Controls.Add(this.edtEdrpou);
            this.tabPageMain.Controls.Add(this.pickAddressControl);
            this.tabPageMain.Controls.Add(this.validatorEdrpou);
            this.tabPageMain.Controls.Add(this.pickCreateDecreeId);
            this.tabPageMain.Controls.Add(this.checkPutShortNameToCert);
            this.tabPageMain.Controls.Add(this.pickHead);
            this.tabPageMain.Controls.Add(this.pickOrganization);
            this.tabPageMain.Controls.Add(this.pickParentOU);
            this.tabPageMain.Controls.Add(this.valFullName);
            this.tabPageMain.Controls.Add(this.valShortName);
            this.tabPageMain.Controls.Add(this.edtFullName);
            this.tabPageMain.Controls.Add(this.labelFullName);
            this.tabPageMain.Controls.Add(this.labelHead);
            this.tabPageMain.Controls.Add(this.labelCreateDecreeId);
            this.tabPageMain.Controls.Add(this.edtShortName);
            this.tabPageMain.Controls.Add(this.labelShortName);
            this.tabPageMain.Controls.Add(this.labelParentOU);
            this.tabPageMain.Controls.Add(this.labelOrganization);
            this.tabPageMain.Name = "tabPageMain";
            this.tabPageMain.UseVisualStyleBackColor = true;
            // 
            // checkEgrpou
            // 
            resources.ApplyResources(this.checkEgrpou, "checkEgrpou");
            this.checkEgrpou.AutoCheck = false;
            this.checkEgrpou.Name = "checkEgrpou";
            this.checkEgrpou.UseVisualStyleBackColor = true;
            this.checkEgrpou.CheckedChanged += new System.EventHandler(this.chkEgrpou_CheckedChanged);
            this.checkEgrpou.Click += new System.EventHandler(this.chkEgrpou_Click);
            // 
            // edtEdrpou
            // 
            resources.ApplyResources(this.edtEdrpou, "edtEdrpou");
            this.edtEdrpou.Name = "edtEdrpou";
            this.edtEdrpou.ResetOnSpace = false;
            // 
            // pickAddressControl
            // 
            resources.ApplyResources(this.pickAddressControl, "pickAddressControl");
            this.pickAddressControl.AddressLocalityCatalog = null;
            this.pickAddressControl.ApartmentType = BaseLib.PickEntityControls.ApartmentLabelType.Office;
            this.pickAddressControl.IsAllowNotEnter = true;
            this.pickAddressControl.Name = "pickAddressControl";
            // 
            // validatorEdrpou
            // 
            resources.ApplyResources(this.validatorEdrpou, "validatorEdrpou");
            this.validatorEdrpou.ErrorMessage = null;
            this.validatorEdrpou.MessageContainer = null;
            this.validatorEdrpou.Name = "validatorEdrpou";
            this.validatorEdrpou.Style = Validator.ValidatorStyle.ControlPainting;
            this.validatorEdrpou.TabStop = false;
            this.validatorEdrpou.ValidateControl = this.edtEdrpou;
            // 
            // pickCreateDecreeId
            // 
            resources.ApplyResources(this.pickCreateDecreeId, "pickCreateDecreeId");
            this.pickCreateDecreeId.DisplayText = "";
            this.pickCreateDecreeId.IsRequired = false;
            this.pickCreateDecreeId.Name = "pickCreateDecreeId";
            this.pickCreateDecreeId.ItemSelectionChanged += new System.EventHandler(this.edtCreateDecreeId_ItemSelectionChanged);
            // 
            // checkPutShortNameToCert
            // 
            resources.ApplyResources(this.checkPutShortNameToCert, "checkPutShortNameToCert");
            this.checkPutShortNameToCert.Name = "checkPutShortNameToCert";
            this.checkPutShortNameToCert.UseVisualStyleBackColor = true;
            // 
            // pickHead
            // 
            resources.ApplyResources(this.pickHead, "pickHead");
            this.pickHead.DisplayText = "";
            this.pickHead.FilterByOrganizationId = null;
            this.pickHead.IsRequired = false;
            this.pickHead.IsShowOnlyWithoutPkiEndEntity = false;
            this.pickHead.Name = "pickHead";
            this.pickHead.ItemSelectionChanged += new System.EventHandler(this.edtHeadId_ItemSelectionChanged);
            // 
            // pickOrganization
            // 
            resources.ApplyResources(this.pickOrganization, "pickOrganization");
            this.pickOrganization.DisplayText = "";
            this.pickOrganization.FilterMinOULevel = null;
            this.pickOrganization.Name = "pickOrganization";
            this.pickOrganization.SelectedOrganizationId = ((long)(0));
            this.pickOrganization.ItemSelectionChanged += new System.EventHandler(this.edtOrganization_ItemSelectionChanged);
            // 
            // pickParentOU
            // 
            resources.ApplyResources(this.pickParentOU, "pickParentOU");
            this.pickParentOU.DisplayText = "";
            this.pickParentOU.HideReorganizing = true;
            this.pickParentOU.MaxOULevel = null;
            this.pickParentOU.Name = "pickParentOU";
            this.pickParentOU.OrganizationFilter = null;
            this.pickParentOU.ItemSelectionChanged += new System.EventHandler(this.edtParentOU_ItemSelectionChanged);
            // 
            // valFullName
            // 
            resources.ApplyResources(this.valFullName, "valFullName");
            this.valFullName.AllowedLanguages = Validator.NameValidator.Language.None;
            this.valFullName.ErrorMessage = null;
            this.valFullName.MessageContainer = null;
            this.valFullName.Name = "valFullName";
            this.valFullName.Style = Validator.ValidatorStyle.ControlPainting;
            this.valFullName.TabStop = false;
            this.valFullName.ValidateControl = this.edtFullName;
            // 
            // edtFullName
            // 
            resources.ApplyResources(this.edtFullName, "edtFullName");
            this.edtFullName.BackColor = System.Drawing.SystemColors.Window;
            this.edtFullName.Name = "edtFullName";
            this.edtFullName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edtOrgUnitName_KeyPress);
            // 
            // valShortName
            // 
            resources.ApplyResources(this.valShortName, "valShortName");
            this.valShortName.AllowedLanguages = Validator.NameValidator.Language.None;
            this.valShortName.ErrorMessage = null;
            this.valShortName.MessageContainer = null;
            this.valShortName.Name = "valShortName";
            this.valShortName.Style = Validator.ValidatorStyle.ControlPainting;
            this.valShortName.TabStop = false;
            this.valShortName.ValidateControl = this.edtShortName;
            // 
            // edtShortName
            // 
            resources.ApplyResources(this.edtShortName, "edtShortName");
            this.edtShortName.Name = "edtShortName";
            this.edtShortName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edtOrgUnitName_KeyPress);
            // 
            // labelFullName
            // 
            resources.ApplyResources(this.labelFullName, "labelFullName");
            this.labelFullName.Name = "labelFullName";
            // 
            // labelHead
            // 
            resources.ApplyResources(this.labelHead, "labelHead");
            this.labelHead.Name = "labelHead";
            // 
            // labelCreateDecreeId
            // 
            resources.ApplyResources(this.labelCreateDecreeId, "labelCreateDecreeId");
            this.labelCreateDecreeId.Name = "labelCreateDecreeId";
            // 
            // labelShortName
            // 
            resources.ApplyResources(this.labelShortName, "labelShortName");
            this.labelShortName.Name = "labelShortName";
            // 
            // labelParentOU
            // 
            resources.ApplyResources(this.labelParentOU, "labelParentOU");
            this.labelParentOU.Name = "labelParentOU";
            // 
            // labelOrganization
            // 
            resources.ApplyResources(this.labelOrganization, "labelOrganization");
            this.labelOrganization.Name = "labelOrganization";
            // 
            // tabPageTerritory
            // 
            resources.ApplyResources(this.tabPageTerritory, "tabPageTerritory");
            this.tabPageTerritory.Controls.Add(this.pickReportingTerritory);
            this.tabPageTerritory.Controls.Add(this.labelReportingTerritory);
            this.tabPageTerritory.Controls.Add(this.chlistObservedTerritory);
            this.tabPageTerritory.Controls.Add(this.btnAddTerritory);
            this.tabPageTerritory.Controls.Add(this.labelObservedTerritoryList);
            this.tabPageTerritory.Name = "tabPageTerritory";
            this.tabPageTerritory.UseVisualStyleBackColor = true;
            // 
            // pickReportingTerritory
            // 
            resources.ApplyResources(this.pickReportingTerritory, "pickReportingTerritory");
            this.pickReportingTerritory.DisplayText = "";
            this.pickReportingTerritory.Name = "pickReportingTerritory";
            this.pickReportingTerritory.ItemSelectionChanged += new System.EventHandler(this.pickReportingTerritory_ItemSelectionChanged);
            // 
            // labelReportingTerritory
            // 
            resources.ApplyResources(this.labelReportingTerritory, "labelReportingTerritory");
            this.labelReportingTerritory.Name = "labelReportingTerritory";
            // 
            // chlistObservedTerritory
            // 
            resources.ApplyResources(this.chlistObservedTerritory, "chlistObservedTerritory");
            this.chlistObservedTerritory.FormattingEnabled = true;
            this.chlistObservedTerritory.Name = "chlistObservedTerritory";
            // 
            // btnAddTerritory
            // 
            resources.ApplyResources(this.btnAddTerritory, "btnAddTerritory");
            this.btnAddTerritory.Name = "btnAddTerritory";
            this.btnAddTerritory.UseVisualStyleBackColor = true;
            this.btnAddTerritory.Click += new System.EventHandler(this.buttonAddTerritory_Click);
            // 
            // labelObservedTerritoryList
            // 
            resources.ApplyResources(this.labelObservedTerritoryList, "labelObservedTerritoryList");
            this.labelObservedTerritoryList.Name = "labelObservedTerritoryList";
            // 
            // tabPageExtra
            // 
            resources.ApplyResources(this.tabPageExtra, "tabPageExtra");
            this.tabPageExtra.Controls.Add(this.btnAddRAOffice);
            this.tabPageExtra.Controls.Add(this.chlistRAOffice);
            this.tabPageExtra.Controls.Add(this.grboxZenrotraCode);
            this.tabPageExtra.Controls.Add(this.labelRAOffice);
            this.tabPageExtra.Name = "tabPageExtra";
            this.tabPageExtra.UseVisualStyleBackColor = true;
            // 
            // btnAddRAOffice
            // 
            resources.ApplyResources(this.btnAddRAOffice, "btnAddRAOffice");
            this.btnAddRAOffice.Name = "btnAddRAOffice";
            this.btnAddRAOffice.UseVisualStyleBackColor = true;
            this.btnAddRAOffice.Click += new System.EventHandler(this.buttonAddRAOffice_Click);
            // 
            // chlistRAOffice
            // 
            resources.ApplyResources(this.chlistRAOffice, "chlistRAOffice");
            this.chlistRAOffice.FormattingEnabled = true;
            this.chlistRAOffice.Name = "chlistRAOffice";
            // 
            // grboxZenrotraCode
            // 
            resources.ApplyResources(this.grboxZenrotraCode, "grboxZenrotraCode");
            this.grboxZenrotraCode.Controls.Add(this.checkIsReorganizing);
            this.grboxZenrotraCode.Controls.Add(this.checkIsSubDivision);
            this.grboxZenrotraCode.Controls.Add(this.comboOrgSubType);
            this.grboxZenrotraCode.Controls.Add(this.labelOrgSubType);
            this.grboxZenrotraCode.Controls.Add(this.labelZenrotraCodeObligatory);
            this.grboxZenrotraCode.Controls.Add(this.edtInsideParentNum);
            this.grboxZenrotraCode.Controls.Add(this.edtZenrotraDistrict);
            this.grboxZenrotraCode.Controls.Add(this.edtZenrotraProvince);
            this.grboxZenrotraCode.Controls.Add(this.edtZenrotraOrgNum);
            this.grboxZenrotraCode.Controls.Add(this.labelZenrotraCode);
            this.grboxZenrotraCode.Controls.Add(this.labelLevel);
            this.grboxZenrotraCode.Controls.Add(this.edtLevel);
            this.grboxZenrotraCode.Controls.Add(this.labelInsideParentNum);
            this.grboxZenrotraCode.Name = "grboxZenrotraCode";
            this.grboxZenrotraCode.TabStop = false;
            // 
            // checkIsReorganizing
            // 
            resources.ApplyResources(this.checkIsReorganizing, "checkIsReorganizing");
            this.checkIsReorganizing.Name = "checkIsReorganizing";
            this.checkIsReorganizing.UseVisualStyleBackColor = true;
            // 
            // checkIsSubDivision
            // 
            resources.ApplyResources(this.checkIsSubDivision, "checkIsSubDivision");
            this.checkIsSubDivision.AutoCheck = false;
            this.checkIsSubDivision.Name = "checkIsSubDivision";
            this.checkIsSubDivision.UseVisualStyleBackColor = true;
            this.checkIsSubDivision.CheckedChanged += new System.EventHandler(this.checkIsSubDivision_CheckedChanged);
            this.checkIsSubDivision.Click += new System.EventHandler(this.checkIsSubDivision_Click);
            // 
            // comboOrgSubType
            // 
            resources.ApplyResources(this.comboOrgSubType, "comboOrgSubType");
            this.comboOrgSubType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboOrgSubType.FormattingEnabled = true;
            this.comboOrgSubType.Name = "comboOrgSubType";
            // 
            // labelOrgSubType
            // 
            resources.ApplyResources(this.labelOrgSubType, "labelOrgSubType");
            this.labelOrgSubType.Name = "labelOrgSubType";
            // 
            // labelZenrotraCodeObligatory
            // 
            resources.ApplyResources(this.labelZenrotraCodeObligatory, "labelZenrotraCodeObligatory");
            this.labelZenrotraCodeObligatory.Name = "labelZenrotraCodeObligatory";
            // 
            // edtInsideParentNum
            // 
            resources.ApplyResources(this.edtInsideParentNum, "edtInsideParentNum");
            this.edtInsideParentNum.Name = "edtInsideParentNum";
            this.edtInsideParentNum.ReadOnly = true;
            // 
            // edtZenrotraDistrict
            // 
            resources.ApplyResources(this.edtZenrotraDistrict, "edtZenrotraDistrict");
            this.edtZenrotraDistrict.Name = "edtZenrotraDistrict";
            // 
            // edtZenrotraProvince
            // 
            resources.ApplyResources(this.edtZenrotraProvince, "edtZenrotraProvince");
            this.edtZenrotraProvince.Name = "edtZenrotraProvince";
            // 
            // edtZenrotraOrgNum
            // 
            resources.ApplyResources(this.edtZenrotraOrgNum, "edtZenrotraOrgNum");
            this.edtZenrotraOrgNum.Name = "edtZenrotraOrgNum";
            this.edtZenrotraOrgNum.ReadOnly = true;
            this.edtZenrotraOrgNum.TextChanged += new System.EventHandler(this.edtZenrotraOrgNum_TextChanged);
            // 
            // labelZenrotraCode
            // 
            resources.ApplyResources(this.labelZenrotraCode, "labelZenrotraCode");
            this.labelZenrotraCode.Name = "labelZenrotraCode";
            // 
            // labelLevel
            // 
            resources.ApplyResources(this.labelLevel, "labelLevel");
            this.labelLevel.Name = "labelLevel";
            this.labelLevel.Click += new System.EventHandler(this.label2_Click);
            // 
            // edtLevel
            // 
            resources.ApplyResources(this.edtLevel, "edtLevel");
            this.edtLevel.Name = "edtLevel";
            this.edtLevel.ReadOnly = true;
            this.edtLevel.TextChanged += new System.EventHandler(this.edtLevel_TextChanged);
            // 
            // labelInsideParentNum
            // 
            resources.ApplyResources(this.labelInsideParentNum, "labelInsideParentNum");
            this.labelInsideParentNum.Name = "labelInsideParentNum";
            // 
            // labelRAOffice
            // 
            resources.ApplyResources(this.labelRAOffice, "labelRAOffice");
            this.labelRAOffice.Name = "labelRAOffice";
            // 
            // AddEditOrgUnitForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbcMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "AddEditOrgUnitForm";
            this.ShowInTaskbar = false;
            this.tbcMain.ResumeLayout(false);
            this.tabPageMain.ResumeLayout(false);
            this.tabPageMain.PerformLayout();
            this.tabPageTerritory.ResumeLayout(false);
            this.tabPageTerritory.PerformLayout();
            this.tabPageExtra.ResumeLayout(false);
            this.tabPageExtra.PerformLayout();
            this.grboxZenrotraCode.ResumeLayout(false);
            this.grboxZenrotraCode.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Wraps a sub-type so the combo shows its name through ToString, while the code reads the
        /// id through Item.
        /// </summary>
        private class OrgSubTypeItem
        {
            public OrgSubType Item { get; private set; }
            public OrgSubTypeItem(OrgSubType item)
            {
                Item = item;
            }
            public override string ToString()
            {
                return Item.OrgSubTypeName;
            }
        }

        private IContainer components;
        private TabControl tbcMain;
        private TabPage tabPageMain;
        private Label labelHead;
        private Label labelCreateDecreeId;
        private TextBox edtShortName;
        private Label labelShortName;
        private Label labelParentOU;
        private Label labelOrganization;
        private CheckBox checkPutShortNameToCert;
        private OrgNameValidator valShortName;
        private TextBox edtFullName;
        private Label labelFullName;
        private OrgNameValidator valFullName;
        private Label labelInsideParentNum;
        private Label labelLevel;
        private PickOfficialPersonControl pickHead;
        private PickOrganizationControl pickOrganization;
        private PickOrgUnitControl pickParentOU;
        private Label labelRAOffice;
        private PickOrgDecreeControl pickCreateDecreeId;
        private TabPage tabPageExtra;
        private BaseLib.PickEntityControls.PickAddressControl pickAddressControl;
        private TabPage tabPageTerritory;
        private CheckedListBox chlistObservedTerritory;
        private Button btnAddTerritory;
        private Label labelObservedTerritoryList;
        private GroupBox grboxZenrotraCode;
        private TextBox edtLevel;
        private Label labelZenrotraCode;
        private TextBox edtZenrotraDistrict;
        private TextBox edtZenrotraProvince;
        private TextBox edtZenrotraOrgNum;
        private TextBox edtInsideParentNum;
        private Button btnAddRAOffice;
        private CheckedListBox chlistRAOffice;
        private Label labelZenrotraCodeObligatory;
        private ComboBox comboOrgSubType;
        private Label labelOrgSubType;
        public CheckBox checkIsSubDivision;
        private MaskedTextBox edtEdrpou;
        private EdrpouValidator validatorEdrpou;
        private CheckBox checkEgrpou;
        private Label labelReportingTerritory;
        private BaseLib.PickEntityControls.PickLocalityControl pickReportingTerritory;

        public CheckBox checkIsReorganizing;
    }
}
