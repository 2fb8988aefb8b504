/*
 * Wraps SQL Server stored procedures behind typed methods. Each method builds parameters, runs the
 * procedure through SQLHelper and maps result tables into model arrays with ModelViewFactory.
 * Generic entity paging, lookup, update and delete calls are forwarded to a shared
 * ModelController. The constructor gives that controller the same connection string, the sign
 * provider and a reference back to this wrapper. Add, update and delete calls send the model as
 * XML, and report success when the first cell of the first returned row is a positive int. The
 * maintenance-job calls report success when the non-query count is zero.
 */
using DataAccessLayer;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using ModelLayer;
using Microsoft.Data.SqlClient;
using ModelSignProvider;
using System.Data.Common;

using System.IO;
using System.Xml.Serialization;

namespace DataAccessLayer
{
    public partial class CRMWrapper
    {
        /// <summary>
        /// Connection string used by the direct SQLHelper and SqlConnection calls in the class. The
        /// constructor copies the same value into ModelController, so forwarded and direct calls
        /// reach one database.
        /// </summary>
        string _connectionString;
        /// <summary>
        /// Created together with the wrapper and shared by every forwarded entity call. The field
        /// is readonly, so the reference cannot change, but its ConnectionString, SignProvider and
        /// Wrapper are set only in the constructor body below.
        /// </summary>
        public readonly ModelController ModelController = new ModelController();
        /// <summary>
        /// The three controller assignments give it the connection string, the sign provider and a
        /// reference to this instance. Forwarded calls rely on these values being set first.
        /// </summary>
        public CRMWrapper(string ConnectionString, IModelSignProvider SignProvider)
        {
            _connectionString = ConnectionString;
            ModelController.ConnectionString = ConnectionString;
            ModelController.SignProvider = SignProvider;
            ModelController.Wrapper = this;
        }
        /// <summary>
        /// Null-tolerant disposal for DataSet results that are not held in a using declaration.
        /// Setting ds to null changes only this parameter's local copy, so the caller's variable
        /// still refers to the disposed set.
        /// </summary>
        static void Dispose(DataSet ds)
        {
            if (ds != null)
            {
                ds.Dispose();
                ds = null;
            }
        }
        /// <summary>
        /// The SqlParameter(name, value) constructor infers the SQL type from the runtime type of
        /// Value, so an int field of Paged becomes an Int parameter. Output parameters are still
        /// given the current value, which the procedure may overwrite.
        /// </summary>
        SqlParameter ToParameter(string Name, object Value, ParameterDirection Direction)
        {
            SqlParameter param = new SqlParameter(Name, Value);
            param.Direction = Direction;
            return param;
        }
        /// <summary>
        /// Input-only shorthand, used here for the filter clauses.
        /// </summary>
        SqlParameter ToParameter(string Name, object Value)
        {
            return ToParameter(Name, Value, ParameterDirection.Input);
        }

