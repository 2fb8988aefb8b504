/*
 * Shows an organization from an OrganizationEditCtx for viewing, creating or editing. The
 * constructor sets which controls can be edited from the view mode, the edit mode and the
 * operator's supervisor flag. It binds both names to the entity, sets the code and level limits,
 * and loads the RA office and the head before filling their pickers. The selection handlers write
 * HeadId and RAOfficeId into the entity as the user picks. OnAcceptChanges checks the input, then
 * copies the code, level, address, cleaned names and office into the entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using AsyncOpLib;

using BaseLib.DbUtils;
using BaseLib.PickEntityControls;

using ProxyService;
using ProxyService.CRMWebService;
using ProxyService.EditContext;
using FlexiCRMService;

using ModelLayer;

using Validator;

namespace BaseLib.EntityDialogs
{
    public partial class AddEditOrganizationForm : History.HistoryForm
    {
        /// <summary>Контекст редактирования</summary>
        public OrganizationEditCtx EditCtx { get; private set; }

        public AddEditOrganizationForm(OrganizationEditCtx editCtx)
            : base(editCtx)
        {
            InitializeComponent();
            EditCtx = editCtx;
            var is_supervisor = VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor;
            bool is_allow_edit_raOffice = (is_supervisor && EditCtx.EditMode == ContextMode.Update);

            //задание диапазонов редактирования счетовых полей
            udAppOrgId.Minimum = int.MinValue;
            // The range is widened first because NumericUpDown throws when Value is set outside
            // Minimum..Maximum. The narrower sub-type range is applied only after the stored
            // OrgNum has been assigned.
            udAppOrgId.Maximum = int.MaxValue;

            if (IsView)
            {
                edtOrgShortName.ReadOnly = true;
                edtOrgFullName.ReadOnly = true;
                udAppOrgId.ReadOnly = true;
                // ReadOnly on a NumericUpDown only blocks typing, so a zero increment is what
                // keeps the arrow buttons from changing the value.
                udAppOrgId.Increment = 0;
                pickOfficialPersonControl1.ReadOnly = true;
                pickAddressControl.ReadOnly = true;
                edtRAOfficeId.ReadOnly = true;
                edtMaxOULevel.ReadOnly = true;
                edtMaxOULevel.Increment = 0;
                chkNullOffice.Enabled = false;
            }

            if (!is_allow_edit_raOffice)
                edtRAOfficeId.ReadOnly = true;

            if (EditCtx.EditMode == ContextMode.Update && !VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor)
                udAppOrgId.Enabled = false;

            pickOfficialPersonControl1.IsAllowClear = true;
            // The head picker works only in Update mode and lists only people filtered by this
            // organization's id.
            pickOfficialPersonControl1.Enabled = EditCtx.EditMode == ContextMode.Update;
            if (EditCtx.EditMode == ContextMode.Update)
                pickOfficialPersonControl1.FilterByOrganizationId = EditCtx.Entity.OrganizationId;

            // An empty OrgSubTypeList makes Min or Max throw here, so the form can't open without
            // sub-types.
            var appOrgIdMinValue = (short)CachedStorage.Instance.OrgSubTypeList.Min(subType => subType.OrgNum);
            var appOrgIdMaxValue = (short)CachedStorage.Instance.OrgSubTypeList.Max(subType => subType.OrgNum);

            BindHelper.AddBinding<Organization>(edtOrgShortName, editCtx.Entity, x => x.ShortName);
            BindHelper.AddBinding<Organization>(edtOrgFullName, editCtx.Entity, x => x.FullName);
            udAppOrgId.Value = EditCtx.Entity.OrgNum;
            // Raising Minimum above Value pulls Value up to match. With OrgNum 7 and sub-types
            // 1..5, Maximum 5 lowers the shown code to 5.
            udAppOrgId.Minimum = appOrgIdMinValue;
            udAppOrgId.Maximum = appOrgIdMaxValue;

            edtMaxOULevel.Maximum = 9;
            edtMaxOULevel.Minimum = 0;
            edtMaxOULevel.Value = editCtx.Entity.MaxOULevel;

            //редактирование реквизитов руководителя
            OfficialPerson head = null; // For anonymous functions
            RAOffice raOffice = null;

            // Both lookups run in parallel and write into the captured locals, which are read as
            // soon as Execute returns.
            SimpleAsync.Execute(
                () =>
                    ValueTaskUtil.RunInParallel(
                        async () =>
                        {
                            raOffice = await editCtx.Entity.GetRAOfficeIdValue();
                        },
                        async () =>
                        {
                            head = await editCtx.Entity.GetHeadIdValue();
                        }
                    )
                );

            edtRAOfficeId.SelectedItem = raOffice;
            chkNullOffice.Checked = (editCtx.Entity.RAOfficeId == null);

            // The extra tab is detached, so its RA office controls are never shown.
            tabCtrlMain.TabPages.Remove(tabPageAdditional);

            // Outside Create mode this clears the office loaded just above, sets the entity's
            // RAOfficeId to null and locks both office controls.
            if (EditCtx.EditMode != ContextMode.Create)
            {
                edtRAOfficeId.SelectedItem = null;
                EditCtx.Entity.RAOfficeId = null;
                chkNullOffice.Checked = true;

                edtRAOfficeId.Enabled = false;
                chkNullOffice.Enabled = false;
            }

            pickOfficialPersonControl1.SelectedItem = head;

            //редактирование адреса
            pickAddressControl.AddBinding(editCtx.Entity);

            if (EditCtx.EditMode == ContextMode.Update)
            {
                if (EditCtx.Entity.OrganizationId != null)
                {
                    byte? maxOULevel = null;

                    SimpleAsync.Execute(
                        async () =>
                        {
                            // Raising Minimum to the level returned by the service also raises
                            // Value if the stored level is lower. With a stored level of 2 and a
                            // returned 4, the field shows 4.
                            maxOULevel = (byte?)await DataSetPager.Service.GetActualOrgMaxOULevel((EntityId)EditCtx.Entity.OrganizationId.Value);
                        }
                    );

                    if(maxOULevel != null)
                        edtMaxOULevel.Minimum = maxOULevel.Value;
                }
            }

            valFullName.LanguageFilter = CachedStorage.Instance.ConfigurationOptions.FilterLanguages;
            valShortName.LanguageFilter = CachedStorage.Instance.ConfigurationOptions.FilterLanguages;
        }


        private void AddressToEntity()
        {
            EditCtx.Entity.LocationId = pickAddressControl.AddressLocalityCatalog?.Id;
            EditCtx.Entity.CountryId = pickAddressControl.AddressCountry;
            EditCtx.Entity.LocalityTypeId = pickAddressControl.AddressLocalityType;
            EditCtx.Entity.StreetTypeId = pickAddressControl.AddressStreetType;
        }

        /// <summary>
        /// Returning false leaves the entity untouched, because every copy into it comes after both
        /// checks.
        /// </summary>
        protected override bool OnAcceptChanges()
        {
            if (!this.IsAllValid())
            {
                EntityDialogHelper.MsgInvalidData();

                return false;
            }

            // The entered code must equal one sub-type's OrgNum, not just lie within the range set
            // in the constructor.
            if (!CachedStorage.Instance.OrgSubTypeList.Any(subType => ((short)subType.OrgNum) == udAppOrgId.Value))
            {
                EntityDialogHelper.MsgInvalidData("Невірний Код організації");

                return false;
            }

            EditCtx.Entity.OrgNum = (int)udAppOrgId.Value;
            EditCtx.Entity.MaxOULevel = (byte)edtMaxOULevel.Value;

            AddressToEntity();
            // The bound names are cleaned with Util.FixName only on accept, after the user has
            // finished typing.
            EditCtx.Entity.FullName = Util.FixName(EditCtx.Entity.FullName);
            EditCtx.Entity.ShortName = Util.FixName(EditCtx.Entity.ShortName);

            // The checkbox decides over any picked office, so a checked box always saves a null
            // RAOfficeId.
            EditCtx.Entity.RAOfficeId = chkNullOffice.Checked ? null : edtRAOfficeId.SelectedItem?.RAOfficeId;

            return true;
        }

        private void pickOfficialPersonControl1_ItemSelectionChanged(object sender, EventArgs e)
        {
            if (pickOfficialPersonControl1.SelectedItem != null)
                EditCtx.Entity.HeadId = pickOfficialPersonControl1.SelectedItem.OfficialPersonId.Value;
            else
                EditCtx.Entity.HeadId = null;
        }

        /// <summary>
        /// Clearing the picker leaves the previous RAOfficeId in place, so the final value is
        /// settled only in OnAcceptChanges.
        /// </summary>
        private void edtRAOfficeId_ItemSelectionChanged(object sender, EventArgs e)
        {
            if (edtRAOfficeId.SelectedItem != null)
                EditCtx.Entity.RAOfficeId = edtRAOfficeId.SelectedItem.RAOfficeId.Value;
        }

        /// <summary>
        /// Both name boxes use this handler with the full-name validator's character rule. Control
        /// keys such as Backspace pass; any other rejected key beeps and is dropped.
        /// </summary>
        private void edtOrgName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!valFullName.IsAllowedCharacter(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                Util.MessageBeep(-1);
                e.Handled = true;
            }
        }

        private void chkNullOffice_CheckedChanged(object sender, EventArgs e)
        {
            edtRAOfficeId.Enabled = !chkNullOffice.Checked;
        }
    }
}
