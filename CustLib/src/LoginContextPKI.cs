using System.Threading.Tasks;
using LogonLib;
using static ProxyService.DataSetPager;

namespace CustLib
{
    /// <summary>
    /// The session of an operator logged in with a key container of the crypto vendor's PKI.
    /// </summary>
    public class LoginContextPKI : LoginContext
    {
        /// <summary>
        /// Reads the versions of the server's database and service into DbVersion and WebVersion
        /// and throws <see cref="VersionNotMatchException"/> unless this client works with both
        /// (<see cref="CRMVersion"/>).
        /// </summary>
        public async ValueTask CheckServerVersion()
        {
            var (dbVersion, webVersion) = await Service.GetServerVersion();
            DbVersion = dbVersion;
            WebVersion = webVersion;
            if (!CRMVersion.checkCompatDbVer(dbVersion ?? "") || !CRMVersion.checkCompatWebVer(webVersion ?? ""))
                throw new VersionNotMatchException(dbVersion, webVersion);
        }
    }
}
