/*
 * Edit context for a StateOfClient, which is keyed by its end entity's id. It refuses New mode,
 * marks its signature step as skipped, and saves through UpdateStateOfClient.
 */
using ModelLayer;
using ModelSignProvider;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ProxyService.EditContext
{
    public class StateOfClientEditCtx : EditContextBase<StateOfClient>
    {
        public StateOfClientEditCtx(StateOfClient model, ContextMode editMode, IModelSignProvider signProvider, HistoryEntry historyEntry = null
            , IReadOnlyList<HistoryEntry> historyEntries = null) : base(model, editMode, signProvider, historyEntry, historyEntries)
        {
            // Any other mode passes. New throws before the context can be used.
            if (editMode == ContextMode.New)
                throw new ArgumentException("Cannot create new StateOfClient directly, use new PkiEndEntity", nameof(editMode));
        }

        public override long RecordId
        {
            // PkiEndEntityId is read without .Value, so no null check is needed here.
            get => Entity.PkiEndEntityId;
            set => Entity.PkiEndEntityId = value;
        }

        /// <summary>
        /// Always true for every StateOfClient context.
        /// </summary>
        public override bool IsSignSkipped => true;

        protected override ValueTask<StateOfClient> UpdateDataBaseInternal(EntitySign entitySign, long? exId = null)
        {
            return DataSetPager.Service.UpdateStateOfClient(new FlexiCRMService.IFlexiCRMService.UpdateStateOfClientRequest(entitySign, Entity));
        }
    }
}
