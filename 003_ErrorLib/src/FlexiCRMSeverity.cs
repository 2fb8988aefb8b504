namespace ErrorLib;

/// <summary>
/// Error is 0, the default for an unset field. The dialog also treats any value it does not
/// recognise as Error.
/// </summary>
public enum FlexiCRMSeverity {
    Error = 0,
    Warning,
    Info,
}
