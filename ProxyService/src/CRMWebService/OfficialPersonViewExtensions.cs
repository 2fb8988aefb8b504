/*
 * Loads the full OfficialPerson behind a view row by its Id; a reply without a valid numeric id
 * yields null through WrapGetEntityById.
 */
using System.Threading.Tasks;
using ModelLayer;

namespace ProxyService.CRMWebService
{
  public static class OfficialPersonViewExtensions
  {
    public static async ValueTask<OfficialPerson> GetEntityById(this OfficialPersonView entity)
    {
      return (await DataSetPager.Service.GetOfficialPersonById(entity.Id)
        .ConfigureAwait(false)).WrapGetEntityById();
    }
  }
}
