/*
 * Reads and writes the system configuration, reads the database server clock, and exposes
 * per-entity operations for banks, CA action history, certificate links, deferred staff jobs, FOP
 * records, juridical persons, key devices and official persons. The stored-procedure methods build
 * SqlParameter objects, run the procedure through SQLHelper against _connectionString, and read
 * the output parameters only after the awaited call has finished. The entity methods pass their
 * arguments unchanged to ModelController's generic paged, by-id, update, delete and dependency
 * calls. Adding a deferred staff job of type 1 also builds an OfficialPerson that is saved
 * together with the job under a second signature.
 */
#nullable enable

using System;
using System.Data;
using Microsoft.Data.SqlClient;
using ModelLayer;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Threading.Tasks;
using ModelSignProvider;


namespace DataAccessLayer
{
    public partial class CRMWrapper
    {
        /// <summary>
        /// Returns every configuration value as output parameters of sp_GetConfigOptions and copies
        /// them into a new ConfigOptions. Each declared SqlDbType decides which boxed CLR type
        /// comes back: SmallInt gives short, TinyInt gives byte, Bit gives bool. The unboxing casts
        /// in the initializer below must match these types exactly, or they throw
        /// InvalidCastException. If you change a type here, change the matching cast as well.
        /// </summary>
        public async Task<ConfigOptions> GetConfigOptions()
        {
            // Output-only parameters send no value. Their names must match the procedure's
            // parameter names exactly, including the one that starts with a digit.
            SqlParameter twoStepTransactTimeout = new SqlParameter("@2StepTransactTimeout", SqlDbType.SmallInt) { Direction = ParameterDirection.Output };
            SqlParameter sessionTimeout = new SqlParameter("@SessionTimeout", SqlDbType.TinyInt) { Direction = ParameterDirection.Output };
            SqlParameter inactivityTimeout = new SqlParameter("@InactivityTimeout", SqlDbType.TinyInt) { Direction = ParameterDirection.Output };
            SqlParameter passwordTimeout = new SqlParameter("@PasswordTimeout", SqlDbType.SmallInt) { Direction = ParameterDirection.Output };
            SqlParameter maxAllowAuthFails = new SqlParameter("@MaxAllowAuthAttempts", SqlDbType.TinyInt) { Direction = ParameterDirection.Output };
            SqlParameter minPasswordLength = new SqlParameter("@MinPasswordLength", SqlDbType.TinyInt) { Direction = ParameterDirection.Output };
            SqlParameter minPasswordStrength = new SqlParameter("@MinPasswordStrength", SqlDbType.TinyInt) { Direction = ParameterDirection.Output };
            SqlParameter checkNewPasswordDiff = new SqlParameter("@CheckNewPasswordDiff", SqlDbType.Bit) { Direction = ParameterDirection.Output };
            SqlParameter resetPasswordAutoGen = new SqlParameter("@ResetPasswordAutoGen", SqlDbType.Bit) { Direction = ParameterDirection.Output };
            SqlParameter verifySignatureOnUpdate = new SqlParameter("@VerifySignatureOnUpdate", SqlDbType.Bit) { Direction = ParameterDirection.Output };
            SqlParameter allowSimplePasswordLogin = new SqlParameter("@AllowSimplePasswordLogin", SqlDbType.Bit) { Direction = ParameterDirection.Output };
            SqlParameter certExpirationReminderDays = new SqlParameter("@CertExpirationReminderDays", SqlDbType.TinyInt) { Direction = ParameterDirection.Output };
            // A variable-length output needs an explicit size. With 64, any returned text longer
            // than 64 characters is cut to that length.
            SqlParameter filterLanguages = new SqlParameter("@FilterLanguages", SqlDbType.VarChar, 64) { Direction = ParameterDirection.Output };
            SqlParameter isSuperAuthFailsLimited = new SqlParameter("@IsSuperAuthFailsLimited", SqlDbType.Bit) { Direction = ParameterDirection.Output };
            SqlParameter defaultEmailAddressDomain = new SqlParameter("@DefaultEmailAddressDomain", SqlDbType.VarChar, 64) { Direction = ParameterDirection.Output };
            SqlParameter autoGenPwdInTwoCases = new SqlParameter("@AutoGenPwdInTwoCases", SqlDbType.Bit) { Direction = ParameterDirection.Output };
            SqlParameter acceptableTimeDiff = new SqlParameter("@AcceptableTimeDiff", SqlDbType.TinyInt) { Direction = ParameterDirection.Output };
            SqlParameter hidePassportDRFOScansTab = new SqlParameter("@HidePassportDRFOScansTab", SqlDbType.Bit) { Direction = ParameterDirection.Output };
            // The C# "show" flags map to procedure parameters named "Unhide…". SetConfigOptions
            // uses the same pairing, so the two methods stay symmetric.
            SqlParameter showPassportDRFOScansToSuper = new SqlParameter("@UnhidePassportDRFOScansToSuper", SqlDbType.Bit) { Direction = ParameterDirection.Output };
            SqlParameter hidePhotoSignScansTab = new SqlParameter("@HidePhotoSignScansTab", SqlDbType.Bit) { Direction = ParameterDirection.Output };
            SqlParameter showPhotoSignScansToSuper = new SqlParameter("@UnhidePhotoSignScansToSuper", SqlDbType.Bit) { Direction = ParameterDirection.Output };
            // The two …SrcPersonPrio outputs fill CertPhoneSource and CertEmailSource. Unboxing
            // the TinyInt result to CertFieldSource works only if that enum's underlying type is
            // byte.
            SqlParameter certPhoneSource = new SqlParameter("@CertPhoneSrcPersonPrio", SqlDbType.TinyInt) { Direction = ParameterDirection.Output };
            SqlParameter certEmailSource = new SqlParameter("@CertEmailSrcPersonPrio", SqlDbType.TinyInt) { Direction = ParameterDirection.Output };

            // The returned DataSet is discarded, because all results arrive through the output
            // parameters. Their Value properties are filled only once execution completes, which
            // is why the reads come after this await.
            await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetConfigOptions", twoStepTransactTimeout, sessionTimeout, inactivityTimeout, passwordTimeout, maxAllowAuthFails, minPasswordLength, minPasswordStrength, checkNewPasswordDiff, resetPasswordAutoGen, verifySignatureOnUpdate, allowSimplePasswordLogin, certExpirationReminderDays, filterLanguages, isSuperAuthFailsLimited, defaultEmailAddressDomain, autoGenPwdInTwoCases, acceptableTimeDiff, hidePassportDRFOScansTab, showPassportDRFOScansToSuper, hidePhotoSignScansTab, showPhotoSignScansToSuper, certPhoneSource, certEmailSource).ConfigureAwait(false);

            // The value-type casts throw if the procedure leaves an output NULL, because a DBNull
            // cannot be unboxed to short, byte or bool. Only FilterLanguages and
            // DefaultEmailAddressDomain use "as string", which turns a NULL into null.
            return new ConfigOptions
            {
                TwoStepTransactTimeout = (short)twoStepTransactTimeout.Value,
                SessionTimeout = (byte)sessionTimeout.Value,
                InactivityTimeout = (byte)inactivityTimeout.Value,
                PasswordTimeout = (short)passwordTimeout.Value,
                MaxAllowAuthAttempts = (byte)maxAllowAuthFails.Value,
                MinPasswordLength = (byte)minPasswordLength.Value,
                MinPasswordStrength = (byte)minPasswordStrength.Value,
                CheckNewPasswordDiff = (bool)checkNewPasswordDiff.Value,
                ResetPasswordAutoGen = (bool)resetPasswordAutoGen.Value,
                VerifySignatureOnUpdate = (bool)verifySignatureOnUpdate.Value,
                AllowSimplePasswordLogin = (bool)allowSimplePasswordLogin.Value,
                CertExpirationReminderDays = (byte)certExpirationReminderDays.Value,
                FilterLanguages = filterLanguages.Value as string,
                IsSuperAuthFailsLimited = (bool)isSuperAuthFailsLimited.Value,
                DefaultEmailAddressDomain = defaultEmailAddressDomain.Value as string,
                AutoGenPwdInTwoCases = (bool)autoGenPwdInTwoCases.Value,
                AcceptableTimeDiff = (byte)acceptableTimeDiff.Value,
                HidePassportDRFOScansTab = (bool)hidePassportDRFOScansTab.Value,
                ShowPassportDRFOScansToSuper = (bool)showPassportDRFOScansToSuper.Value,
                HidePhotoSignScansTab = (bool)hidePhotoSignScansTab.Value,
                ShowPhotoSignScansToSuper = (bool)showPhotoSignScansToSuper.Value,
                CertPhoneSource = (CertFieldSource)certPhoneSource.Value,
                CertEmailSource = (CertFieldSource)certEmailSource.Value
            };
        }

