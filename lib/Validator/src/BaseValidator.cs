using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace Validator;

/// <summary>
/// The common part of the validators: a small control (16×16 as the dialogs lay it out) placed
/// beside the control it checks (ValidateControl). It re-checks on every change of that control
/// and shows the outcome as Style says; IsValid checks anew and refreshes the display.
/// A validator whose own Enabled is false is always valid.
/// </summary>
[ToolboxItem(false)]
public abstract class BaseValidator : Control, IValidator
{
    private static readonly Color ErrorBackColor = Color.FromArgb(255, 222, 222);

    private readonly ToolTip _toolTip = new();
    private Control _validateControl;
    private Control _borderHost;
    private ValidatorStyle _style = ValidatorStyle.Default;
    private Color? _savedBackColor;
    private Control _hintedControl;
    private string _shownText;
    private Mark _mark;
    private bool _showsBorder;
    private bool _ownEnabled = true;

    private enum Mark { None, Error, Tick }

    protected BaseValidator()
    {
        SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                 ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
        SetStyle(ControlStyles.Selectable, false);
        BackColor = Color.Transparent;
        TabStop = false;
        Size = new Size(16, 16);
    }

    /// <summary>The control whose value is checked.</summary>
    [DefaultValue(null)]
    public Control ValidateControl
    {
        get => _validateControl;
        set
        {
            if (_validateControl == value)
                return;
            ClearDisplay();
            if (_validateControl != null)
            {
                _validateControl.TextChanged -= ValidateControl_Changed;
                _validateControl.EnabledChanged -= ValidateControl_Changed;
                _validateControl.ParentChanged -= ValidateControl_ParentChanged;
                if (_validateControl is ComboBox oldCombo)
                    oldCombo.SelectedIndexChanged -= ValidateControl_Changed;
            }
            _validateControl = value;
            if (_validateControl != null)
            {
                _validateControl.TextChanged += ValidateControl_Changed;
                _validateControl.EnabledChanged += ValidateControl_Changed;
                _validateControl.ParentChanged += ValidateControl_ParentChanged;
                if (_validateControl is ComboBox combo)
                    combo.SelectedIndexChanged += ValidateControl_Changed;
            }
            AttachBorderHost();
            UpdateDisplay();
        }
    }

    /// <summary>The message shown for an error; when empty, the validator's own message is used.</summary>
    [DefaultValue(null)]
    public string ErrorMessage { get; set; }

    /// <summary>A control (e.g. a label) whose Text receives the message with Style Text.</summary>
    [DefaultValue(null)]
    public Control MessageContainer { get; set; }

    [DefaultValue(ValidatorStyle.Default)]
    public ValidatorStyle Style
    {
        get => _style;
        set
        {
            _style = value;
            UpdateDisplay();
        }
    }

    /// <summary>
    /// A validator switched off by its dialog (Enabled = false) is always valid. Only this
    /// validator's own setting counts: a parent that is disabled, e.g. the owner of a modal dialog,
    /// doesn't switch it off.
    /// </summary>
    public new bool Enabled
    {
        get => base.Enabled;
        set
        {
            _ownEnabled = value;
            base.Enabled = value;
            UpdateDisplay();
        }
    }

    /// <summary>Checks the current value and refreshes what is shown.</summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsValid
    {
        get
        {
            var valid = Evaluate(out var message, out var empty);
            ShowState(valid, empty, message);
            return valid;
        }
    }

    /// <summary>Whether an empty field is an error when Style says neither Require nor AllowEmpty.</summary>
    protected virtual bool RequiredByDefault => false;

    /// <summary>The message for a value that breaks the validator's rule.</summary>
    protected abstract string FormatMessage { get; }

    /// <summary>The validator's rule, applied to a non-empty value.</summary>
    protected abstract bool Check(Control control);

    /// <summary>Whether empty is an error under the current Style.</summary>
    protected bool IsRequired =>
        (_style & ValidatorStyle.Require) != 0 || (RequiredByDefault && (_style & ValidatorStyle.AllowEmpty) == 0);

