/*
 * Edit context for an OrgRoleFilter record: it maps the filter's own id onto RecordId and sends
 * the entity with its sign to UpdateOrgRoleFilter, leaving the rest of the edit flow to
 * EditContextBase.
 */
using ModelLayer;
using ModelSignProvider;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ProxyService.EditContext
{
    public class OrgRoleFilterEditCtx : EditContextBase<OrgRoleFilter>
    {
        public OrgRoleFilterEditCtx(OrgRoleFilter model, ContextMode editMode, IModelSignProvider signProvider, HistoryEntry historyEntry = null,
            IReadOnlyList<HistoryEntry> historyEntries = null) : base(model, editMode, signProvider, historyEntry, historyEntries)
        {
        }

        public override long RecordId
        {
            // The getter needs OrgRoleFilterId to be set, because .Value on a null id throws
            // InvalidOperationException.
            get => Entity.OrgRoleFilterId.Value;
            set =>Entity.OrgRoleFilterId = value;
        }

        protected override ValueTask<OrgRoleFilter> UpdateDataBaseInternal(EntitySign entitySign, long? exId = null)
        {
            return DataSetPager.Service.UpdateOrgRoleFilter(new FlexiCRMService.IFlexiCRMService.UpdateOrgRoleFilterRequest(entitySign, Entity));
        }
    }
}
