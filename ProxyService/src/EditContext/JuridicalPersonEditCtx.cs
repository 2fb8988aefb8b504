/*
 * An edit context for JuridicalPerson that can be built and refreshed but not saved.
 * UpdateDataBaseInternal and RecordId both throw NotSupportedException.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ModelLayer;
using ModelSignProvider;
using static FlexiCRMService.IFlexiCRMService;
using static ProxyService.DataSetPager;
using FlexiCRMService;

namespace ProxyService.EditContext
{
    public class JuridicalPersonEditCtx : EditContextBase<JuridicalPerson>
    {
        public JuridicalPersonEditCtx(JuridicalPerson model, ContextMode editMode,
                IModelSignProvider signProvider, HistoryEntry historyEntry = null, IReadOnlyList<HistoryEntry> historyEntries = null)
            : base(model, editMode, signProvider, historyEntry, historyEntries)
        {
            
        }

        protected override ValueTask<JuridicalPerson> UpdateDataBaseInternal(EntitySign entitySign, long? exId = null)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Base code that reads RecordId throws here, for example UpdateDataBase for a record that
        /// is not new.
        /// </summary>
        public override long RecordId { get => throw new System.NotSupportedException(); set => throw new System.NotSupportedException(); }
    }
}