    /// <summary>
    /// Nothing entered: no input position of a mask filled, no list item chosen and no text, or
    /// only white space.
    /// </summary>
    protected virtual bool IsEmpty(Control control) => control switch
    {
        MaskedTextBox { Mask.Length: > 0 } masked => masked.MaskedTextProvider is not { } provider || provider.AssignedEditPositionCount == 0,
        ComboBox combo => combo.SelectedIndex < 0 && string.IsNullOrWhiteSpace(combo.Text),
        _ => string.IsNullOrWhiteSpace(control.Text),
    };

    /// <summary>The value as shown, trimmed (for a mask: with its literals, without prompts).</summary>
    protected static string TextOf(Control control) => control switch
    {
        MaskedTextBox { Mask.Length: > 0 } masked when masked.MaskedTextProvider is { } provider => provider.ToString(false, true).Trim(),
        _ => (control.Text ?? "").Trim(),
    };

    /// <summary>The value without mask literals, prompts and spaces.</summary>
    protected static string RawTextOf(Control control)
    {
        var text = control switch
        {
            MaskedTextBox { Mask.Length: > 0 } masked when masked.MaskedTextProvider is { } provider => provider.ToString(false, false),
            _ => control.Text ?? "",
        };
        return new string(text.Where(c => !char.IsWhiteSpace(c)).ToArray());
    }

    /// <summary>Whether every required position of a mask is filled (true for controls without a mask).</summary>
    protected static bool IsMaskCompleted(Control control) =>
        control is not MaskedTextBox { Mask.Length: > 0 } masked || masked.MaskCompleted;

    private bool IsActive => _style != ValidatorStyle.None && _ownEnabled && _validateControl != null;

    private bool Evaluate(out string message, out bool empty)
    {
        message = null;
        empty = false;
        if (!IsActive)
            return true;
        empty = IsEmpty(_validateControl);
        if (empty)
        {
            if (!IsRequired)
                return true;
            message = string.IsNullOrEmpty(ErrorMessage) ? "Поле обов'язкове для заповнення" : ErrorMessage;
            return false;
        }
        if (Check(_validateControl))
            return true;
        message = string.IsNullOrEmpty(ErrorMessage) ? FormatMessage : ErrorMessage;
        return false;
    }

    private void UpdateDisplay()
    {
        var valid = Evaluate(out var message, out var empty);
        ShowState(valid, empty, message);
    }

    private void ShowState(bool valid, bool empty, string message)
    {
        if (!IsActive)
        {
            ClearDisplay();
            return;
        }

        var display = _style & (ValidatorStyle.Icon | ValidatorStyle.Tick | ValidatorStyle.ControlPainting |
                                ValidatorStyle.Border | ValidatorStyle.Text | ValidatorStyle.Hint);
        var textShown = (display & ValidatorStyle.Text) != 0 && MessageContainer != null;
        var iconShown = (display & (ValidatorStyle.Icon | ValidatorStyle.Tick)) != 0 ||
                        ((display & ValidatorStyle.Text) != 0 && MessageContainer == null) ||
                        display == 0;

        SetMark(!iconShown ? Mark.None
            : !valid ? Mark.Error
            : (display & ValidatorStyle.Tick) != 0 && !empty ? Mark.Tick
            : Mark.None);
        _toolTip.SetToolTip(this, valid ? null : message);

        SetBackColor((display & ValidatorStyle.ControlPainting) != 0 && !valid);
        SetBorder((display & ValidatorStyle.Border) != 0 && !valid);
        SetText(textShown ? (valid ? "" : message) : null);
        SetHint((display & ValidatorStyle.Hint) != 0 && !valid ? message : null);
    }

    private void ClearDisplay()
    {
        SetMark(Mark.None);
        _toolTip.SetToolTip(this, null);
        SetBackColor(false);
        SetBorder(false);
        SetText(null);
        SetHint(null);
    }

    private void SetMark(Mark mark)
    {
        if (_mark == mark)
            return;
        _mark = mark;
        Invalidate();
    }

