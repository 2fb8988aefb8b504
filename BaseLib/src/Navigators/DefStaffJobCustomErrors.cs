using ErrorLib;

namespace BaseLib.Navigators
{
    /// <summary>
    /// The error codes the deferred staff jobs list shows for the server's staff job refusals,
    /// each under a name of its own; each is one of FlexiCRMErrorCode, so its message comes from
    /// ErrorMsgTable like any other code.
    /// </summary>
    public static class DefStaffJobCustomErrors
    {
        /// <summary>
        /// The server found no signed staff contract for the appointment (STAFF_CONTRACT_NOT_FOUND):
        /// the appointment failed.
        /// </summary>
        public const FlexiCRMErrorCode NoSignedStaffContract = FlexiCRMErrorCode.ErrorAppointPosition;

        /// <summary>
        /// The date of the contract's job has already passed (CONTRACT_JOB_IS_PAST): the
        /// appointment failed.
        /// </summary>
        public const FlexiCRMErrorCode ContractJobIsPast = FlexiCRMErrorCode.ErrorAppointPosition;

        /// <summary>
        /// The job already has an operation under way (DEF_STAFF_JOB_WITH_OPERATION), so it can't be
        /// cancelled.
        /// </summary>
        public const FlexiCRMErrorCode InvalidJobOperation = FlexiCRMErrorCode.WarningJobCanNotBeTerminated;
    }
}
