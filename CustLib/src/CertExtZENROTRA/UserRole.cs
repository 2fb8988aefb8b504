/*
 * Abstract base for user-role structures that stores the structure version passed in by each
 * derived class.
 */
using System;

namespace CustLib.CertExtZENROTRA
{
    public abstract class UserRole : Org.BouncyCastle.Asn1.Asn1Encodable
    {
        protected int Version { get; private set; }

        public UserRole(int versiton)
        {
            Version = versiton;
        }
    }
}
