/*
 * Lets the user edit a clone of the CA action history filter and hands it back as CurrentFilter
 * after Find. The result text and both dates are bound to the clone directly. The action type,
 * serial number, reason code and end entity id are copied into their controls by hand and written
 * back only after buttonFind_Click has parsed them. Controls for properties the caller marked
 * unchangeable are disabled, and a locked end entity search is remembered so that Find and reset
 * keep it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BaseLib.DbUtils;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;
using ModelLayer;

namespace BaseLib.FindOrderForms
{
    /// <summary>
    /// Find dialog of the CA actions history (certificate requests, revocations, blocks). The list
    /// has no sortable columns, so the dialog only searches.
    /// </summary>
    public class FindCAActionHistory : BaseFindOrderForm
    {
        private ComboBox edtCertActionType;
        private CheckBox isReasonEnabled;
        private TextBox edtReason;
        private TextBox edtCertSerialNum;
        private TextBox edtActionResult;
        private CheckBox isPkiEndEntityEnabled;
        private TextBox edtPkiEndEntityId;
        private CheckBox isRequestedEnabled;
        private DateTimePicker edtRequested;
        private CheckBox isExecutedEnabled;
        private DateTimePicker edtExecuted;
        private Button buttonReset;
        private Button buttonFind;
        private Button buttonCancel;
        /// <summary>
        /// The end entity search as the caller locked it, or null when it may be changed.
        /// </summary>
        private (bool IsSearch, long Id)? _lockedPkiEndEntity;

        /// <summary>
        /// A clone of the list's filter, returned to the caller after OK.
        /// </summary>
        public FilterCAActionsHistory CurrentFilter { get; private set; }

        public FindCAActionHistory(FilterCAActionsHistory filter)
        {
            InitializeComponent();

            // The dialog works on a copy, so the caller's filter changes only if the caller takes
            // CurrentFilter after OK.
            CurrentFilter = filter.Clone() as FilterCAActionsHistory;

            // The empty first item stands for any action type; when it is selected, Find switches
            // the type search off.
            edtCertActionType.Items.Add(string.Empty);
            foreach (var actionType in CachedStorage.Instance.CertActionTypeList)
            {
                edtCertActionType.Items.Add(new CertActionTypeItem(actionType));
            }
            // A type that is searched but missing from the list gives null here, and the check
            // below then falls back to the empty item.
            edtCertActionType.SelectedItem = CurrentFilter.IsSearchByCertActionTypeId
                ? edtCertActionType.Items.OfType<CertActionTypeItem>().FirstOrDefault(item => item.ActionType.CertActionTypeId == CurrentFilter.SearchByCertActionTypeId)
                : null;
            if (edtCertActionType.SelectedIndex < 0)
                edtCertActionType.SelectedIndex = 0;

            // The numbers without a text property of their own are switched by their IsSearchBy
            // flag (so a locked search also locks its check box) and read back on OK.
            EntityDialogHelper.SetNumberOnlyTextBox(edtReason);
            EntityDialogHelper.SetNumberOnlyTextBox(edtPkiEndEntityId);
            BindHelper.AddBinding(isReasonEnabled, CurrentFilter, x => x.IsSearchByCertActionReasonId);
            BindHelper.AddBinding(isPkiEndEntityEnabled, CurrentFilter, x => x.IsSearchByPkiEndEntityId);
            // The text boxes show the value only when its search is on, so a switched-off search
            // shows an empty box.
            edtReason.Text = CurrentFilter.IsSearchByCertActionReasonId ? CurrentFilter.SearchByCertActionReasonId.ToString() : string.Empty;
            edtPkiEndEntityId.Text = CurrentFilter.IsSearchByPkiEndEntityId ? CurrentFilter.SearchByPkiEndEntityId.ToString() : string.Empty;
            // The serial is shown as hex digits; a null serial leaves the box empty.
            edtCertSerialNum.Text = FormatSerial(CurrentFilter.SearchByCertSerialNum);

            BindHelper.AddBinding(edtActionResult, CurrentFilter, x => x.SearchByActionResultString);
            BindHelper.AddBinding(edtRequested, CurrentFilter, x => x.SearchByRequestedWoTime);
            BindHelper.AddBinding(isRequestedEnabled, CurrentFilter, x => x.IsSearchByRequestedWoTime);
            BindHelper.AddBinding(edtExecuted, CurrentFilter, x => x.SearchByExecutedWoTime);
            BindHelper.AddBinding(isExecutedEnabled, CurrentFilter, x => x.IsSearchByExecutedWoTime);

            // Each value control starts enabled only when its switch is checked.
            edtReason.Enabled = isReasonEnabled.Checked;
            edtPkiEndEntityId.Enabled = isPkiEndEntityEnabled.Checked;
            edtRequested.Enabled = isRequestedEnabled.Checked;
            edtExecuted.Enabled = isExecutedEnabled.Checked;

            FindOrderHelper.RegisterResetHandler(buttonReset);
            // Clears the controls that have no binding. The reason and end entity boxes are left
            // alone when their switch is disabled, so locked values stay.
            buttonReset.Click += (_, _) =>
            {
                edtCertActionType.SelectedIndex = 0;
                edtCertSerialNum.Text = string.Empty;
                if (isReasonEnabled.Enabled)
                    edtReason.Text = string.Empty;
                if (isPkiEndEntityEnabled.Enabled)
                    edtPkiEndEntityId.Text = string.Empty;
            };

            // The history of one end entity (opened from its card) keeps that entity fixed.
            CurrentFilter.DisableUnchangableControls(this);
            // A disabled switch means DisableUnchangableControls found the end entity search
            // locked.
            if (!isPkiEndEntityEnabled.Enabled)
            {
                edtPkiEndEntityId.Enabled = false;
                // The shared reset clears every bound control, locked or not, so the locked
                // search is kept here and put back.
                _lockedPkiEndEntity = (CurrentFilter.IsSearchByPkiEndEntityId, CurrentFilter.SearchByPkiEndEntityId);
                // Only the switch is restored on reset; Find writes the stored id back itself.
                buttonReset.Click += (_, _) => isPkiEndEntityEnabled.Checked = _lockedPkiEndEntity.Value.IsSearch;
            }
            // A locked reason also keeps its text box disabled, whatever the switch shows.
            if (!isReasonEnabled.Enabled)
                edtReason.Enabled = false;
        }

        /// <summary>
        /// Hex digits of a serial number, most significant byte first, e.g. {0x0A, 0xFF} gives
        /// "0AFF".
        /// </summary>
        private static string FormatSerial(byte[] serial)
        {
            return serial == null ? string.Empty : string.Concat(serial.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// Parses hex digits, ignoring spaces, colons and dashes; an odd count gets a leading zero.
        /// Returns false when anything else is typed.
        /// </summary>
        private static bool TryParseSerial(string text, out byte[] serial)
        {
            serial = null;
            // Separators are dropped before the prefix check, so "0A:FF" becomes "0AFF" and gives
            // {0x0A, 0xFF}, and "ABC" is padded to "0ABC" and gives {0x0A, 0xBC}. Empty text
            // succeeds with a null serial, which means no serial search.
            var digits = new string((text ?? string.Empty).Where(c => !char.IsWhiteSpace(c) && c != ':' && c != '-').ToArray());
            if (digits.Length == 0)
                return true;
            // Text that is only "0x" leaves no digits and yields an empty array, which
            // FormatCondition treats like null.
            if (digits.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                digits = digits.Substring(2);
            if (digits.Length % 2 != 0)
                digits = "0" + digits;
            var bytes = new byte[digits.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                // Each pair of characters is one byte; a non-hex pair such as "G1" makes the whole
                // parse fail.
                if (!byte.TryParse(digits.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bytes[i]))
                    return false;
            }
            serial = bytes;
            return true;
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            // Input is checked before anything is written, in the order serial, reason, end
            // entity. The first bad field gets the message and the focus, and both the filter and
            // the dialog stay as they were.
            if (!TryParseSerial(edtCertSerialNum.Text, out var serial))
            {
                EntityDialogHelper.MsgInvalidData();
                edtCertSerialNum.Focus();
                return;
            }

            // The reason must fit a byte, 0 to 255, so "300" is rejected; with the switch off it
            // stays 0.
            byte reason = 0;
            if (isReasonEnabled.Checked && !byte.TryParse(edtReason.Text.Trim(), out reason))
            {
                EntityDialogHelper.MsgInvalidData();
                edtReason.Focus();
                return;
            }

            // Starting from the current id keeps the old value when the search is switched off. A
            // locked search is not parsed at all.
            long pkiEndEntityId = CurrentFilter.SearchByPkiEndEntityId;
            if (!_lockedPkiEndEntity.HasValue && isPkiEndEntityEnabled.Checked && !long.TryParse(edtPkiEndEntityId.Text.Trim(), out pkiEndEntityId))
            {
                EntityDialogHelper.MsgInvalidData();
                edtPkiEndEntityId.Focus();
                return;
            }

            if (edtCertActionType.SelectedItem is CertActionTypeItem actionType)
            {
                CurrentFilter.IsSearchByCertActionTypeId = true;
                CurrentFilter.SearchByCertActionTypeId = actionType.ActionType.CertActionTypeId;
            }
            else
            {
                CurrentFilter.IsSearchByCertActionTypeId = false;
            }

            // A null serial adds no condition to the WHERE text.
            CurrentFilter.SearchByCertSerialNum = serial;
            CurrentFilter.IsSearchByCertActionReasonId = isReasonEnabled.Checked;
            CurrentFilter.SearchByCertActionReasonId = reason;
            // The locked pair overrides whatever the bound switch holds now.
            if (_lockedPkiEndEntity.HasValue)
            {
                CurrentFilter.IsSearchByPkiEndEntityId = _lockedPkiEndEntity.Value.IsSearch;
                CurrentFilter.SearchByPkiEndEntityId = _lockedPkiEndEntity.Value.Id;
            }
            else
            {
                CurrentFilter.IsSearchByPkiEndEntityId = isPkiEndEntityEnabled.Checked;
                CurrentFilter.SearchByPkiEndEntityId = pkiEndEntityId;
            }
            // Setting DialogResult closes a dialog shown with ShowDialog and reports OK to the
            // caller.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// MaxLength 3 fits any byte reason code, and 19 fits every digit of a positive long, whose
        /// largest value is 9223372036854775807.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            var layout = new FindFormLayout(this);
            edtCertActionType = layout.AddField("Дія:", new ComboBox { Name = "edtCertActionType", DropDownStyle = ComboBoxStyle.DropDownList });
            edtCertSerialNum = layout.AddField("Серійний номер сертифіката (hex):", new TextBox { Name = "edtCertSerialNum" });
            edtActionResult = layout.AddField("Результат:", new TextBox { Name = "edtActionResult", MaxLength = 11 });
            edtReason = new TextBox { Name = "edtReason", MaxLength = 3 };
            isReasonEnabled = layout.AddSwitchedField("Код причини:", edtReason);
            edtPkiEndEntityId = new TextBox { Name = "edtPkiEndEntityId", MaxLength = 19 };
            isPkiEndEntityEnabled = layout.AddSwitchedField("ID суб'єкта ЕЦП:", edtPkiEndEntityId);
            edtRequested = new DateTimePicker { Name = "edtRequested" };
            isRequestedEnabled = layout.AddSwitchedField("Дата запиту:", edtRequested);
            edtExecuted = new DateTimePicker { Name = "edtExecuted" };
            isExecutedEnabled = layout.AddSwitchedField("Дата виконання:", edtExecuted);

            layout.Complete("Пошук в історії дій ЦС", out buttonReset, out buttonFind, out buttonCancel);
            buttonFind.Click += buttonFind_Click;
            buttonCancel.Click += buttonCancel_Click;
            Name = "FindCAActionHistory";
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// An action type in the list, shown by its name.
        /// </summary>
        private sealed class CertActionTypeItem
        {
            public CertActionTypeItem(CertActionType actionType)
            {
                ActionType = actionType;
            }

            public CertActionType ActionType { get; }

            /// <summary>
            /// The combo box shows each item by this text, the action type's name.
            /// </summary>
            public override string ToString() => ActionType.Name;
        }
    }
}
