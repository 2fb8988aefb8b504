namespace ErrorLib;

/// <summary>
/// Error codes shared by many callers under a name of their own; each is one of FlexiCRMErrorCode,
/// so its message comes from ErrorMsgTable like any other code.
/// </summary>
public static class CommonErrors {
	/// <summary>"Operation is successfully completed".</summary>
	public const FlexiCRMErrorCode OperationCompleted = FlexiCRMErrorCode.InfoOperationSuccess;
}
