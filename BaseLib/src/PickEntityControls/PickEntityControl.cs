using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Validator;

namespace BaseLib.PickEntityControls
{
    /// <summary>
    /// Base of the record pickers: a text box showing the chosen record, a "..." button that opens
    /// the pick dialog and a clear button. PickModelControl&lt;T&gt; adds the record itself; this
    /// part holds the display text, the read-only and required states and their look.
    /// A required picker without a value is invalid (IValidator), and its text box is tinted.
    /// </summary>
    [DefaultProperty("DisplayText")]
    public class PickEntityControl : UserControl, IValidator
    {
        private static readonly Color InvalidBackColor = Color.FromArgb(255, 222, 222);

        protected TextBox textBoxDisplayName;
        private readonly Button _pickButton;
        private readonly ActionButton _clearButton;

        private bool _readOnly;
        private bool _isRequired;
        private bool _isAllowClear = true;
        private bool _allowManualEdit;
        private bool _isValueSet;

        public PickEntityControl()
        {
            SuspendLayout();

            textBoxDisplayName = new TextBox
            {
                Name = "textBoxDisplayName",
                ReadOnly = true,
                Dock = DockStyle.Fill,
                TabIndex = 0
            };
            textBoxDisplayName.TextChanged += TextBoxDisplayName_TextChanged;

            _pickButton = new Button
            {
                Name = "PickButton",
                Text = "...",
                Dock = DockStyle.Right,
                Width = 26,
                TabIndex = 1,
                UseVisualStyleBackColor = true
            };

            _clearButton = new ActionButton
            {
                Name = "ClearButton",
                Text = "X",
                Dock = DockStyle.Right,
                Width = 24,
                TabIndex = 2,
                UseVisualStyleBackColor = true
            };

            // Docked right in reverse order: the text box fills what the buttons leave.
            Controls.Add(textBoxDisplayName);
            Controls.Add(_pickButton);
            Controls.Add(_clearButton);

            Size = new Size(250, 23);
            MinimumSize = new Size(60, 20);
            ResumeLayout(false);

            UpdateButtons();
            SetValidationBackColor();
        }

        /// <summary>The button that opens the pick dialog.</summary>
        [Browsable(false)]
        public Button PickButton => _pickButton;

        /// <summary>The button that clears the choice.</summary>
        [Browsable(false)]
        public Button ClearButton => _clearButton;

        /// <summary>The text shown for the chosen record (typed by the user when AllowManualEdit).</summary>
        [Bindable(true)]
        [DefaultValue("")]
        public string DisplayText
        {
            get => textBoxDisplayName.Text;
            set => textBoxDisplayName.Text = value ?? string.Empty;
        }

        /// <summary>Raised when <see cref="DisplayText"/> changes (data binding listens to it).</summary>
        public event EventHandler DisplayTextChanged;

        /// <summary>The picker's text is the display text, so validators that read Text see it.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get => DisplayText;
            set => DisplayText = value;
        }

        /// <summary>Shows the choice without letting the user change it.</summary>
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get => _readOnly;
            set
            {
                _readOnly = value;
                UpdateButtons();
                UpdateEditStatus();
                // A derived picker's edit rule may not know about read-only; typing stays off.
                if (value)
                {
                    textBoxDisplayName.ReadOnly = true;
                    SetValidationBackColor();
                }
            }
        }

        /// <summary>A value must be chosen for the picker to be valid.</summary>
        [DefaultValue(false)]
        public bool IsRequired
        {
            get => _isRequired;
            set
            {
                _isRequired = value;
                SetValidationBackColor();
            }
        }

        /// <summary>Whether the clear button is shown.</summary>
        [DefaultValue(true)]
        public bool IsAllowClear
        {
            get => _isAllowClear;
            set
            {
                _isAllowClear = value;
                UpdateButtons();
            }
        }

        /// <summary>Whether the user may type the text instead of picking a record.</summary>
        [DefaultValue(false)]
        public bool AllowManualEdit
        {
            get => _allowManualEdit;
            set
            {
                _allowManualEdit = value;
                UpdateEditStatus();
            }
        }

        /// <summary>Valid when not required, or when a value is set (or typed, with AllowManualEdit).</summary>
        [Browsable(false)]
        public virtual bool IsValid =>
            !IsRequired || _isValueSet || (AllowManualEdit && !string.IsNullOrWhiteSpace(DisplayText));

        /// <summary>
        /// Empties the picker as the clear button does, also while the button is hidden or
        /// disabled (a find form's reset clears every field).
        /// </summary>
        public void Clear()
        {
            _clearButton.RaiseClick();
            DisplayText = string.Empty;
            SetValidationStatus(false);
        }

        /// <summary>Records whether a value is set and refreshes the look.</summary>
        protected void SetValidationStatus(bool isValueSet)
        {
            _isValueSet = isValueSet;
            SetValidationBackColor();
        }

        /// <summary>Tints the text box of an invalid picker; a read-only one looks like a label.</summary>
        protected void SetValidationBackColor()
        {
            if (!Enabled || ReadOnly)
                textBoxDisplayName.BackColor = SystemColors.Control;
            else if (!IsValid)
                textBoxDisplayName.BackColor = InvalidBackColor;
            else
                textBoxDisplayName.BackColor = textBoxDisplayName.ReadOnly ? SystemColors.Control : SystemColors.Window;
        }

        /// <summary>Whether the text box can be typed in; derived pickers refine it.</summary>
        protected virtual void UpdateEditStatus()
        {
            textBoxDisplayName.ReadOnly = ReadOnly || !AllowManualEdit;
            SetValidationBackColor();
        }

        private void UpdateButtons()
        {
            _pickButton.Enabled = !ReadOnly;
            _clearButton.Enabled = !ReadOnly;
            _clearButton.Visible = IsAllowClear;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            SetValidationBackColor();
        }

        private void TextBoxDisplayName_TextChanged(object sender, EventArgs e)
        {
            if (AllowManualEdit)
                SetValidationBackColor();
            DisplayTextChanged?.Invoke(this, EventArgs.Empty);
            OnTextChanged(EventArgs.Empty);
        }

        /// <summary>A button whose Click handlers can be run from code whatever its state.</summary>
        private sealed class ActionButton : Button
        {
            public void RaiseClick() => OnClick(EventArgs.Empty);
        }
    }
}
