/*
 * Edit context for a PhysicalPerson. It also loads the person's registration office whenever the
 * context is refreshed, and saves through UpdatePhysicalPerson.
 */
using ModelLayer;
using ModelSignProvider;
using ProxyService.CRMWebService;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ProxyService.EditContext
{
    public class PhysicalPersonEditCtx : EditContextBase<PhysicalPerson>
    {
        /// <summary>
        /// Holds null until the first RefreshContextInternal, and is reloaded on each refresh after
        /// that.
        /// </summary>
        public RAOffice RegistrationOffice { get; private set; }

        protected override async ValueTask RefreshContextInternal()
        {
            RegistrationOffice = await Entity.GetRAOfficeIdValue().ConfigureAwait(false);
        }

        protected override ValueTask<PhysicalPerson> UpdateDataBaseInternal(EntitySign entitySign, long? exId = null)
        {
            return DataSetPager.Service.UpdatePhysicalPerson(new FlexiCRMService.IFlexiCRMService.UpdatePhysicalPersonRequest(entitySign, Entity));
        }

        public override long RecordId 
        {
            // The getter needs PhysicalPersonId to be set, because .Value on a null id throws
            // InvalidOperationException.
            get => Entity.PhysicalPersonId.Value;
            set => Entity.PhysicalPersonId = value;
        }

        public PhysicalPersonEditCtx(PhysicalPerson model, ContextMode editMode, IModelSignProvider signProvider, HistoryEntry historyEntry = null, IReadOnlyList<HistoryEntry> historyEntries = null) : base(model, editMode, signProvider, historyEntry, historyEntries)
        {
            
        }
    }
}
