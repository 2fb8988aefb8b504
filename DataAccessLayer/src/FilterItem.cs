namespace DataAccessLayer;

/// <summary>
/// One condition of a search filter, whose comparison is given by TOperation (the service
/// contract's FlexiCRMService.FltrOperation). Only the type is referenced so far (a using alias in
/// BaseLib's FindFilters), so it carries no members yet.
/// </summary>
public class FilterItem<TOperation>
{
}