        /// <summary>
        /// Writes the full option set through sp_SetConfigOptions, with the session token first. No
        /// SqlDbType is given, so SqlClient infers each type from the CLR value: short becomes
        /// SmallInt, byte becomes TinyInt, bool becomes Bit, and the enums use their underlying
        /// type. This keeps the types in line with GetConfigOptions as long as the ConfigOptions
        /// property types stay the same. Nothing is read back.
        /// </summary>
        public async Task SetConfigOptions(string SessionId,ConfigOptions configOptions)
        {
            // SqlClient accepts a parameter name without the leading "@", so "SessionToken" binds
            // to @SessionToken. Other methods in this class use the same form.
            SqlParameter sessionSqlParam = new SqlParameter("SessionToken", SessionId);
            SqlParameter twoStepTransactTimeout = new SqlParameter("@2StepTransactTimeout", configOptions.TwoStepTransactTimeout);
            SqlParameter sessionTimeout = new SqlParameter("@SessionTimeout", configOptions.SessionTimeout);
            SqlParameter inactivityTimeout = new SqlParameter("@InactivityTimeout", configOptions.InactivityTimeout);
            SqlParameter passwordTimeout = new SqlParameter("@PasswordTimeout", configOptions.PasswordTimeout);
            SqlParameter maxAllowAuthFails = new SqlParameter("@MaxAllowAuthAttempts", configOptions.MaxAllowAuthAttempts);
            SqlParameter minPasswordLength = new SqlParameter("@MinPasswordLength", configOptions.MinPasswordLength);
            SqlParameter minPasswordStrength = new SqlParameter("@MinPasswordStrength", configOptions.MinPasswordStrength);
            SqlParameter checkNewPasswordDiff = new SqlParameter("@CheckNewPasswordDiff", configOptions.CheckNewPasswordDiff);
            SqlParameter resetPasswordAutoGen = new SqlParameter("@ResetPasswordAutoGen", configOptions.ResetPasswordAutoGen);
            SqlParameter verifySignatureOnUpdate = new SqlParameter("@VerifySignatureOnUpdate", configOptions.VerifySignatureOnUpdate);
            SqlParameter allowSimplePasswordLogin = new SqlParameter("@AllowSimplePasswordLogin", configOptions.AllowSimplePasswordLogin);
            SqlParameter certExpirationReminderDays = new SqlParameter("@CertExpirationReminderDays", configOptions.CertExpirationReminderDays);
            // A null FilterLanguages or DefaultEmailAddressDomain leaves Value null rather than
            // DBNull.Value. SqlClient then sends the parameter as if no value were supplied, so
            // the procedure's default applies, or the call fails if the procedure has no default.
            SqlParameter filterLanguages = new SqlParameter("@FilterLanguages", configOptions.FilterLanguages);
            SqlParameter isSuperAuthFailsLimited = new SqlParameter("@IsSuperAuthFailsLimited", configOptions.IsSuperAuthFailsLimited);
            SqlParameter defaultEmailAddressDomain = new SqlParameter("@DefaultEmailAddressDomain", configOptions.DefaultEmailAddressDomain);
            SqlParameter autoGenPwdInTwoCases = new SqlParameter("@AutoGenPwdInTwoCases", configOptions.AutoGenPwdInTwoCases);
            SqlParameter acceptableTimeDiff = new SqlParameter("@AcceptableTimeDiff", configOptions.AcceptableTimeDiff);
            SqlParameter hidePassportDRFOScansTab = new SqlParameter("@HidePassportDRFOScansTab", configOptions.HidePassportDRFOScansTab);
            SqlParameter showPassportDRFOScansToSuper = new SqlParameter("@UnhidePassportDRFOScansToSuper", configOptions.ShowPassportDRFOScansToSuper);
            SqlParameter hidePhotoSignScansTab = new SqlParameter("@HidePhotoSignScansTab", configOptions.HidePhotoSignScansTab);
            SqlParameter showPhotoSignScansToSuper = new SqlParameter("@UnhidePhotoSignScansToSuper", configOptions.ShowPhotoSignScansToSuper);
            SqlParameter certPhoneSource = new SqlParameter("@CertPhoneSrcPersonPrio", configOptions.CertPhoneSource);
            SqlParameter certEmailSource = new SqlParameter("@CertEmailSrcPersonPrio", configOptions.CertEmailSource);

            // The argument order follows the Get method, with the session token added in front.
            await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_SetConfigOptions",
                sessionSqlParam, 
                twoStepTransactTimeout, 
                sessionTimeout, 
                inactivityTimeout, 
                passwordTimeout, 
                maxAllowAuthFails, 
                minPasswordLength, 
                minPasswordStrength, 
                checkNewPasswordDiff, 
                resetPasswordAutoGen, 
                verifySignatureOnUpdate, 
                allowSimplePasswordLogin, 
                certExpirationReminderDays, 
                filterLanguages, 
                isSuperAuthFailsLimited, 
                defaultEmailAddressDomain, 
                autoGenPwdInTwoCases, 
                acceptableTimeDiff, 
                hidePassportDRFOScansTab, 
                showPassportDRFOScansToSuper, 
                hidePhotoSignScansTab, 
                showPhotoSignScansToSuper, 
                certPhoneSource, 
                certEmailSource).ConfigureAwait(false);
        }


        

