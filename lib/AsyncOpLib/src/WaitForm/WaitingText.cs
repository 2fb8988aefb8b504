namespace AsyncOpLib.WaitForm;

/// <summary>
/// The message a FormAsyncOp shows while its work runs.
/// </summary>
public enum WaitingText
{
    /// <summary>"Please wait".</summary>
    Waiting,
    /// <summary>"The request is being processed".</summary>
    InPrc,
}
