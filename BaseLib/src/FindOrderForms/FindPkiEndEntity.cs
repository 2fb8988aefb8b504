/*
 * Edits a copy of the caller's PKI end-entity filter: the constructor clones the filter, fills the
 * state and type combos from cached lookup lists, and binds text boxes, combos, pick controls and
 * sort-order buttons to the copy's search and order properties. While the dialog is open, combo
 * selections are pushed into the filter as they change, and OK copies three values from control
 * text before closing with DialogResult.OK. The caller reads the result through CurrentFilter.
 */
using System;
using System.Windows.Forms;

using BaseLib.FindFilters;

namespace BaseLib.FindOrderForms
{
    public partial class FindPkiEndEntity : BaseFindOrderForm
    {
        public FilterPKIEndEntity CurrentFilter { get; private set; }

        public FindPkiEndEntity(FilterPKIEndEntity filter)
        {
            InitializeComponent();

            CurrentFilter = filter.Clone() as FilterPKIEndEntity;

            //Записи в комбобоксы
            edtState.Items.Add(String.Empty);
            foreach (ModelLayer.PkiEndEntityState c in BaseLib.DbUtils.CachedStorage.Instance.PkiEndEntityState)
            {
                edtState.Items.Add(c.ShortName);
            }
            // Both combos use DropDownList style and cannot be typed into, so this leading empty
            // entry is the only way to choose "no type". The same applies to the empty state entry
            // added above the state loop.
            edtType.Items.Add(String.Empty);
            foreach (ModelLayer.EndEntityType c in BaseLib.DbUtils.CachedStorage.Instance.EndEntityType)
            {
                edtType.Items.Add(c.ShortName);
            }

            //Привязать источники данных
            edtType.AddBinding(CurrentFilter, x => x.SearchByEntityTypeName);
            edtRegNum.AddBinding(CurrentFilter, x => x.RegistryNumSearchString);
            edtState.AddBinding(CurrentFilter, x => x.SearchByEntityStateName);
            edtPhysicalPerson.AddBinding(CurrentFilter, x => x.SearchByPhysicFullName);
            edtVTokenOwnerUid.AddBinding(CurrentFilter, x => x.SearchByVTokenOwnerUid);

            //Подсортировка
            ordType.AddBinding(CurrentFilter, x => x.OrderByEntityTypeName);
            ordName.AddBinding(CurrentFilter, x => x.OrderByPhysicFullName);
            ordState.AddBinding(CurrentFilter, x => x.OrderByEntityStateName);
            ordID.AddBinding(CurrentFilter, x => x.OrderById);
            ordUpdated.AddBinding(CurrentFilter, x => x.OrderByUpdated);
            ordCreated.AddBinding(CurrentFilter, x => x.OrderByCreated);
            ordOrganizaion.AddBinding(CurrentFilter, x => x.OrderByOrganizationName);
            ordOrgUnit.AddBinding(CurrentFilter, x => x.OrderByOrgUnitName);
            ordPosition.AddBinding(CurrentFilter, x => x.OrderByOrgPositionName);
            ordRole.AddBinding(CurrentFilter, x => x.OrderByOfficialRoleName);
            ordRegNum.AddBinding(CurrentFilter, x => x.OrderByRegistryNum);
            ordVTokenOwnerUid.AddBinding(CurrentFilter, x => x.OrderByVTokenOwnerUid);
            //UI специфичное
            EntityDialogs.EntityDialogHelper.SetNumberOnlyTextBox(edtId);
            edtId.AddBinding(CurrentFilter, x => x.IdSearchString);

            //Привязать UI на поиск по OP
            findByOP.edtOrganization.AddBinding(CurrentFilter, x => x.SearchByOrganizationName);
            findByOP.edtOrgUnitName.AddBinding(CurrentFilter, x => x.SearchByOrgUnitName);
            findByOP.edtPositionName.AddBinding(CurrentFilter, x => x.SearchByOrgPositionName);
            findByOP.edtRole.AddBinding(CurrentFilter, x => x.SearchByOfficialRoleName);


            FindOrderHelper.RegisterResetHandler(buttonReset);

            CurrentFilter.DisableUnchangableControls(this);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Reading Text here makes the filter hold exactly what these controls show when OK is
            // pressed, whatever the bindings have written so far.
            CurrentFilter.SearchByEntityStateName = edtState.Text;
            CurrentFilter.SearchByOfficialRoleName = findByOP.edtRole.Text; //OP role event not fired when change text
            CurrentFilter.SearchByEntityTypeName = edtType.Text;
            // Setting DialogResult on a modally shown form closes it and returns this value from
            // ShowDialog.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void edtRegNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits, control keys such as Backspace, and spaces are let through. For
            // example, typing "a" is swallowed, while "12 34" can be entered.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != ' ') { e.Handled = true; }
        }

        private void combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            var c = (ComboBox)sender;
            // Forces each binding on the combo to write the new selection into the filter
            // immediately, instead of waiting for the binding's own update moment.
            foreach (Binding b in c.DataBindings)
            {
                b.WriteValue();
            }
        }
    }
}