        /// <summary>
        /// Paging state travels through parameters rather than a result set: PageIndex and PageSize
        /// are in-out and TotalRows is out. SessionId and auditEntityViewFilter are not sent to the
        /// procedure. The ref lets the caller see the values read back below.
        /// </summary>
        public AgreementPrintJob[] GetAgreementPrintJobPaged(string SessionId, Filter Filter, ref Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            SqlParameter[] param = new SqlParameter[]
            {  
                ToParameter("@WhereClause", Filter.WhereClause),
                ToParameter("@OrderByClause", Filter.OrderByClause),
                ToParameter("@PageIndex", Paged.CurentPage, ParameterDirection.InputOutput),
                ToParameter("@PageSize", Paged.PageSize, ParameterDirection.InputOutput),
                ToParameter("@TotalRows", Paged.TotalRow, ParameterDirection.Output),
            };
            DataSet ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_GetAgreementPrintJobPaged", param);
            // The rows are expected in the second result set, Tables[1]. With fewer than two sets
            // the page is treated as empty.
            if (ds.Tables.Count < 2 || ds.Tables[1].DefaultView == null)
            {
                Dispose(ds);
                return new AgreementPrintJob[0];
            }
            DataView dv = ds.Tables[1].DefaultView;
            // On an empty page the method returns before the output parameters are read, so Paged
            // keeps the values the caller passed in.
            if (dv != null && dv.Count == 0)
            {
                Dispose(ds);
                return new AgreementPrintJob[0];
            }
            AgreementPrintJob[] result = ModelViewFactory.Create<AgreementPrintJob>(dv);
            // Output values are read by position in param, so reordering the array above would
            // shift these casts. Each is an unboxing cast to int and throws if the value comes
            // back NULL. Example: if the procedure writes 2 back into PageIndex for a request of
            // page 3, CurentPage becomes 2.
            Paged.CurentPage = (int)param[2].Value;
            Paged.PageSize = (int)param[3].Value;
            Paged.TotalRow = (int)param[4].Value;
            Dispose(ds);
            return result;
        }
        /// <summary>
        /// Same parameter layout, result-set position and write-back as GetAgreementPrintJobPaged,
        /// but against the completed-jobs procedure.
        /// </summary>
        public AgreementPrintJob[] GetAgreementPrintJobCompletedPaged(string SessionId, Filter Filter, ref Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            SqlParameter[] param = new SqlParameter[]
            {  
                ToParameter("@WhereClause", Filter.WhereClause),
                ToParameter("@OrderByClause", Filter.OrderByClause),
                ToParameter("@PageIndex", Paged.CurentPage, ParameterDirection.InputOutput),
                ToParameter("@PageSize", Paged.PageSize, ParameterDirection.InputOutput),
                ToParameter("@TotalRows", Paged.TotalRow, ParameterDirection.Output),
            };
            DataSet ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_GetAgreementPrintJobCompletedPaged", param);
            if (ds.Tables.Count < 2 || ds.Tables[1].DefaultView == null)
            {
                Dispose(ds);
                return new AgreementPrintJob[0];
            }
            DataView dv = ds.Tables[1].DefaultView;
            if (dv != null && dv.Count == 0)
            {
                Dispose(ds);
                return new AgreementPrintJob[0];
            }
            AgreementPrintJob[] result = ModelViewFactory.Create<AgreementPrintJob>(dv);
            Paged.CurentPage = (int)param[2].Value;
            Paged.PageSize = (int)param[3].Value;
            Paged.TotalRow = (int)param[4].Value;
            Dispose(ds);
            return result;
        }
        /// <summary>
        /// The returned DataSet is neither inspected nor kept, so true means only that the call
        /// returned without throwing.
        /// </summary>
        public bool CompliteAgreementPrintJob(int AgreementPrintJobId)
        {
            SQLHelper.ExecuteDataSet(_connectionString, "sp_CompliteAgreementJob", AgreementPrintJobId);
            return true;
        }

        /// <summary>
        /// Same shape as the completion call: true whenever the procedure call returns.
        /// </summary>
        public bool RollbackAgreementPrintJob(int AgreementPrintJobId)
        {
            SQLHelper.ExecuteDataSet(_connectionString, "sp_RollbackAgreementJob", AgreementPrintJobId);
            return true;
        }

