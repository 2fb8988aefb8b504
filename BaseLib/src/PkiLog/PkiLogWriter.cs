/*
 * Builds one certificate action history entity from an end entity and the caller's fields, saves
 * it through an edit context signed with the login context's sign provider, and returns the saved
 * entity.
 */
using ModelLayer;
using ProxyService.CRMWebService;
using System;
using System.Threading.Tasks;
using ProxyService.EditContext;

namespace BaseLib.PkiLog
{
    public static class PkiLogWriter
    {
        /// <summary>
        /// Writes one certificate action record and returns the stored entity. Executed gets the
        /// local current time only when executed is true.
        /// </summary>
        public static async ValueTask<CAActionsHistory> WriteLogEvent(PkiEndEntity entity, DateTime requestCreationTime, CertActionTypeConst actionType, CertActionReasonConst reason, string reasonDetails, long? certLinkId, int? result, bool executed)
        {
            // Enum values are cast to byte for the id fields, and PkiEndEntityId.Value throws if
            // the end entity has no id yet.
            var editCtx = new CAActionsHistoryEditCtx(new CAActionsHistory
                {
                    CertActionTypeId = (byte)actionType,
                    PkiEndEntityId = entity.PkiEndEntityId.Value,
                    CertLinkId = certLinkId,
                    KeysDeviceId = entity.KeysDeviceId,
                    Requested = requestCreationTime,
                    CertActionReasonId = (byte)reason,
                    ReasonDetails = reasonDetails,
                    UserRequest = null,
                    Executed = executed ? DateTime.Now : null,
                    ActionResult = result
                }, ContextMode.New, VolatileStorage.Instance.LoginContext.SignProvider);

            // The entity is read only after this save has finished, so the caller gets it after
            // the database update.
            await editCtx.UpdateDataBase().ConfigureAwait(false);
            return editCtx.Entity;
        }
    }
}
