namespace FlexiCRMService;

/// <summary>
/// Comparison of a filter condition; the type argument of DataAccessLayer.FilterItem. No caller
/// names a member yet.
/// </summary>
public enum FltrOperation
{
}
