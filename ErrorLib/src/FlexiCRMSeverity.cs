namespace ErrorLib;

/// <summary>
/// Error is 0, the default for an unset field. The dialog also treats any value it does not
/// recognise as Error.
/// </summary>
public enum FlexiCRMSeverity {
    Error = 0,
    Warning,
    Info,

    // The names CustLib uses: a plain error, and one the user may retry after a warning.
    error = Error,
    Retry = Warning,

    // The names BaseLib uses: errors of every weight, warnings and information.
    SvError = Error,
    FatalError = Error,
    Fatal = Error,
    Critical = Error,
    Warn = Warning,
    SvWaning = Warning,
    Logic = Warning, // a user-level refusal, shown as a warning
    SvInfoLog = Info,
    Information = Info,
    LogAlways = Info,
}
