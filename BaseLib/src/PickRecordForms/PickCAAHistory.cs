/*
 * Declares a record-picking dialog for CAActionsHistory entries shown through
 * ViewCAActionsHistory; the constructors differ only in whether a filter and the pick-and-close
 * flag are passed on to the base form.
 */
using BaseLib.Navigate;
using BaseLib.ViewControls;
using ModelLayer;

namespace BaseLib.PickRecordForms
{
    public class PickCAAHistory : PickRecordForm<ViewCAActionsHistory, CAActionsHistory>
    {
        public PickCAAHistory()
            : base(PickRecordRes.PickCAAHistoryTitle)
        { }

        public PickCAAHistory(BaseLib.FindFilters.FilterCAActionsHistory filter, bool enablePickAndClose)
            : base(PickRecordRes.PickCAAHistoryTitle, enablePickAndClose, filter)
        { }

        public PickCAAHistory(BaseLib.FindFilters.FilterCAActionsHistory filter)
            : base(PickRecordRes.PickCAAHistoryTitle, filter)
        { }
    }
}