    private void SetBackColor(bool tinted)
    {
        if (tinted && _savedBackColor == null && _validateControl != null)
        {
            _savedBackColor = _validateControl.BackColor;
            _validateControl.BackColor = ErrorBackColor;
        }
        else if (!tinted && _savedBackColor != null)
        {
            if (_validateControl != null)
                _validateControl.BackColor = _savedBackColor.Value;
            _savedBackColor = null;
        }
    }

    private void SetBorder(bool shown)
    {
        if (_showsBorder == shown)
            return;
        _showsBorder = shown;
        if (_borderHost != null && _validateControl != null)
            _borderHost.Invalidate(Rectangle.Inflate(_validateControl.Bounds, 3, 3));
    }

    /// <summary>null: the container is not ours to write (Style has no Text).</summary>
    private void SetText(string text)
    {
        if (text == null)
        {
            if (_shownText != null && MessageContainer != null && MessageContainer.Text == _shownText)
                MessageContainer.Text = "";
            _shownText = null;
            return;
        }
        if (MessageContainer != null)
            MessageContainer.Text = text;
        _shownText = text;
    }

    private void SetHint(string hint)
    {
        if (_hintedControl != null && (hint == null || _hintedControl != _validateControl))
        {
            _toolTip.SetToolTip(_hintedControl, null);
            _hintedControl = null;
        }
        if (hint != null && _validateControl != null)
        {
            _toolTip.SetToolTip(_validateControl, hint);
            _hintedControl = _validateControl;
        }
    }

    private void AttachBorderHost()
    {
        if (_borderHost != null)
            _borderHost.Paint -= BorderHost_Paint;
        _borderHost = _validateControl?.Parent;
        if (_borderHost != null)
            _borderHost.Paint += BorderHost_Paint;
    }

    private void BorderHost_Paint(object sender, PaintEventArgs e)
    {
        if (!_showsBorder || _validateControl == null || !_validateControl.Visible)
            return;
        var bounds = Rectangle.Inflate(_validateControl.Bounds, 1, 1);
        using var pen = new Pen(Color.Red, 1);
        e.Graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
    }

    private void ValidateControl_Changed(object sender, EventArgs e) => UpdateDisplay();

    private void ValidateControl_ParentChanged(object sender, EventArgs e)
    {
        AttachBorderHost();
        UpdateDisplay();
    }

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        UpdateDisplay();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (_mark == Mark.None)
            return;
        var g = e.Graphics;
        g.SmoothingMode = SmoothingMode.AntiAlias;
        var size = Math.Min(ClientSize.Width, ClientSize.Height) - 1;
        if (size < 4)
            return;
        var box = new RectangleF((ClientSize.Width - size) / 2f, (ClientSize.Height - size) / 2f, size, size);
        if (_mark == Mark.Error)
        {
            // A red disc with a white exclamation mark.
            using var disc = new SolidBrush(Color.FromArgb(215, 40, 40));
            g.FillEllipse(disc, box);
            using var white = new SolidBrush(Color.White);
            var cx = box.X + box.Width / 2f;
            var stroke = Math.Max(1.5f, size / 8f);
            g.FillRectangle(white, cx - stroke / 2f, box.Y + size * 0.2f, stroke, size * 0.38f);
            g.FillEllipse(white, cx - stroke / 2f - 0.25f, box.Y + size * 0.68f, stroke + 0.5f, stroke + 0.5f);
        }
        else
        {
            // A green tick.
            using var pen = new Pen(Color.FromArgb(30, 150, 50), Math.Max(2f, size / 6f)) { StartCap = LineCap.Round, EndCap = LineCap.Round };
            g.DrawLines(pen, new[]
            {
                new PointF(box.X + size * 0.15f, box.Y + size * 0.55f),
                new PointF(box.X + size * 0.42f, box.Y + size * 0.8f),
                new PointF(box.X + size * 0.85f, box.Y + size * 0.22f),
            });
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            ValidateControl = null;
            if (_borderHost != null)
                _borderHost.Paint -= BorderHost_Paint;
            _toolTip.Dispose();
        }
        base.Dispose(disposing);
    }
}
