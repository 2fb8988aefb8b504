namespace Validator;

/// <summary>
/// What a validator checks beyond its own rule, and how it shows an error. The first group are the
/// flags; the rest are the other names the dialogs use for them.
/// <para>
/// None switches the validator off: it is always valid and shows nothing. Otherwise an empty field
/// is an error when Require is set, or when the validator requires a value by its kind
/// (RequireFieldValidator and the person, organization and login name validators) and AllowEmpty
/// is not set; a non-empty field must satisfy the validator's rule. With no display flag the
/// error is shown as an icon.
/// </para>
/// </summary>
[Flags]
public enum ValidatorStyle
{
    /// <summary>Not validating: always valid, nothing shown.</summary>
    None = 0,
    /// <summary>An empty field is an error.</summary>
    Require = 0x01,
    /// <summary>An empty field is accepted even by a validator that requires a value by its kind.</summary>
    AllowEmpty = 0x02,
    /// <summary>An error icon in the validator's box, with the message as its tooltip.</summary>
    Icon = 0x04,
    /// <summary>A tick in the validator's box while the entered value is valid (an error icon otherwise).</summary>
    Tick = 0x08,
    /// <summary>The checked control's background is tinted while invalid.</summary>
    ControlPainting = 0x10,
    /// <summary>A red frame around the checked control while invalid.</summary>
    Border = 0x20,
    /// <summary>The message is written into MessageContainer (an icon when there is none).</summary>
    Text = 0x40,
    /// <summary>The message is the tooltip of the checked control while invalid.</summary>
    Hint = 0x80,

    /// <summary>The usual look: an icon; whether empty is allowed follows the validator's kind.</summary>
    Default = Icon,
    Show = Default,
    /// <summary>Required, shown every way.</summary>
    All = Require | Icon | Tick | ControlPainting | Border | Text | Hint,
    /// <summary>Empty accepted; a wrong value is shown by an icon.</summary>
    Optional = AllowEmpty | Icon,
    Required = Require,
    ICON = Icon,
    Image = Icon,
    Img = Icon,
    ExclamationMark = Icon,
    Cross = Icon,
    HINT = Hint,
    Hide = None,
    SilentStyle = None,
}
