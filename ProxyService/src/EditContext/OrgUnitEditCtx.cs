/*
 * Edit context for an OrgUnit that notices when the unit is new or has moved to another parent. In
 * either case it passes the parent id to the base class as the extended id and takes the returned
 * ExId as the unit's InsideParentNum. RefreshContextInternal snapshots the parent id, and the
 * change test compares the current value against that snapshot.
 */
using ModelLayer;
using ModelSignProvider;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ProxyService.EditContext
{
    public class OrgUnitEditCtx : EditContextBase<OrgUnit>
    {
        public OrgUnitEditCtx(OrgUnit entity, ContextMode editMode, IModelSignProvider signProvider, HistoryEntry historyEntry = null,
            IReadOnlyList<HistoryEntry> historyEntries = null) : base(entity, editMode, signProvider, historyEntry, historyEntries)
        {
        }

        /// <summary>
        /// The parent id as it was at the last refresh. It stays null until RefreshContextInternal
        /// runs.
        /// </summary>
        private long? _prevParentOUId = null;

        protected override ValueTask RefreshContextInternal()
        {
            _prevParentOUId = Entity.ParentOUId;

            return ValueTask.CompletedTask;
        }

        private bool IsParentOUIdChanged()
        {
            // Treats null as a value of its own. A snapshot of null against a current 5 counts as
            // changed, 5 against 7 counts as changed, and 5 against 5 or null against null does
            // not.
            return _prevParentOUId.HasValue != Entity.ParentOUId.HasValue ||
               (_prevParentOUId.HasValue && Entity.ParentOUId.HasValue && _prevParentOUId.Value != Entity.ParentOUId.Value);
        }

        protected override void ConfigureExtendedId(out long? argEx)
        {
            // If the unit is neither new nor moved, argEx stays null, so no extended id is asked
            // for.
            if (EditMode == ContextMode.New || IsParentOUIdChanged())
            {
                argEx = Entity.ParentOUId;
            }
            else
            {
                argEx = default;
            }
        }

        protected override ValueTask ConfigureEntity(SystemParams lockContext)
        {
            // Uses the same test as ConfigureExtendedId, so the numbering is only taken when the
            // parent id was passed. A null ExId clears InsideParentNum.
            if (EditMode==ContextMode.New || IsParentOUIdChanged())
            {
                Entity.InsideParentNum = lockContext.ExId;                
            }
            
            return ValueTask.CompletedTask;
        }

        public override long RecordId
        {
            get => Entity.OrgUnitId.Value;
            set => Entity.OrgUnitId = value;
        }

        protected override ValueTask<OrgUnit> UpdateDataBaseInternal(EntitySign entitySign, long? exId = null)
        {
            return DataSetPager.Service.UpdateOrgUnit(new FlexiCRMService.IFlexiCRMService.UpdateOrgUnitRequest(entitySign, Entity));
        }
    }
}
