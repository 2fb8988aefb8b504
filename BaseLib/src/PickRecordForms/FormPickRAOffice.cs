/*
 * Declares a record-picking dialog for RAOffice records, listed through ViewRAOffice, with a
 * resource-supplied title.
 */
using BaseLib.Navigate;
using BaseLib.ViewControls;
using ModelLayer;

namespace BaseLib.PickRecordForms
{
    public class FormPickRAOffice : PickRecordForm<ViewRAOffice, RAOffice>
    {
        public FormPickRAOffice()
            : base(PickRecordRes.PickRAOfficeTitle)
        { }
    }
}
