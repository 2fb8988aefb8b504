namespace FlexiCRMService;

/// <summary>
/// Kind of settlement stored as a person's locality type id; the values are the ids of the
/// locality type lookup (ProxyService.CRMWebService.LocalityTypeConst: CITY = 1, VILLAGE = 4).
/// </summary>
public enum LocalityCatalogType : byte
{
    City = 1,
    Village = 4,
}
