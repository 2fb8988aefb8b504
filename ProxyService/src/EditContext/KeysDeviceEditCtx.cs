/*
 * An edit context for KeysDevice whose record id is KeysDeviceId. It saves through
 * UpdateKeysDevice, sending the EntitySign with the entity, and can stamp the issue date with the
 * server lock time.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ModelLayer;
using ModelSignProvider;
using static FlexiCRMService.IFlexiCRMService;
using FlexiCRMService;
using static ProxyService.DataSetPager;

namespace ProxyService.EditContext
{
    public class KeysDeviceEditCtx : EditContextBase<KeysDevice>
    {
        /// <summary>
        /// Set this before UpdateDataBase so the ConfigureEntity hook stamps Issued.
        /// </summary>
        public bool UpdateIssueDate { get; set; }

        public KeysDeviceEditCtx(KeysDevice entity, ContextMode editMode,
                IModelSignProvider signProvider, HistoryEntry historyEntry = null, IReadOnlyList<HistoryEntry> historyEntries = null)
            : base(entity, editMode, signProvider, historyEntry, historyEntries)
        {
            
        }

        protected override ValueTask<KeysDevice> UpdateDataBaseInternal(EntitySign entitySign, long? exId = null)
        {
            return Service.UpdateKeysDevice(new UpdateKeysDeviceRequest(entitySign, Entity));
        }

        protected override ValueTask ConfigureEntity(SystemParams lockContext)
        {
            // Issued is set from the server lock time before signing, so the signature covers it.
            if(UpdateIssueDate)
                Entity.Issued = lockContext.LockTime;

            return ValueTask.CompletedTask;
        }

        public override long RecordId
        {
            // Reading this while KeysDeviceId is null throws InvalidOperationException.
            get => Entity.KeysDeviceId.Value;
            set => Entity.KeysDeviceId = value;
        }
    }
}
