/*
 * Adapts the generic model picker to physical persons: the display text is the formatted name, and
 * picking opens a search form filtered by the operator flag.
 */
using ModelLayer;
using System.Threading.Tasks;
using ProxyService.CRMWebService;
using System.ComponentModel;
using PickPhysicalPerson = BaseLib.PickRecordForms.PickPhysicalPerson;

namespace BaseLib.PickEntityControls
{
    public class PickPhysicalPersonControl : PickModelControl<PhysicalPerson>
    {
        [Browsable(true)]
        [DefaultValue(false)]
        public bool IsShowNotOperatorsOnly { get; set; }

        public override ValueTask<string> EntityToDisplay(PhysicalPerson entity)
        {
            // The name is ready at once, so a completed ValueTask is returned and the base class's
            // await continues without waiting.
            return ValueTask.FromResult(entity.GetFormattedName());
        }

        public override bool ShowPickDialog(ref PhysicalPerson selectedItem)
        {
            // The operator flag is copied into the search filter every time the dialog opens.
            PickPhysicalPerson form = new PickPhysicalPerson(new FindFilters.FilterPhysicalPerson() { IsShowNotOperatorsOnly = IsShowNotOperatorsOnly});
            if (form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                // The form's selection is passed back as it is, and the base class then hands it
                // to MsgOnNullEntity.
                selectedItem = form.SelectedItem;
                return true;
            }
            else
                return false;
        }
    }
}
