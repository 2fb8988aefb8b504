/*
 * Edit context for a PkiEndEntity. When a new entity is created, it turns the ExId from the lock
 * context into the entity's byte-array registry number. It saves through UpdatePkiEndEntity.
 */
using ModelLayer;
using ModelSignProvider;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ProxyService.EditContext
{
    public class PkiEndEntityEditCtx : EditContextBase<PkiEndEntity>
    {
        public PkiEndEntityEditCtx(PkiEndEntity model, ContextMode editMode, IModelSignProvider signProvider, HistoryEntry historyEntry = null, IReadOnlyList<HistoryEntry> historyEntries=null) : base(model, editMode, signProvider, historyEntry, historyEntries)
        {
        }

        protected override ValueTask ConfigureEntity(SystemParams lockContext)
        {
            // Only a new entity with an ExId gets a registry number. In any other case RegistryNum
            // is left as it was.
            if (EditMode == ContextMode.New && lockContext.ExId.HasValue)
            {
                // The 8 bytes of the long are reversed. On a little-endian machine ExId 258
                // becomes 00 00 00 00 00 00 01 02, with the most significant byte first.
                Entity.RegistryNum = BitConverter.GetBytes(lockContext.ExId.Value).AsEnumerable().Reverse().ToArray();
            }
            return ValueTask.CompletedTask;
        }

        public override long RecordId
        {
            get => Entity.PkiEndEntityId.Value;
            set => Entity.PkiEndEntityId = value;
        }

        protected override ValueTask<PkiEndEntity> UpdateDataBaseInternal(EntitySign entitySign, long? exId = null)
        {
            return DataSetPager.Service.UpdatePkiEndEntity(new FlexiCRMService.IFlexiCRMService.UpdatePkiEndEntityRequest(entitySign, Entity));
        }
    }
}
