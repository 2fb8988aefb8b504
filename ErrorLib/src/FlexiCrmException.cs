/*
 * Exception carrying a facility and an error code, whose message FormatMessage builds. It looks up
 * localized text under the error code's enum name, fills placeholders from param, and prefixes
 * both codes as numbers. When there is an inner exception, its message is appended on a new line.
 */
using System;

namespace ErrorLib
{
    /// <summary>
    /// System error name <-> error code class.
    /// </summary>
    public class FlexiCRMException : Exception
    {
        /// <summary>
        /// Build exception message.
        /// </summary>
        static public string FormatMessage( FlexiCRMFacilityCode facility,  FlexiCRMErrorCode errorCode, Exception inner, params object[] param) 
        {
            const string MSGFMT = "[{0}.{1}] {2}";
            const string MSGFMT_INNER = "[{0}.{1}] {2}\r\n{3}";
            var errorName = Enum.GetName(typeof(FlexiCRMErrorCode), errorCode); 
            string detail;

            //Locale
            try {
                // A blank lookup result, or any exception from lookup or formatting, leaves the
                // bare enum name as the detail; the text is formatted only when params are passed.
                detail = ErrorMsgTable.ResourceManager.GetString(errorName); 
                if (string.IsNullOrWhiteSpace(detail))
                    detail = errorName;
                else
                    if (param.Length > 0)
                        detail = string.Format(detail, param); 
            }
            catch (Exception) {
                detail = errorName;
            }

            if(inner != null)
                return string.Format(MSGFMT_INNER, (int)facility, (long)errorCode, detail, inner.Message);

            // Example: facility 2, code 15 with text "Wrong pin-code!" and no inner gives "[2.15]
            // Wrong pin-code!".
            return string.Format(MSGFMT, (int)facility, (long)errorCode, detail); 
        }

        /// <summary>
        /// Facility group - subsystem code.
        /// </summary>
        public FlexiCRMFacilityCode Facility { get; private set;}

        /// <summary>
        /// Error number.
        /// </summary>
        public FlexiCRMErrorCode ErrorCode { get; private set; }

        /// <summary>
        /// CTOR
        /// </summary>
        public FlexiCRMException(FlexiCRMFacilityCode facility, FlexiCRMErrorCode errorCode, Exception causeBy, params object[] param) : 
            base(
                    FlexiCRMException.FormatMessage(facility, errorCode, causeBy, param), 
                    causeBy
                ) 
        {
            Facility = facility;
            ErrorCode = errorCode;
        }
    }
}
