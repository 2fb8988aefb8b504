/*
 * Parameterless exception with no message of its own, relying on Exception's defaults.
 */
using System;

namespace CustLib
{
    public class InvalidCertTypeException : Exception
    {
        public InvalidCertTypeException()
        {
        }
    }
}
