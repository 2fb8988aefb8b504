/*
 * Edit context for an OrgDecree record: it maps the decree's own id onto RecordId and sends the
 * entity with its sign to UpdateOrgDecree, leaving the rest of the edit flow to EditContextBase.
 */
using ModelLayer;
using ModelSignProvider;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ProxyService.EditContext
{
    public class OrgDecreeEditCtx : EditContextBase<OrgDecree>
    {
        public OrgDecreeEditCtx(OrgDecree model, ContextMode editMode, IModelSignProvider signProvider, HistoryEntry historyEntry = null
            , IReadOnlyList<HistoryEntry> historyEntries = null) : base(model, editMode, signProvider, historyEntry, historyEntries)
        {

        }

        public override long RecordId
        {
            // The getter needs OrgDecreeId to be set, because .Value on a null id throws
            // InvalidOperationException.
            get => Entity.OrgDecreeId.Value;
            set => Entity.OrgDecreeId = value;
        }

        protected override ValueTask<OrgDecree> UpdateDataBaseInternal(EntitySign entitySign, long? exId = null)
        {
            return DataSetPager.Service.UpdateOrgDecree(new FlexiCRMService.IFlexiCRMService.UpdateOrgDecreeRequest(entitySign, Entity));
        }
    }
}
