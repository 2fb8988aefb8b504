/*
 * Picks a locality from the locality catalog form and displays its formatted full name, which is
 * computed asynchronously.
 */
using ModelLayer;
using ProxyService.CRMWebService;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BaseLib.PickEntityControls
{
    public class PickLocalityControl : PickModelControl<LocalityCatalogView>
    {
        public override bool ShowPickDialog(ref LocalityCatalogView selectedItem)
        {
            var form = new PickRecordForms.PickLocalityCatalog();
            // Passes the current selection in so the form can start from it.
            form.SelectedItem = selectedItem;
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                selectedItem = form.SelectedItem;
                return true;
            }
            return false;
        }

        public override ValueTask<string> EntityToDisplay(LocalityCatalogView entity)
        {
            return entity.FormatFullName();
        }
    }
}