        /// <summary>
        /// Asks the database for its current time through one output parameter. The result
        /// therefore reflects the server's clock and UTC offset, not the local machine's. The cast
        /// throws if the procedure returns NULL.
        /// </summary>
        public async Task<DateTimeOffset> GetDbServerTime()
        {
            SqlParameter serverTime = new SqlParameter("DbServerTime", SqlDbType.DateTimeOffset) { Direction = ParameterDirection.Output };

            await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetDbServerTime", serverTime).ConfigureAwait(false);

            return (DateTimeOffset)serverTime.Value;
        }

        /// <summary>
        /// The per-entity methods from here on are thin pass-throughs to ModelController's generic
        /// calls, with the entity type fixed by the type argument. Bank is keyed by int, while the
        /// other entities in this part use long.
        /// </summary>
        public Task<PagedResult<Bank>> GetBankPaged(string SessionId, Filter? Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            return ModelController.GetEntityPaged<Bank>(SessionId, Filter, Paged, auditEntityViewFilter);
        }

        /// <summary>
        /// Banks are updated through the overload that takes no EntitySign, unlike the signed
        /// updates used for CA action history, certificate links and key devices.
        /// </summary>
        public Task<Bank> UpdateBank(string SessionId, Bank entity)
        {
            return ModelController.UpdateEntity(SessionId, entity);
        }

