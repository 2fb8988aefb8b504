using BaseLib.Navigate;
using BaseLib.ViewControls;
using ModelLayer;

namespace BaseLib.PickRecordForms
{
    /// <summary>
    /// Picker for operators, used when an e-signature subject is bound to an operator.
    /// </summary>
    public class PickOperator : PickRecordForm<ViewOperator, Operator>
    {
        public PickOperator()
            : base(ViewTabRes.TabTitleOperator)
        { }

        public PickOperator(BaseLib.FindFilters.FilterOperator filter)
            : base(ViewTabRes.TabTitleOperator, filter)
        { }
    }
}
