/*
 * Exception whose three-line message pairs the actual database and web service versions with the
 * versions CRMVersion expects.
 */
using System;

namespace CustLib
{
    public class VersionNotMatchException : Exception
    {
        /// <summary>
        /// Expected versions are read from CRMVersion at construction, so callers pass only the
        /// actual ones.
        /// </summary>
        public VersionNotMatchException(String dbVersion, String webVersion)
            :base(String.Format("The server version does not match the client version.\r\nDB version: {0}. Expected DB version:{1}.\r\nWeb service version: {2}. Expected web service version: {3}.", dbVersion, CRMVersion.getCompatDbVer(), webVersion, CRMVersion.getCompatWebVer()))
        {
        }
    }
}
