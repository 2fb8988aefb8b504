/*
 * Defines a FilterBase subclass whose Initialize override supplies no find order fields.
 */
using BaseLib;
using ModelLayer;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace BaseLib.FindFilters
{
    public class FilterCertificateLink : FilterBase
    {
        public FilterCertificateLink()
        {
        }

        protected override FindOrderField[] Initialize()
        {
            // Returns an empty array, not null, so callers get zero fields.
            return new FindOrderField[]
            {
            };
        }
    }
}
