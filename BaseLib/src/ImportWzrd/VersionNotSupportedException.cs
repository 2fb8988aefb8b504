using System;

namespace BaseLib.ImportWzrd
{
    /// <summary>
    /// The personal data file is of a format version no import wizard reads; the caller knows the
    /// version and reports it.
    /// </summary>
    [Serializable]
    public class VersionNotSupportedException : Exception
    {
        public VersionNotSupportedException()
            : base(string.Format(ImportWzrdRes.MsgVersionNotSupportedFormat, "?"))
        {
        }
    }
}
