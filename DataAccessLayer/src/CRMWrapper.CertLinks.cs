using ModelLayer;
using System.Threading.Tasks;

namespace DataAccessLayer;

public partial class CRMWrapper
{
  /// <summary>
  /// The certificate link as it is now (no audit filter), as the signature check reads it.
  /// </summary>
  public Task<CertLink> GetCertLinkById(string SessionId, long Id)
  {
    return GetCertLinkById(SessionId, Id, null, null);
  }
}
