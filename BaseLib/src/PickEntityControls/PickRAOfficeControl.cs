/*
 * Picks an RAOffice through a modal dialog, leaving the previous selection untouched on cancel,
 * and displays the office name directly with no lookups.
 */
using BaseLib.PickRecordForms;
using ModelLayer;

namespace BaseLib.PickEntityControls;

public class PickRAOfficeControl : PickModelControl<RAOffice>
{
    public override bool ShowPickDialog(ref RAOffice selectedItem)
    {
        FormPickRAOffice frm = new FormPickRAOffice();
        if (frm.ShowDialog(this) == DialogResult.OK)
        {
            selectedItem = frm.SelectedItem;
            return true;
        }

        return false;
    }

    public override ValueTask<string> EntityToDisplay(RAOffice entity)
    {
        return ValueTask.FromResult(entity.OfficeName);
    }
}
