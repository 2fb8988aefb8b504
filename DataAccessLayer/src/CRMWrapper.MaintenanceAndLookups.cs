/*
 * Wraps stored procedures behind async and sync methods that each bind a session token or filter
 * values as SqlParameters and turn the result into model arrays. The maintenance job queries and
 * GetEntityHistory hand their parameters to ExecSpAndConvertData. The lookup readers call
 * SQLHelper directly, treat a missing table or an empty DefaultView as an empty result, build
 * models from the view with ModelViewFactory.Create and dispose the DataSet on most paths. The
 * paged readers take rows from the second result set and write the procedure's output values back
 * into the caller's ref Paged. The plain type lists go through ModelController.GetEntityList, and
 * SysInfo parameters are read and written by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using ModelLayer;

namespace DataAccessLayer
{

    /// <summary>
    /// Класс для работы с CRM
    /// </summary>
    public partial class CRMWrapper
    {
		/// <summary>
		/// Both JobCode and the optional JobGuid are sent, so the procedure can narrow its result
		/// by either one.
		/// </summary>
		public async Task<MaintenanceJobLog[]> srvGetMaintenanceJobLog(string SessionId, short JobCode, Guid? JobGuid = null)
		{
			// A null JobGuid is placed in Value as a CLR null, not DBNull.Value; SqlClient then
			// leaves the parameter unsent, so the procedure's own default for JobGuid applies.
			List<SqlParameter> parms = new()
			{
				new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId },
				new SqlParameter("JobGuid", SqlDbType.UniqueIdentifier) { Value = JobGuid },
				new SqlParameter("JobCode", SqlDbType.SmallInt) { Value = JobCode },
			};

			// The List is only a convenient way to build the parameters; ExecSpAndConvertData
			// receives them as an array together with the model type that each row becomes.
			return await ExecSpAndConvertData<MaintenanceJobLog>(_connectionString, "sp_srvGetMaintenanceJobLog", parms.ToArray());
		}

		public async Task<MaintenanceJobSchedule[]> srvGetMaintenanceJobSchedule(string SessionId, short JobCode, Guid? JobGuid = null)
		{
			List<SqlParameter> parms = new()
			{
				new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId },
				new SqlParameter("JobGuid", SqlDbType.UniqueIdentifier) { Value = JobGuid },
				new SqlParameter("JobCode", SqlDbType.SmallInt) { Value = JobCode },
			};

			return await ExecSpAndConvertData<MaintenanceJobSchedule>(_connectionString, "sp_srvGetMaintenanceJobSchedule", parms.ToArray());
		}

		public async Task<MaintenanceJobActivity[]> srvGetMaintenanceJobActivity(string SessionId, short JobCode, Guid? JobGuid = null)
		{
			List<SqlParameter> parms = new()
			{
				new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId },
				new SqlParameter("JobGuid", SqlDbType.UniqueIdentifier) { Value = JobGuid },
				new SqlParameter("JobCode", SqlDbType.SmallInt) { Value = JobCode },
			};

			return await ExecSpAndConvertData<MaintenanceJobActivity>(_connectionString, "sp_srvGetMaintenanceJobActivity", parms.ToArray());
		}

		/// <summary>
		/// Returns the same MaintenanceJobSchedule model as srvGetMaintenanceJobSchedule, but
		/// selects by schedule id or name instead of by job.
		/// </summary>
		public async Task<MaintenanceJobSchedule[]> srvGetSchedule(string SessionId, int ScheduleId, string ScheduleName = null)
		{
			List<SqlParameter> parms = new()
			{
				new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId },
				new SqlParameter("ScheduleId", SqlDbType.Int) { Value = ScheduleId },
				new SqlParameter("ScheduleName", SqlDbType.NVarChar) { Value = ScheduleName },
			};

			return await ExecSpAndConvertData<MaintenanceJobSchedule>(_connectionString, "sp_srvGetSchedule", parms.ToArray());
		}

		/// <summary>
		/// Takes the same ScheduleId and ScheduleName arguments as srvGetSchedule, but asks for the
		/// jobs attached to the schedule rather than the schedule rows themselves.
		/// </summary>
		public async Task<MaintenanceJobInfo[]> srvGetMaintenanceScheduledJobs(string SessionId, int ScheduleId, string ScheduleName = null)
		{
			List<SqlParameter> parms = new()
			{
				new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId },
				new SqlParameter("ScheduleId", SqlDbType.Int) { Value = ScheduleId },
				new SqlParameter("ScheduleName", SqlDbType.NVarChar) { Value = ScheduleName },
			};

			return await ExecSpAndConvertData<MaintenanceJobInfo>(_connectionString, "sp_srvGetMaintenanceScheduledJobs", parms.ToArray());
		}

		/// <summary>
		/// Not marked async: the task from ExecSpAndConvertData is returned as it is, so the caller
		/// awaits the procedure call directly.
		/// </summary>
		public Task<CommonMaintenanceLog[]> srvGetCommonMaintenanceLog(string SessionId)
		{
			List<SqlParameter> parms = new()
			{
				new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId },
			};

			return ExecSpAndConvertData<CommonMaintenanceLog>(_connectionString, "sp_srvGetCommonMaintenanceLog", parms.ToArray());
		}

		public Task<IndexesFragmentation[]> srvGetIndexesFragmentation(string SessionId)
		{
			List<SqlParameter> parms = new()
			{
				new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId },
			};

			return ExecSpAndConvertData<IndexesFragmentation>(_connectionString, "sp_srvGetIndexesFragmentation", parms.ToArray());
		}

        #region шаблоны переменные

        ///// <summary>
        ///// Реализация метода GetEndEntityTypes
        ///// </summary>
        public async Task<EndEntityType[]> GetEndEntityTypes()
        {
            // Takes no parameters and reads the procedure's first result set.
            var ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetPkiEndEntityTypes").ConfigureAwait(false);
            // With no result set the DataSet is disposed before returning an empty array, so
            // callers never receive null.
            if (ds.Tables.Count < 1)
            {
                Dispose(ds);
                return Array.Empty<EndEntityType>();
            }
            var dt = ds.Tables[0];
            var dv = dt.DefaultView;
            // This pattern is true both when the view is null and when it has zero rows, so one
            // branch covers both cases.
            if (dv is not { Count: > 0 })
            {
                Dispose(ds);
                return Array.Empty<EndEntityType>();
            }
            // The models are created before Dispose(ds) runs, so the DataSet has to stay alive
            // until this call returns.
            var endEntityTypes = ModelViewFactory.Create<EndEntityType>(dv);
            Dispose(ds);
            return endEntityTypes;
        }

        ///// <summary>
        ///// Реализация метода GetEntityHistory
        ///// </summary>
        public Task<HistoryEntry[]> GetEntityHistory(string SessionId, EnityType entityType, long entityId)
        {
            var pSessionId = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
            // The enum is cast to byte to match the TinyInt parameter; in the default unchecked
            // context a value above 255 wraps, so 300 would be sent as 44.
            var pEntityTypeId = new SqlParameter("EntityTypeId", SqlDbType.TinyInt) { Value = (byte)entityType };
            var pEntityId = new SqlParameter("EntityId", SqlDbType.BigInt) { Value = entityId };
            return ExecSpAndConvertData<HistoryEntry>(_connectionString, "sp_GetEntityHistory", pSessionId, pEntityTypeId, pEntityId);
        }

        ///// <summary>
        ///// Реализация метода GetFlatTypes
        ///// </summary>
        public FlatType[] GetFlatTypes()
        {
            // Synchronous counterpart of the async lookups above, with the same checks for no
            // table and no rows.
            var ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_GetFlatTypes");
            if (ds.Tables.Count < 1)
            {
                Dispose(ds);
                return Array.Empty<FlatType>();
            }
            var dt = ds.Tables[0];
            var dv = dt.DefaultView;
            if (dv is not { Count: > 0 })
            {
                Dispose(ds);
                return Array.Empty<FlatType>();
            }
            var flatTypes = ModelViewFactory.Create<FlatType>(dv);
            Dispose(ds);
            return flatTypes;
        }

        ///// <summary>
        ///// Реализация метода GetImportToCardPrint
        ///// </summary>
        public ImportToCardPrint[] GetImportToCardPrint()
        {
            // The method name and the procedure name differ; both are used as they stand.
            var ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_GetImportToCardCreator");
            if (ds.Tables.Count < 1)
            {
                Dispose(ds);
                return Array.Empty<ImportToCardPrint>();
            }
            var dt = ds.Tables[0];
            var dv = dt.DefaultView;
            if (dv is not { Count: > 0 })
            {
                Dispose(ds);
                return Array.Empty<ImportToCardPrint>();
            }
            var icps = ModelViewFactory.Create<ImportToCardPrint>(dv);
            Dispose(ds);
            return icps;
        }

        ///// <summary>
        ///// Реализация метода GetImportToCardCreatorCompletedPaged
        ///// </summary>
        public ImportToCardPrint[] GetImportToCardCreatorCompletedPaged(string SessionId, Filter Filter, ref Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            //объявление параметров для возвращения и получения значений из хранимой процедуры
            var prms = new[]{
                ToParameter("@WhereClause", Filter.WhereClause),
                ToParameter("@OrderByClause", Filter.OrderByClause),
                ToParameter("@PageIndex", Paged.CurentPage, ParameterDirection.InputOutput),
                ToParameter("@PageSize", Paged.PageSize, ParameterDirection.InputOutput),
                ToParameter("@TotalRows", Paged.TotalRow, ParameterDirection.Output),
            };
            //использование хранимой процедуры для получения среза
            var ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_GetImportToCardCreatorCompletedPaged", prms);
            // Rows come from the second result set, so at least two tables are needed; with fewer,
            // the method returns before the output values are read and Paged keeps the caller's
            // values.
            if (ds.Tables.Count < 2)
            {
                Dispose(ds);
                return Array.Empty<ImportToCardPrint>();
            }
            var dt = ds.Tables[1];
            var dv = dt.DefaultView;
            //выделение памяти под результат
            Paged.CurentPage = (int)prms[2].Value;//текущая страница
            Paged.PageSize = (int)prms[3].Value;//размер страницы
            Paged.TotalRow = (int)prms[4].Value;//количество найденных записей
            // Paged is updated before this check, so an empty page still reports the total: ask
            // for page 5 of size 20 when TotalRows is 45, and the caller gets an empty array with
            // TotalRow set to 45.
            if (dv is not { Count: > 0 })
            {
                Dispose(ds);
                return Array.Empty<ImportToCardPrint>();
            }
            var icps = ModelViewFactory.Create<ImportToCardPrint>(dv);
            Dispose(ds);
            return icps;
        }

        /// <summary>
        /// Реализация метода CompliteCardPrint
        /// </summary>
        public bool CompliteCardPrint(int CardPrintRequestId, string SerialNumber, int ModelVersion, int ErrorCode,
            string Message, DateTime? IssueDate)
        {
            // res stays false unless every step of the check below succeeds.
            var res = false;
            var ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_CompliteCardPrint", CardPrintRequestId, SerialNumber,
                ModelVersion, ErrorCode, Message, IssueDate);
            // Success needs a first table with a row whose first cell unboxes as an int above
            // zero: 1 gives true, while 0, -1, DBNull or a boxed long all give false.
            if (ds is { Tables: { Count: > 0 } } &&
                ds.Tables[0]?.Rows is { Count: > 0 } &&
                ds.Tables[0].Rows[0][0] is int result &&
                result > 0)
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Реализация метода GetLocalityTypes
        /// </summary>
        public async Task<LocalityType[]> GetLocalityTypes()
        {
            var ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetLocalityTypes").ConfigureAwait(false);
            if (ds.Tables.Count < 1)
            {
                Dispose(ds);
                return Array.Empty<LocalityType>();
            }
            var dt = ds.Tables[0];
            var dv = dt.DefaultView;
            if (dv is not { Count: > 0 })
            {
                Dispose(ds);
                return Array.Empty<LocalityType>();
            }
            var localityTypes = ModelViewFactory.Create<LocalityType>(dv);
            Dispose(ds);
            return localityTypes;
        }

        ///// <summary>
        ///// Реализация метода GetLogEventPaged
        ///// </summary>
        public LogEvent[] GetLogEventPaged(ModelLayer.FiltrEvent Filter, ref ModelLayer.Paged Paged)
        {
            // From and To pass through DateManager.ToUTCDate and are placed in quotes as a BETWEEN
            // range inside the WHERE clause the procedure receives.
            string where = string.Format("EventDateTime BETWEEN '{0}' and '{1}'", DateManager.ToUTCDate(Filter.From), DateManager.ToUTCDate(Filter.To));
            // Type 0 means no event type filter; any other value adds a condition, so Type 5
            // appends " and EventTypeID = 5".
            if (Filter.Type != 0)
                where += string.Format(" and EventTypeID = {0}", Filter.Type);

            //объявление параметров для передачи и получения значений из хранимой процедуры
            var prms = new[]{
                 ToParameter("@WhereClause", where),
                 ToParameter("@OrderByClause", string.Empty),
                 ToParameter("@PageIndex", Paged.CurentPage, ParameterDirection.InputOutput),
                 ToParameter("@PageSize", Paged.PageSize, ParameterDirection.InputOutput),
                 ToParameter("@TotalRows", Paged.TotalRow, ParameterDirection.Output),
            };
            //использование хранимой процедуры для получения среза
            var ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_GetEventsPaged", prms);
            // Same two-result-set layout as GetImportToCardCreatorCompletedPaged: rows sit in
            // table 1, and with fewer tables Paged is left as it was.
            if (ds.Tables.Count < 2)
            {
                Dispose(ds);
                return Array.Empty<LogEvent>();
            }
            var dt = ds.Tables[1];
            var dv = dt.DefaultView;
            //выделение памяти под результат
            Paged.CurentPage = (int)prms[2].Value;//текущая страница
            Paged.PageSize = (int)prms[3].Value;//размер страницы
            Paged.TotalRow = (int)prms[4].Value;//количество найденных записей
            if (dv is not { Count: > 0 })
            {
                Dispose(ds);
                return Array.Empty<LogEvent>();
            }
            var events = ModelViewFactory.Create<LogEvent>(dv);
            Dispose(ds);
            return events;
        }

        ///// <summary>
        ///// Реализация метода GetJuridicalPersonTypeList
        ///// </summary>
        public async Task<JuridicalPersonType[]> GetJuridicalPersonTypeList()
        {
            // Fetching and conversion are left to ModelController.GetEntityList; the same holds
            // for the other parameterless list methods below.
            return await ModelController.GetEntityList<JuridicalPersonType>();
        }

        /// <summary>
        ///Реализация метода GetKeysDeviceTypeList
        ///</summary>
        public async Task<KeysDeviceType[]> GetKeysDeviceTypeList()
        {
            return await ModelController.GetEntityList<KeysDeviceType>();
        }

        /// <summary>
        ///Реализация метода GetKeysDeviceModelList
        ///</summary>
        public async Task<KeysDeviceModel[]> GetKeysDeviceModelList()
        {
            return await ModelController.GetEntityList<KeysDeviceModel>();
        }

        /// <summary>
        ///Реализация метода GetKeysDeviceStateList
        ///</summary>
        public async Task<KeysDeviceState[]> GetKeysDeviceStateList()
        {
            return await ModelController.GetEntityList<KeysDeviceState>();
        }

        /// <summary>
        ///Реализация метода GetOfficialRoleList
        ///</summary>
        public async Task<OfficialRole[]> GetOfficialRoleList()
        {
            return await ModelController.GetEntityList<OfficialRole>();
        }

        /// <summary>
        /// Реализация метода GetOfficialRoleCredentials
        /// </summary>
        public async Task<int[]> GetOfficialRoleCredentials(string SessionId, long OfficialRoleId)
        {
            // The array is only created once a non-empty view is confirmed; both empty cases
            // return Array.Empty<int>() instead.
            int[] ofrolcreds = null;
            var pSessionId = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
            // OfficialRoleId is declared long but bound to an Int parameter, so the value has to
            // fit in the int range.
            var pOfficialRoleId = new SqlParameter("OfficialRoleId", SqlDbType.Int) { Value = OfficialRoleId };
            var ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetOfficialRoleCredentials", pSessionId, pOfficialRoleId).ConfigureAwait(false);
            if (ds.Tables.Count < 1)
            {
                Dispose(ds);
                return Array.Empty<int>();
            }
            var dt = ds.Tables[0];
            var dv = dt.DefaultView;
            if (dv is not { Count: > 0 })
            {
                Dispose(ds);
                return Array.Empty<int>();
            }
            // The array is sized from the view's row count and filled in view order, one
            // CredentialId per row.
            ofrolcreds = new int[dv.Count];
            var i = 0;
            foreach (DataRowView drv in dv)
            {
                // The unboxing cast needs an int in CredentialId; a DBNull or a boxed long there
                // throws InvalidCastException.
                ofrolcreds[i] = (int)drv.Row["CredentialId"];
                ++i;
            }
            return ofrolcreds;
        }

        /// <summary>
        /// Реализация метода EnableCredential
        /// </summary>
        public async Task EnableCredential(string SessionId, int OfficialRoleId, int CredentialId)
        {
            var pSessionId = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
            var pOfficialRoleId = new SqlParameter("OfficialRoleId", SqlDbType.Int) { Value = OfficialRoleId };
            var pCredentialId = new SqlParameter("CredentialId", SqlDbType.Int) { Value = CredentialId };
            // Any returned data set is discarded; the only effect is the change the procedure
            // makes in the database. DisableCredential below follows the same shape.
            await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_EnableCredential", pSessionId, pOfficialRoleId, pCredentialId).ConfigureAwait(false);
        }

        /// <summary>
        /// Реализация метода DisableCredential
        /// </summary>
        public async Task DisableCredential(string SessionId, int OfficialRoleId, int CredentialId)
        {
            var pSessionId = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
            var pOfficialRoleId = new SqlParameter("OfficialRoleId", SqlDbType.Int) { Value = OfficialRoleId };
            var pCredentialId = new SqlParameter("CredentialId", SqlDbType.Int) { Value = CredentialId };
            await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_DisableCredential", pSessionId, pOfficialRoleId, pCredentialId).ConfigureAwait(false);
        }

        /// <summary>
        ///Реализация метода GetOrgSubTypeList
        ///</summary>
        public async Task<OrgSubType[]> GetOrgSubTypeList()
        {
            return await ModelController.GetEntityList<OrgSubType>();
        }

        /// <summary>
        ///Реализация метода GetPkiEndEntityStateList
        ///</summary>
        public async Task<PkiEndEntityState[]> GetPkiEndEntityStateList()
        {
            return await ModelController.GetEntityList<PkiEndEntityState>();
        }

        /// <summary>
        ///Реализация метода GetStaffActionTypeList
        ///</summary>
        public async Task<StaffActionType[]> GetStaffActionTypeList()
        {
            return await ModelController.GetEntityList<StaffActionType>();
        }

        /// <summary>
        ///Реализация метода GetStaffJobStatusList
        ///</summary>
        public async Task<StaffJobStatus[]> GetStaffJobStatusList()
        {
            return await ModelController.GetEntityList<StaffJobStatus>();
        }

        ///<summary>
        /// Реализация метода GetSysInfoParam
        ///</summary>
        public async Task<SysInfo> GetSysInfoParam(string ParamName)
        {
            // The name is sent as VarChar, not NVarChar, as it is in SetSysInfoParam.
            var pParamName = new SqlParameter("ParamName", SqlDbType.VarChar) { Value = ParamName };
            var ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetSysInfoParam", pParamName).ConfigureAwait(false);
            if (ds.Tables.Count < 1)
            {
                Dispose(ds);
                // A missing parameter gives a new default SysInfo rather than null, so callers
                // cannot tell an absent name from an empty value by null alone.
                return new SysInfo();
            }
            var dt = ds.Tables[0];
            var dv = dt.DefaultView;
            if (dv is not { Count: > 0 })
            {
                Dispose(ds);
                return new SysInfo();
            }
            // Only the first row is used; any further rows for the same name are ignored.
            return ModelViewFactory.Create<SysInfo>(dv)[0];
        }

        ///<summary>
        /// Реализация метода SetSysInfoParam
        ///</summary>
        public void SetSysInfoParam(string ParamName, string ParamValue)
        {
            var pParamName = new SqlParameter("ParamName", SqlDbType.VarChar) { Value = ParamName };
            var pParamValue = new SqlParameter("ParamValue", SqlDbType.VarChar) { Value = ParamValue };
            // Nothing is returned; the call is made only for its effect on the stored parameter.
            SQLHelper.ExecuteDataSet(_connectionString, "sp_SetSysInfoParam", pParamName, pParamValue);
        }
        #endregion
    }
}
