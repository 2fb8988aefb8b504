/*
 * An edit context for Operator whose refresh loads the linked physical person into PhyPerson. A
 * save either updates the operator through UpdateOperator or, when SwitchToNextCert is set, calls
 * the service's SwitchToNextCert with the EntitySign alone.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ModelLayer;
using ModelSignProvider;
using static FlexiCRMService.IFlexiCRMService;
using FlexiCRMService;
using static ProxyService.DataSetPager;
using ProxyService.CRMWebService;

namespace ProxyService.EditContext
{
    public class OperatorEditCtx : EditContextBase<Operator>
    {
        public PhysicalPerson PhyPerson { get; private set; }
        /// <summary>
        /// Set this before UpdateDataBase to switch the certificate instead of saving the
        /// operator's fields.
        /// </summary>
        public bool SwitchToNextCert { get; set; }

        public OperatorEditCtx(Operator model, ContextMode editMode,
                IModelSignProvider signProvider, HistoryEntry historyEntry = null, IReadOnlyList<HistoryEntry> historyEntries = null)
            : base(model, editMode, signProvider, historyEntry, historyEntries)
        {
            
        }

        protected override async ValueTask RefreshContextInternal()
        {
            PhyPerson = await Entity.GetPhysicalPersonIdValue().ConfigureAwait(false);
        }

        protected override async ValueTask<Operator> UpdateDataBaseInternal(EntitySign entitySign, long? exId = null)
        {
            // In the certificate-switch path, the local Entity is returned unchanged, so the base
            // reassigns the same object.
            var updated = Entity;
            if (!SwitchToNextCert)
                updated = await Service.UpdateOperator(new UpdateOperatorRequest(entitySign, updated)).ConfigureAwait(false);
            else
                await Service.SwitchToNextCert(entitySign).ConfigureAwait(false);

            return updated;
        }

        public override long RecordId 
        { 
            // Reading this while OperatorId is null throws InvalidOperationException.
            get => Entity.OperatorId.Value; 
            set => Entity.OperatorId = value; 
        }
    }
}
