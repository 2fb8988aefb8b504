/*
 * A dialog that creates, views or edits an RAOffice entity held by an RAOfficeEditCtx. The
 * constructor makes every control read-only in view mode, sets the ID number's allowed range and
 * binds the text, check box and address controls to the entity. The ID number is not bound, so it
 * is loaded once here and written back by OnAcceptChanges. That method also copies the address
 * selection and normalizes the office name, but only after all validators pass.
 */
using System.Windows.Forms;
using BaseLib.DbUtils;
using ModelLayer;
using ProxyService;
using ProxyService.EditContext;
using Validator;
using BaseLib.ViewControls;

namespace BaseLib.EntityDialogs
{
    public partial class AddEditRAOfficeForm : History.HistoryForm
    {
        #region Properties

        public RAOfficeEditCtx EditCtx { get; private set; }

        protected override TabControl MainTabControl
        {
            get { return tabControl; }
        }

        #endregion

        #region Constructors

        public AddEditRAOfficeForm(RAOfficeEditCtx editCtx) : base(editCtx)
        {
            InitializeComponent();

            if (IsView)
            {
                edtName.ReadOnly = true;
                chboxOwnClientsOnly.Enabled = false;
                edtEmail.ReadOnly = true;
                edtPhone1.ReadOnly = true;
                edtPhone2.ReadOnly = true;
                edtAddress.ReadOnly = true;
                edtComment.ReadOnly = true;
                numUpDnIDNumber.ReadOnly = true;
            }

            EditCtx = editCtx;
            valName.LanguageFilter = BaseLib.DbUtils.CachedStorage.Instance.ConfigurationOptions.FilterLanguages;
            // Existing or viewed offices get a minimum of 0 so that assigning their stored
            // IDNumber below cannot fall outside the range, since NumericUpDown throws on
            // out-of-range values. New offices must pick at least 1. The range has to be set
            // before Value is assigned.
            if (IsView || editCtx.Entity.RAOfficeId.HasValue)
            {
                numUpDnIDNumber.Minimum = 0;
                numUpDnIDNumber.Maximum = int.MaxValue;
            }
            else
            {
                numUpDnIDNumber.Minimum = 1;
                numUpDnIDNumber.Maximum = int.MaxValue;
            }

            BindHelper.AddBinding(edtComment, editCtx.Entity, (RAOffice x) => x.Comment);
            BindHelper.AddBinding(edtName, editCtx.Entity, (RAOffice x) => x.OfficeName);
            BindHelper.AddBinding(chboxOwnClientsOnly, editCtx.Entity, (RAOffice x) => x.OwnClientsOnly);
            BindHelper.AddBinding(edtEmail, editCtx.Entity, (RAOffice x) => x.Email);
            BindHelper.AddBinding(edtPhone1, editCtx.Entity, (RAOffice x) => x.Phone1);
            BindHelper.AddBinding(edtPhone2, editCtx.Entity, (RAOffice x) => x.Phone2);
            numUpDnIDNumber.Value = editCtx.Entity.IDNumber;
            edtAddress.AddBinding(editCtx.Entity);

            // The ID number can be changed only while creating a new office.
            numUpDnIDNumber.Enabled = editCtx.EditMode == ContextMode.New;

            EntityDialogHelper.TabPageBindingWorkaround(this);
        }

        #endregion

        protected override bool OnAcceptChanges()
        {
            // Returning false leaves the entity untouched by this method and keeps the dialog
            // open.
            if (!EntityDialogHelper.IsAllValid(this))
            {
                EntityDialogHelper.MsgInvalidData();
                return false;
            }
            // The cast from decimal stays in range because Maximum is int.MaxValue.
            EditCtx.Entity.IDNumber = (int) numUpDnIDNumber.Value;
            AddressToEntity();
            EditCtx.Entity.OfficeName = Util.FixName(EditCtx.Entity.OfficeName, false, true);

            return true;
        }

        #region Private methods

        private void AddressToEntity()
        {
            EditCtx.Entity.IsPostAddressFake = false;
            // LocationId becomes null when no locality has been picked.
            EditCtx.Entity.LocationId = edtAddress.AddressLocalityCatalog?.Id;
            EditCtx.Entity.CountryId = edtAddress.AddressCountry;
            EditCtx.Entity.LocalityTypeId = edtAddress.AddressLocalityType;
            EditCtx.Entity.StreetTypeId = edtAddress.AddressStreetType;
        }

        #endregion

        private void edtEmail_KeyPress(object sender, KeyPressEventArgs e)
        { // пробельные символы запрещены
            if (e.KeyChar == ' ')
            {
                e.Handled = true;
            }
        }

        private void edtName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as backspace pass through so editing keys keep working.
            // Other disallowed characters beep and are dropped.
            if (!valName.IsAllowedCharacter(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                Util.MessageBeep(-1);
                e.Handled = true;
            }
        }
    }
}