        public Task DeleteBank(string SessionId, int Id)
        {
            return ModelController.DeleteEntity<Bank>(SessionId, Id);
        }

        public Task<PagedResult<CAActionsHistory>> GetCAActionsHistoryPaged(string SessionId, Filter? Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            return ModelController.GetEntityPaged<CAActionsHistory>(SessionId, Filter, Paged, auditEntityViewFilter);
        }

        public Task<CAActionsHistory> GetCAActionsHistoryById(string SessionId, long Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
        {
            return ModelController.GetEntityById<CAActionsHistory>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
        }

        /// <summary>
        /// This overload takes an EntitySign together with the entity, so the update is made under
        /// the caller's signature.
        /// </summary>
        public Task<CAActionsHistory> UpdateCAActionsHistory(string SessionId, EntitySign entitySign, CAActionsHistory entity)
        {
            return ModelController.UpdateEntity(SessionId, entitySign, entity);
        }

        public Task<PagedResult<CertLink>> GetCertLinkPaged(string SessionId, Filter? Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            return ModelController.GetEntityPaged<CertLink>(SessionId, Filter, Paged, auditEntityViewFilter);
        }

        public Task<CertLink> GetCertLinkById(string SessionId, long Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
        {
            return ModelController.GetEntityById<CertLink>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
        }

        public Task<CertLink> UpdateCertLink(string SessionId, EntitySign entitySign, CertLink entity)
        {
            return ModelController.UpdateEntity(SessionId, entitySign, entity);
        }

        public Task<PagedResult<DeferredStaffJob>> GetDeferredStaffJobPaged(string SessionId, Filter? Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            return ModelController.GetEntityPaged<DeferredStaffJob>(SessionId, Filter, Paged, auditEntityViewFilter);
        }

        public Task<DeferredStaffJob> GetDeferredStaffJobById(string SessionId, long Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
        {
            return ModelController.GetEntityById<DeferredStaffJob>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
        }

        /// <summary>
        /// Calls the five-argument UpdateEntity used by AddDeferredStaffJob. A freshly constructed
        /// EntitySign fills the alternate-signature slot, and null fills the related-entity slot,
        /// so only the job itself is saved.
        /// </summary>
        public Task<DeferredStaffJob> UpdateDeferredStaffJob(string SessionId, EntitySign entitySign, DeferredStaffJob entity)
        {
            var entityAlt = new EntitySign();

            return ModelController.UpdateEntity(SessionId, entitySign, entityAlt, entity, null);
        }

        /// <summary>
        /// Adds a job through the same UpdateEntity overload as the update. AltEntitySign is the
        /// second signature that goes with the optional related OfficialPerson. For any
        /// StaffActionTypeId other than 1, relatedEntity stays null and only the job is saved.
        /// </summary>
        public Task<DeferredStaffJob> AddDeferredStaffJob(string SessionId, EntitySign entitySign, EntitySign AltEntitySign, DeferredStaffJob entity)
        {
            OfficialPerson? relatedEntity = null;

            // Type 1 is marked as "Create" in the code. In that case the job describes a new
            // official person, built from the job's own fields.
            if (entity.StaffActionTypeId == 1)//Create
            {
                // The person's id comes from AltEntitySign.EntityId, which ties the new
                // OfficialPerson to the alternate signature. Nullable job fields fall back to 0
                // through GetValueOrDefault. For example, a job with OfficialRoleId null and
                // OrgPositionId 7 gives OfficialRoleId 0 and OrgPositionId 7. OrgUnitId is copied
                // without a fallback.
                relatedEntity = new OfficialPerson
                {
                    OfficialPersonId = AltEntitySign.EntityId,

                    OfficialRoleId = entity.OfficialRoleId.GetValueOrDefault(),
                    OrgPositionId = entity.OrgPositionId.GetValueOrDefault(),
                    OrgUnitId = entity.OrgUnitId,
                    PhysicalPersonId = entity.PhysicalPersonId.GetValueOrDefault()
                };

                // Created and Updated are both set to the job's Created value, so the person's two
                // timestamps start out equal.
                relatedEntity.Created = relatedEntity.Updated = entity.Created;
            }

            return ModelController.UpdateEntity(SessionId, entitySign, AltEntitySign, entity, relatedEntity);
        }

        
        /// <summary>
        /// Reads a job's state from sp_GetDeferredStaffJobStatus as three outputs. The status is
        /// unboxed directly, so it must not come back NULL. Completed and ErrorDescription use
        /// "as", so a NULL from the procedure becomes null in the tuple.
        /// </summary>
        public async Task<(byte StaffJobStatusId, DateTime? Completed, string? ErrorDescription)> GetDeferredStaffJobStatus(string SessionId, long AppointmentJobId)
        {
            SqlParameter sessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
            SqlParameter appointmentJobId = new SqlParameter("@AppointmentJobId", SqlDbType.BigInt) { Value = AppointmentJobId };
            SqlParameter staffJobStatusId = new SqlParameter("@StaffJobStatusId", SqlDbType.TinyInt) { Direction = ParameterDirection.Output };
            SqlParameter completed = new SqlParameter("@Completed", SqlDbType.DateTime) { Direction = ParameterDirection.Output };
            // The error text output is sized at 1024, so longer messages are cut to that length.
            SqlParameter errorDescription = new SqlParameter("@ErrorDescription", SqlDbType.VarChar, 1024) { Direction = ParameterDirection.Output };

            await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetDeferredStaffJobStatus", sessionToken, appointmentJobId, staffJobStatusId, completed, errorDescription).ConfigureAwait(false);

            return
            (
                (byte)staffJobStatusId.Value,

                completed.Value as DateTime?,
                errorDescription.Value as string
            );
        }

        /// <summary>
        /// Runs sp_CancelDeferredStaffJob for the job and returns the status and completion time
        /// the procedure reports. These follow the same NULL rules as GetDeferredStaffJobStatus:
        /// the status must be set, and a NULL completion time becomes null.
        /// </summary>
        public async Task<(byte StaffJobStatusId, DateTime? Completed)> CancelDeferredStaffJob(string SessionId, long AppointmentJobId)
        {
            SqlParameter sessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
            SqlParameter appointmentJobId = new SqlParameter("@AppointmentJobId", SqlDbType.BigInt) { Value = AppointmentJobId };
            SqlParameter staffJobStatusId = new SqlParameter("@StaffJobStatusId", SqlDbType.TinyInt) { Direction = ParameterDirection.Output };
            SqlParameter completed = new SqlParameter("@Completed", SqlDbType.DateTime) { Direction = ParameterDirection.Output };

            await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_CancelDeferredStaffJob", sessionToken, appointmentJobId, staffJobStatusId, completed).ConfigureAwait(false);

            return
            (
                (byte)staffJobStatusId.Value,
                completed.Value as DateTime?
            );
        }

        /// <summary>
        /// FOP records use the unsigned UpdateEntity overload and a long-keyed delete, the same
        /// shape as juridical persons below.
        /// </summary>
        public Task<PagedResult<FOP>> GetFOPPaged(string SessionId, Filter? Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            return ModelController.GetEntityPaged<FOP>(SessionId, Filter, Paged, auditEntityViewFilter);
        }

        public Task<FOP> GetFOPById(string SessionId, long Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
        {
            return ModelController.GetEntityById<FOP>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
        }

        public Task<FOP> UpdateFOP(string SessionId, FOP entity)
        {
            return ModelController.UpdateEntity(SessionId, entity);
        }

        public Task DeleteFOP(string SessionId, long Id)
        {
            return ModelController.DeleteEntity<FOP>(SessionId, Id);
        }

        public Task<PagedResult<JuridicalPerson>> GetJuridicalPersonPaged(string SessionId, Filter? Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            return ModelController.GetEntityPaged<JuridicalPerson>(SessionId, Filter, Paged, auditEntityViewFilter);
        }

        public Task<JuridicalPerson> GetJuridicalPersonById(string SessionId, long Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
        {
            return ModelController.GetEntityById<JuridicalPerson>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
        }

        public Task<JuridicalPerson> UpdateJuridicalPerson(string SessionId, JuridicalPerson entity)
        {
            return ModelController.UpdateEntity(SessionId, entity);
        }

        public Task DeleteJuridicalPerson(string SessionId, long Id)
        {
            return ModelController.DeleteEntity<JuridicalPerson>(SessionId, Id);
        }

        public Task<PagedResult<KeysDevice>> GetKeysDevicePaged(string SessionId, Filter? Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            return ModelController.GetEntityPaged<KeysDevice>(SessionId, Filter, Paged, auditEntityViewFilter);
        }

        public Task<KeysDevice> GetKeysDeviceById(string SessionId, long Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
        {
            return ModelController.GetEntityById<KeysDevice>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
        }

        public Task<KeysDevice> UpdateKeysDevice(string SessionId, EntitySign entitySign, KeysDevice entity)
        {
            return ModelController.UpdateEntity(SessionId, entitySign, entity);
        }

        public Task DeleteKeysDevice(string SessionId, long Id)
        {
            return ModelController.DeleteEntity<KeysDevice>(SessionId, Id);
        }

        /// <summary>
        /// First awaits the raw dependency counts for the key device, then hands them to
        /// ModelController.GetEnityCountList, which returns the EnityCountList array this method
        /// yields.
        /// </summary>
        public async Task<EnityCountList[]> GetKeysDeviceDependenciesOn(string SessionId, long Id)
        {
            EnityCount[] enityCounts = await ModelController.GetEntityDependenciesOn<KeysDevice>(SessionId, Id).ConfigureAwait(false);

            return ModelController.GetEnityCountList(enityCounts);
        }

        /// <summary>
        /// Resolves a key device id from its model and serial values through
        /// sp_GetKeysDeviceIdBySerials. The result tells the caller whether no device matched, more
        /// than one matched, or exactly one was found. The byte-array serials may be null, and
        /// SystemDevIdStr goes through SQLHelper's XML/Base64 parameter helper rather than a plain
        /// parameter.
        /// </summary>
        public async Task<(long? KeysDeviceId, bool NotFound, bool NotUnique)> GetKeysDeviceIdBySerials(string SessionId,
            int KeysDeviceModelId,
            string ProductRegNumber,
            byte[]? MemoryChipSerial,
            byte[]? SmartChipSerial,
            byte[]? ContactlessChipSerial,
            string? SystemDevIdStr)
        {

            // ExecuteRecordAsync returns a result that can be indexed by output parameter name.
            // The three outputs are declared last and read back by those same names.
            var res = await SQLHelper.ExecuteRecordAsync(_connectionString, "sp_GetKeysDeviceIdBySerials",
                SQLHelper.GetSqlParam("SessionToken", SessionId),
                SQLHelper.GetSqlParam("@KeysDeviceModelId", KeysDeviceModelId),
                SQLHelper.GetSqlParam("@ProductRegNumber", ProductRegNumber),
                SQLHelper.GetSqlParam("@MemoryChipSerial", MemoryChipSerial),
                SQLHelper.GetSqlParam("@SmartChipSerial", SmartChipSerial),
                SQLHelper.GetSqlParam("@ContactlessChipSerial", ContactlessChipSerial),
                SQLHelper.GetSqlXmlBase64Param("@SystemDevId", SystemDevIdStr)
                
                ,SQLHelper.GetSqlOutParam("@KeysDeviceId", SqlDbType.BigInt),
                SQLHelper.GetSqlOutParam("@NotFound", SqlDbType.Bit),
                SQLHelper.GetSqlOutParam("@NotUnique", SqlDbType.Bit)).ConfigureAwait(false);


            // The id is cast to long?, so a null from GetOutParam yields a null id. The two flags
            // are cast to bool, and that cast throws if GetOutParam yields null, so the procedure
            // must always set both flags.
            return ((long?)SQLHelper.GetOutParam(res["@KeysDeviceId"]), (bool)SQLHelper.GetOutParam(res["@NotFound"])!, (bool)SQLHelper.GetOutParam(res["@NotUnique"])!);

        }

        /// <summary>
        /// Same pass-through pattern as the other paged queries: the session, optional filter,
        /// paging and audit view filter go straight to GetEntityPaged for OfficialPerson.
        /// </summary>
        public Task<PagedResult<OfficialPerson>> GetOfficialPersonPaged(string SessionId, Filter? Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            return ModelController.GetEntityPaged<OfficialPerson>(SessionId, Filter, Paged, auditEntityViewFilter);
        }
    }
}
