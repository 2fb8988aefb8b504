/*
 * Lets the user edit a physical-person search filter: the constructor binds each input and sort
 * control to a copy of the passed filter, so typing updates CurrentFilter directly, and the caller
 * reads CurrentFilter after the dialog closes with OK. Gender needs extra handling: besides its
 * binding, the combo's selection change sets or clears the filter's gender flag. The birth-date
 * picker is enabled only while its checkbox is ticked.
 */
using System;
using System.Windows.Forms;

using BaseLib.EntityDialogs;
using BaseLib.ListItems;
using BaseLib.FindFilters;
using BaseLib.ViewControls;

namespace BaseLib.FindOrderForms
{
    /// <summary>Форма пошуку фізичних персон.</summary>
    public partial class FormFindPhysicalPerson : BaseFindOrderForm
    {
        /// <summary>Критерії пошуку фізичних осіб.</summary>
        public FilterPhysicalPerson CurrentFilter { get; private set; }

        /// <summary>ctor.</summary>
        public FormFindPhysicalPerson(FilterPhysicalPerson filter)
        {
            InitializeComponent();

            // The bindings below write into this clone, not into the filter argument, so
            // CurrentFilter is where the edited criteria end up.
            CurrentFilter = filter.Clone() as FilterPhysicalPerson;

            // Passing null when gender search is off, and the stored value otherwise, makes the
            // combo open with the filter's current gender choice selected.
            ListItemGender.FillComboBox(edtGender, CurrentFilter.IsSearchByGender ? (bool?)CurrentFilter.SearchByGender : null);

            BindHelper.AddBinding(edtLastName, CurrentFilter, x => x.SearchByLastName);
            BindHelper.AddBinding(edtFirstName, CurrentFilter, x => x.SearchByFirstName);
            BindHelper.AddBinding(edtMiddleName, CurrentFilter, x => x.SearchByMiddleName);
            BindHelper.AddBinding(edtBirthDate, CurrentFilter, x => x.SearchByDateOfBirth);
            BindHelper.AddBinding(edtPassport, CurrentFilter, x => x.SearchByPassportSeriesNumber);
            BindHelper.AddBinding(edtDRFO, CurrentFilter, x => x.SearchByDRFO);
            BindHelper.AddBinding(IsSearchByBirthDate, CurrentFilter, x => x.IsSearchByDateOfBirth);
            BindHelper.AddBinding(edtGender, CurrentFilter, x => x.SearchByGenderString);
            BindHelper.AddBinding(edtUNZR, CurrentFilter, x => x.SearchByDemographicUniqueRecNo);
            BindHelper.AddBinding(edtPhoneHome, CurrentFilter, x => x.SearchByPhoneHome);
            BindHelper.AddBinding(edtPhoneMobile, CurrentFilter, x => x.SearchByPhoneMobile);

            BindHelper.AddBinding(ordLastName, CurrentFilter, x => x.OrderByLastName);
            BindHelper.AddBinding(ordFirstName, CurrentFilter, x => x.OrderByFirstName);
            BindHelper.AddBinding(ordMiddleName, CurrentFilter, x => x.OrderByMiddleName);
            BindHelper.AddBinding(ordGender, CurrentFilter, x => x.OrderByGender);
            BindHelper.AddBinding(ordPassport, CurrentFilter, x => x.OrderByPassportSeriesNumber);
            BindHelper.AddBinding(ordBirthDate, CurrentFilter, x => x.OrderByDateOfBirth);
            BindHelper.AddBinding(ordDRFO, CurrentFilter, x => x.OrderByDRFO);
            BindHelper.AddBinding(ordUNZR, CurrentFilter, x => x.OrderByDemographicUniqueRecNo);
            BindHelper.AddBinding(ordPhoneHome, CurrentFilter, x => x.OrderByPhoneHome);
            BindHelper.AddBinding(ordPhoneMobile, CurrentFilter, x => x.OrderByPhoneMobile);

            BindHelper.AddBinding(ordID, CurrentFilter, x => x.OrderById);
            BindHelper.AddBinding(ordUpdated, CurrentFilter, x => x.OrderByUpdated);
            BindHelper.AddBinding(ordCreated, CurrentFilter, x => x.OrderByCreated);

            EntityDialogHelper.SetNumberOnlyTextBox(edtId);
            BindHelper.AddBinding(edtId, CurrentFilter, x => x.IdSearchString);

            // Sets the picker's starting state here because the CheckedChanged handler only runs
            // on later changes, not for the value loaded through the binding.
            edtBirthDate.Enabled = IsSearchByBirthDate.Checked;

            FindOrderHelper.RegisterResetHandler(buttonReset);

            // Called last, with the whole form, so the filter can disable controls after all of
            // them are bound.
            CurrentFilter.DisableUnchangableControls(this);
        }


        private void buttonFind_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it and hands this result to the
            // caller.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }


        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }


        private void edtGender_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any other selected item, or no selection, switches gender filtering off in the else
            // branch, leaving SearchByGender as it was.
            if (edtGender.SelectedItem is ListItemGender)
            {
                ListItemGender item = edtGender.SelectedItem as ListItemGender;
                CurrentFilter.SearchByGender = item.AssignedItem;
                CurrentFilter.IsSearchByGender = true;
            }
            else
            {
                CurrentFilter.IsSearchByGender = false;
            }
        }


        private void IsSearchByBirthDate_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the picker editable only while birth-date search is ticked.
            edtBirthDate.Enabled = IsSearchByBirthDate.Checked;
        }
    }
}
