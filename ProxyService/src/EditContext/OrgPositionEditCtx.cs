/*
 * Edit context for an OrgPosition record: it maps the position's own id onto RecordId and sends
 * the entity with its sign to UpdateOrgPosition, leaving the rest of the edit flow to
 * EditContextBase.
 */
using ModelLayer;
using ModelSignProvider;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ProxyService.EditContext
{
    public class OrgPositionEditCtx : EditContextBase<OrgPosition>
    {
        public OrgPositionEditCtx(OrgPosition model, ContextMode editMode, IModelSignProvider signProvider, HistoryEntry historyEntry = null
            , IReadOnlyList<HistoryEntry> historyEntries = null) : base(model, editMode, signProvider, historyEntry, historyEntries)
        {

        }

        public override long RecordId
        {
            // The getter needs OrgPositionId to be set, because .Value on a null id throws
            // InvalidOperationException.
            get => Entity.OrgPositionId.Value;
            set => Entity.OrgPositionId = value;
        }

        protected override ValueTask<OrgPosition> UpdateDataBaseInternal(EntitySign entitySign, long? exId = null)
        {
            return DataSetPager.Service.UpdateOrgPosition(new FlexiCRMService.IFlexiCRMService.UpdateOrgPositionRequest(entitySign, Entity));
        }
    }
}
