/*
 * Helpers for a postal address that resolve its location reference and reset every field to a
 * default.
 */
using System.Threading.Tasks;
using ModelLayer;

namespace ProxyService.CRMWebService
{
  public static class ModelPostAddressExtensions
  {
    public static ValueTask<LocalityCatalogView> GetLocationIdValue(this ModelPostAddress entity)
    {
      // A LocationId of 0 is treated like null: no request is made and null is returned.
      if (entity.LocationId == null || entity.LocationId.Value == 0)
        return ValueTask.FromResult((LocalityCatalogView)null);
      return DataSetPager.Service.GetLocalityCatalogViewById(entity.LocationId.Value);
    }

    public static void ResetPostAddress(this ModelPostAddress entity)
    {
      // Text fields become empty strings while Bldg, Apartment and ZipCode become null, so code
      // reading them must handle both.
      entity.LocationId = null;
      entity.CountryId = 804 /* Украина */;
      entity.Province = "";
      entity.LocalityTypeId = (byte)LocalityTypeConst.CITY;
      entity.Locality = "";
      entity.District = "";
      entity.IsDistrictOfCity = false;
      entity.StreetTypeId = 0;
      entity.Street = "";
      entity.House = "";
      entity.Bldg = null;
      entity.Apartment = null;
      entity.ZipCode = null;
    }
  }
}
