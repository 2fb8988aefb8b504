/*
 * Displays a legal entity by its short name, but its pick dialog always reports that nothing was
 * picked.
 */
using ModelLayer;
using System.Threading.Tasks;

namespace BaseLib.PickEntityControls
{
    public class PickJuridicalPersonControl : PickModelControl<JuridicalPerson>
    {
        public override bool ShowPickDialog(ref JuridicalPerson selectedItem)
        {
            return false;
        }

        public override ValueTask<string> EntityToDisplay(JuridicalPerson entity)
        {
            return ValueTask.FromResult(entity.ShortName);
        }
    }
}
