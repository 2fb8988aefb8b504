/*
 * Edit context for an RAOffice record: it maps the office id onto RecordId and saves through
 * UpdateRAOffice.
 */
using ModelLayer;
using ModelSignProvider;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ProxyService.EditContext
{
    public class RAOfficeEditCtx : EditContextBase<RAOffice>
    {
        public RAOfficeEditCtx(RAOffice model, ContextMode editMode, IModelSignProvider signProvider, HistoryEntry historyEntry = null, IReadOnlyList<HistoryEntry> historyEntries=null) : base(model, editMode, signProvider, historyEntry, historyEntries)
        {
        }

        public override long RecordId
        {
            get => Entity.RAOfficeId.Value;
            // RAOfficeId is an int, so the long id from the base class is narrowed with a cast.
            set => Entity.RAOfficeId = (int)value;
        }

        protected override ValueTask<RAOffice> UpdateDataBaseInternal(EntitySign entitySign, long? exId = null)
        {
            return DataSetPager.Service.UpdateRAOffice(new FlexiCRMService.IFlexiCRMService.UpdateRAOfficeRequest(entitySign, Entity));
        }
    }
}
