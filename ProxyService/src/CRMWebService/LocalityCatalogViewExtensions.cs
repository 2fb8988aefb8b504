/*
 * Builds a readable full name for a locality by fetching its path from the service and joining the
 * elements' display names.
 */
using System.Text;
using System.Threading.Tasks;
using ModelLayer;

namespace ProxyService.CRMWebService
{
  public static class LocalityCatalogViewExtensions
  {
    public static string FormatPathName(LocalityCatalogView[] pathElements)
    {
      StringBuilder sb = new StringBuilder();
      // Elements are written from last to first, so [A, B, C] gives "C > B > A"; an empty array
      // gives an empty string.
      for (int index = pathElements.Length - 1; index >= 0; index--)
      {
        sb.AppendFormat("{0}", pathElements[index].DisplayName);
        if (index > 0)
          sb.Append(" > ");
      }
      return sb.ToString();
    }
    public static ValueTask<LocalityCatalogView[]> GetPath(this LocalityCatalogView entity)
    {
      return DataSetPager.Service.GetLocalityCatalogPath(entity.Id);
    }
    public static async ValueTask<string> FormatFullName(this LocalityCatalogView entity)
    {
      return FormatPathName(await entity.GetPath().ConfigureAwait(false));
    }
  }
}