        /// <summary>
        /// The job is sent as XML and the first cell of the first row is taken as the new id. The
        /// as int? cast gives null for DBNull or any non-int column, and a null id compares false
        /// with 0. Example: first cell 17 sets AgreementPrintJobId to 17 and returns true; no rows
        /// leaves the id unchanged and returns false.
        /// </summary>
        public bool AddAgreementPrintJob(AgreementPrintJob AgreementPrintJob)
        {
            bool result = false;
            DataSet ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_AddAgreementPrintJob", Converter.ToXml(AgreementPrintJob));
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                int? id = ds.Tables[0].Rows[0][0] as int?;
                // The id is written back even when it is null or not positive, so a failed add can
                // clear an id the model already held.
                AgreementPrintJob.AgreementPrintJobId = id;
                if (id > 0)
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// This and the next three methods forward unchanged to the generic ModelController
        /// operations for AgreementTemplate.
        /// </summary>
        public async Task<PagedResult<AgreementTemplate>> GetAgreementTemplatePaged(string SessionId, Filter Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            return await ModelController.GetEntityPaged<AgreementTemplate>(SessionId, Filter, Paged, auditEntityViewFilter);
        }
        public async Task<AgreementTemplate> GetAgreementTemplateById(string SessionId, int Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
        {
            return await ModelController.GetEntityById<AgreementTemplate>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
        }

        public async Task<AgreementTemplate> UpdateAgreementTemplate(string SessionId, AgreementTemplate entity)
        {
            return await ModelController.UpdateEntity<AgreementTemplate>(SessionId, entity);
        }
        public async Task DeleteAgreementTemplate(string SessionId, int Id)
        {
            await ModelController.DeleteEntity<AgreementTemplate>(SessionId, Id);
        }

        /// <summary>
        /// Same id rule as AddAgreementPrintJob, with the first cell written back to
        /// PhysicalBnakAccountID.
        /// </summary>
        public bool AddPhysicalBankAccount(PhysicalBankAccount Model)
        {
            bool result = false;
            DataSet ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_AddPhisicalBankAccount", Converter.ToXml(Model));
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                int? id = ds.Tables[0].Rows[0][0] as int?;
                Model.PhysicalBnakAccountID = id;
                if (id > 0)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// True only when the first cell of the first row is a positive int. Unlike the add, the
        /// model's id is not touched.
        /// </summary>
        public bool UpdatePhysicalBankAccount(PhysicalBankAccount Model)
        {
            bool result = false;
            DataSet ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_UpdatePhysicalBankAccount", Converter.ToXml(Model));
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
            {
                int? id = ds.Tables[0].Rows[0][0] as int?;
                if (id.HasValue)
                    if (id > 0)
                    {
                        result = true;
                    }
            }

            return result;
        }

        /// <summary>
        /// Same success rule as the physical account update, for the personal account procedure.
        /// </summary>
        public bool UpdatePersonalBankAccount(PersonalBankAccount Model)
        {
            bool result = false;
            DataSet ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_UpdatePersonalBankAccount", Converter.ToXml(Model));
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
            {
                int? id = ds.Tables[0].Rows[0][0] as int?;
                if (id.HasValue)
                    if (id > 0)
                    {
                        result = true;
                    }
            }
            return result;
        }

        /// <summary>
        /// The id is passed positionally to SQLHelper. True only for a positive int in the first
        /// returned cell.
        /// </summary>
        public bool DeletePersonalBankAccount(int PersonalBankAccountId)
        {
            bool result = false;
            DataSet ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_DeletePersonalBankAccount", PersonalBankAccountId);
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
            {
                int? id = ds.Tables[0].Rows[0][0] as int?;
                if (id.HasValue)
                    if (id > 0)
                    {
                        result = true;
                    }
            }
            return result;
        }
        /// <summary>
        /// Unlike most list reads here, a missing or empty result gives null rather than an empty
        /// array, so callers must null-check.
        /// </summary>
        public PersonalBankAccount[] GetPersonalBankAccount(int PersonId, bool IsOwnerJuridical)
        {
            DataSet ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_GetPersonalBankAccount", PersonId, IsOwnerJuridical);
            if (ds.Tables.Count == 0 || ds.Tables[0].DefaultView == null)
            {
                Dispose(ds);
                return null;
            }
            DataView dv = ds.Tables[0].DefaultView;
            if (dv != null && dv.Count == 0)
            {
                Dispose(ds);
                return null;
            }
            PersonalBankAccount[] result = ModelViewFactory.Create<PersonalBankAccount>(dv);
            Dispose(ds);
            return result;
        }
        /// <summary>
        /// Only the first row is mapped. Null means there was no result set or no row.
        /// </summary>
        public PhysicalBankAccount GetPhysicalBankAccount(int PhisicalPersonalId)
        {
            DataSet ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_GetPhysicalBankAccount", PhisicalPersonalId);
            if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
            {
                Dispose(ds);
                return null;
            }
            DataView dv = ds.Tables[0].DefaultView;
            if (dv != null && dv.Count == 0)
            {
                Dispose(ds);
                return null;
            }
            PhysicalBankAccount result = ModelViewFactory.CreateModel<PhysicalBankAccount>(dv[0]);
            return result;
        }
        /// <summary>
        /// Sends the person id and the acting user id positionally. True only for a positive int in
        /// the first cell.
        /// </summary>
        public bool DeletePhysicalBankAccount(int PhisicalPersonalId, int ActionUserID)
        {
            bool result = false;
            DataSet ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_DeletePhysicalBankAccount", PhisicalPersonalId, ActionUserID);
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
            {
                int? id = ds.Tables[0].Rows[0][0] as int?;
                if (id.HasValue)
                    if (id > 0)
                    {
                        result = true;
                    }
            }
            return result;
        }

        /// <summary>
        /// Lookup-list read: the first result set is mapped to models, and an empty array is
        /// returned when it is missing or has no rows. The chip type, action type, country and
        /// credential reads below follow the same shape.
        /// </summary>
        public async Task<BloodGroup[]> GetBloodGroups()
        {
            DataSet ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetBloodGroups").ConfigureAwait(false);
            if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
            {
                Dispose(ds);
                return new BloodGroup[0];
            }
            DataView dv = ds.Tables[0].DefaultView;
            if (dv != null && dv.Count == 0)
            {
                Dispose(ds);
                return new BloodGroup[0];
            }
            BloodGroup[] result = ModelViewFactory.Create<BloodGroup>(dv);
            Dispose(ds);
            return result;
        }

        /// <summary>
        /// Same add rule: CardPrintRequestId receives the first cell even when it is null.
        /// </summary>
        public bool AddCardPrintRequest(CardPrintRequest cardPrintRequest)
        {
            bool result = false;
            DataSet ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_AddCardPrintRequest", Converter.ToXml(cardPrintRequest));
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                int? id = ds.Tables[0].Rows[0][0] as int?;
                cardPrintRequest.CardPrintRequestId = id;
                if (id > 0)
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// Same positive-id success rule as the other deletes. The returned id is not stored
        /// anywhere.
        /// </summary>
        public bool DeleteCardPrintRequest(int CardPrintRequestId)
        {
            bool result = false;
            DataSet ds = SQLHelper.ExecuteDataSet(_connectionString, "DeleteCardPrintRequest", CardPrintRequestId);
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                int? id = ds.Tables[0].Rows[0][0] as int?;
                if (id > 0)
                {
                    result = true;
                }
            }
            return result;
        }

        public async Task<CertActionType[]> GetCertActionTypes()
        {
            DataSet ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetCertActionTypes").ConfigureAwait(false);
            if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
            {
                Dispose(ds);
                return Array.Empty<CertActionType>();
            }
            DataView dv = ds.Tables[0].DefaultView;
            if (dv != null && dv.Count == 0)
            {
                Dispose(ds);
                return Array.Empty<CertActionType>();
            }
            CertActionType[] result = ModelViewFactory.Create<CertActionType>(dv);
            Dispose(ds);
            return result;
        }

        public ChipType[] GetChipTypes()
        {

            DataSet ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_GetChipTypes");
            if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
            {
                Dispose(ds);
                return new ChipType[0];
            }
            DataView dv = ds.Tables[0].DefaultView;
            if (dv != null && dv.Count == 0)
            {
                Dispose(ds);
                return new ChipType[0];
            }
            ChipType[] result = ModelViewFactory.Create<ChipType>(dv);
            Dispose(ds);
            return result;

        }

        /// <summary>
        /// Maps a different procedure into the same ChipType model as GetChipTypes.
        /// </summary>
        public ChipType[] GetPrimaryChipTypes()
        {

            DataSet ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_GetPrimaryChipTypes");
            if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
            {
                Dispose(ds);
                return new ChipType[0];
            }
            DataView dv = ds.Tables[0].DefaultView;
            if (dv != null && dv.Count == 0)
            {
                Dispose(ds);
                return new ChipType[0];
            }
            ChipType[] result = ModelViewFactory.Create<ChipType>(dv);
            Dispose(ds);
            return result;

        }

        /// <summary>
        /// These four forward unchanged to the generic ModelController operations for
        /// ClientAgreement.
        /// </summary>
        public async Task<PagedResult<ClientAgreement>> GetClientAgreementPaged(string SessionId, Filter Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            return await ModelController.GetEntityPaged<ClientAgreement>(SessionId, Filter, Paged, auditEntityViewFilter);
        }
        public async Task<ClientAgreement> GetClientAgreementById(string SessionId, long Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
        {
            return await ModelController.GetEntityById<ClientAgreement>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
        }

        public async Task<ClientAgreement> UpdateClientAgreement(string SessionId, ClientAgreement entity)
        {
            return await ModelController.UpdateEntity<ClientAgreement>(SessionId, entity);
        }
        public async Task DeleteClientAgreement(string SessionId, long Id)
        {
            await ModelController.DeleteEntity<ClientAgreement>(SessionId, Id);
        }
        /// <summary>
        /// Returns the first matching agreement, or null when there is none. Any extra rows are
        /// ignored.
        /// </summary>
        public ClientAgreement GetClientAgreementByPkiEndEntityId(long PkiEndEntityId)
        {
            DataSet ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_GetAgreementByPkiEndEntityId", PkiEndEntityId);
            if (ds.Tables.Count == 0 || ds.Tables[0].DefaultView == null)
            {
                Dispose(ds);
                return null;
            }
            DataView dv = ds.Tables[0].DefaultView;

            if (dv.Count == 0)
            {
                Dispose(ds);
                return null;
            }
            Dispose(ds);
            return ModelViewFactory.CreateModel<ClientAgreement>(dv[0]);
        }

        /// <summary>
        /// The agreement is sent as XML. True only when the first cell of the first row is a
        /// positive int.
        /// </summary>
        public bool SignClientAgreement(ClientAgreement Agreement)
        {
            bool result = false;
            DataSet ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_SignAgreement", Converter.ToXml(Agreement));
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
            {
                int? id = ds.Tables[0].Rows[0][0] as int?;
                if (id.HasValue)
                    if (id > 0)
                    {
                        result = true;
                    }
            }
            return result;
        }

        /// <summary>
        /// The entity kind is given by the type argument value rather than by a generic parameter,
        /// and the result comes back as the ModelEntity base type.
        /// </summary>
        public Task<ModelEntity> GetEntityById(string SessionId, long Id, EnityType type, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
        {
            return ModelController.GetEntityById(SessionId, Id, type, auditEntityFilter, auditEntityViewFilter);
        }

        /// <summary>
        /// ValueTask wrappers over the controller's generic paging. Entities are constrained to
        /// ModelEntity and views to ModelViewBase.
        /// </summary>
        public async ValueTask<PagedResult<T>> GetEntityPaged<T>(string SessionId, Filter Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter) where T : ModelEntity, new()
        {
            return await ModelController.GetEntityPaged<T>(SessionId, Filter, Paged, auditEntityViewFilter).ConfigureAwait(false);
        }
        public async ValueTask<PagedResult<T>> GetEntityViewPaged<T>(string SessionId, Filter Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter) where T : ModelViewBase, new()
        {
            return await ModelController.GetEntityViewPaged<T>(SessionId, Filter, Paged, auditEntityViewFilter).ConfigureAwait(false);
        }
        /// <summary>
        /// Returns the first column of the first row as text. A NULL there becomes an empty string
        /// through DBNull.ToString(), while no row gives null.
        /// </summary>
        public XMLQuery GetXMLQuery(int AgreementId, string ColumnList)
        {
            DataSet ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_GetXMLQuery", AgreementId, ColumnList);
            if (ds.Tables.Count == 0 || ds.Tables[0].DefaultView == null)
            {
                Dispose(ds);
                return null;

            }
            DataView dv = ds.Tables[0].DefaultView;

            if (dv.Count == 0)
            {
                Dispose(ds);
                return null;
            }
            Dispose(ds);
            return new XMLQuery() { Result = dv[0][0].ToString() };
        }


        public async Task<Country[]> GetCountry()
        {
            DataSet ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetCountries").ConfigureAwait(false);
            if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
            {
                Dispose(ds);
                return new Country[0];
            }
            DataView dv = ds.Tables[0].DefaultView;
            if (dv != null && dv.Count == 0)
            {
                Dispose(ds);
                return Array.Empty<Country>();
            }
            Country[] result = ModelViewFactory.Create<Country>(dv);
            Dispose(ds);
            return result;
        }
        public async Task<Credential[]> GetCredentials()
        {
            DataSet ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetCredentials").ConfigureAwait(false);
            if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
            {
                Dispose(ds);
                return Array.Empty<Credential>();
            }
            DataView dv = ds.Tables[0].DefaultView;
            if (dv != null && dv.Count == 0)
            {
                Dispose(ds);
                return Array.Empty<Credential>();
            }
            return ModelViewFactory.Create<Credential>(dv);
        }

        /// <summary>
        /// Shared reader for the srv methods. The using declaration disposes the DataSet, and the
        /// first result set is mapped, with an empty array when it is missing or has no rows. Being
        /// static, it takes the connection string as an argument.
        /// </summary>
        public static async Task<T[]> ExecSpAndConvertData<T>(string ConnectionString, string StoredProcedureName, params SqlParameter[] parameters)
            where T : Model, new()
        {
            using DataSet ds = await SQLHelper.ExecuteDataSetAsync(ConnectionString, StoredProcedureName, parameters).ConfigureAwait(false);
            if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
            {
                return Array.Empty<T>();
            }

            DataView dv = ds.Tables[0].DefaultView;
            if (dv != null && dv.Count == 0)
            {
                return Array.Empty<T>();
            }
            return ModelViewFactory.Create<T>(dv);
        }

        /// <summary>
        /// Each srv read sends only the session token, typed NVarChar, and maps the rows into its
        /// own model type.
        /// </summary>
        public Task<DbServerSizes[]> srvGetDbServerSizes(string SessionId)
        {
            SqlParameter prmSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };

            return ExecSpAndConvertData<DbServerSizes>(_connectionString, "sp_srvGetDbServerSizes", prmSessionToken);
        }

        public Task<DbSpaceUsed[]> srvGetDbSpaceUsed(string SessionId)
        {
            SqlParameter prmSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };

            return ExecSpAndConvertData<DbSpaceUsed>(_connectionString, "sp_srvGetDbSpaceUsed", prmSessionToken);
        }

        public Task<MaintenanceJobInfo[]> srvGetMaintenanceJobs(string SessionId)
        {
            SqlParameter prmSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };

            return ExecSpAndConvertData<MaintenanceJobInfo>(_connectionString, "sp_srvGetMaintenanceJobs", prmSessionToken);
        }

        public Task<MaintenanceJobRegistry[]> srvGetVisibleMaintenanceJobs(string SessionId)
        {
            SqlParameter prmSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };

            return ExecSpAndConvertData<MaintenanceJobRegistry>(_connectionString, "sp_srvGetVisibleMaintenanceJobs", prmSessionToken);
        }

        /// <summary>
        /// JobAspect is always sent as 1. When JobGuid is omitted, the parameter's Value is null
        /// rather than DBNull.Value.
        /// </summary>
        public Task<MaintenanceJobInfo[]> srvGetMaintenanceJobInfo(string SessionId, short JobCode, Guid? JobGuid = null)
        {
            SqlParameter prmSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
            SqlParameter prmJobGuid = new SqlParameter("JobGuid", SqlDbType.UniqueIdentifier) { Value = JobGuid };
            SqlParameter prmJobCode = new SqlParameter("JobCode", SqlDbType.SmallInt) { Value = JobCode };
            SqlParameter prmJobAspect = new SqlParameter("JobAspect", SqlDbType.TinyInt) { Value = 1 };

            return ExecSpAndConvertData<MaintenanceJobInfo>(_connectionString, "sp_srvGetMaintenanceJobInfo", prmSessionToken, prmJobGuid, prmJobCode, prmJobAspect);
        }

        public async Task<bool> srvEnableMaintenanceJob(string SessionId, bool Enabled, short JobCode, Guid? JobGuid = null)
        {
            SqlParameter prmSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
            SqlParameter prmJobGuid = new SqlParameter("JobGuid", SqlDbType.UniqueIdentifier) { Value = JobGuid };
            SqlParameter prmJobCode = new SqlParameter("JobCode", SqlDbType.SmallInt) { Value = JobCode };
            // The bool is sent as 1 or 0 for the Bit parameter.
            SqlParameter prmEnabled = new SqlParameter("Enabled", SqlDbType.Bit) { Value = Enabled ? 1 : 0 };

            int res = await SQLHelper.ExecuteNonQueryAsync(
                _connectionString,
                "sp_srvEnableMaintenanceJob",
                prmSessionToken,
                prmJobGuid,
                prmJobCode,
                prmEnabled).ConfigureAwait(false);

            // True only when the non-query count is 0, so the result depends on how the procedure
            // reports affected rows.
            return res == 0;
        }

        /// <summary>
        /// Same parameters as the enable call minus Enabled, and the same zero-count success rule.
        /// </summary>
        public async Task<bool> srvStartMaintenanceJob(string SessionId, short JobCode, Guid? JobGuid = null)
        {
            SqlParameter prmSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
            SqlParameter prmJobGuid = new SqlParameter("JobGuid", SqlDbType.UniqueIdentifier) { Value = JobGuid };
            SqlParameter prmJobCode = new SqlParameter("JobCode", SqlDbType.SmallInt) { Value = JobCode };

            int res = await SQLHelper.ExecuteNonQueryAsync(
                _connectionString,
                "sp_srvStartMaintenanceJob",
                prmSessionToken,
                prmJobGuid,
                prmJobCode);

            return res == 0;
        }

    }
}
