/*
 * Reads and writes model entities in SQL Server only through stored procedures, and maps the
 * returned DataSet tables into model objects with ModelViewFactory. Some procedure names are built
 * from the entity class name, such as sp_Update{ClassName} or sp_GetDependOn{ClassName}. Others
 * are shared procedures that take the entity type as a TinyInt id. The paged readers send the
 * caller's Paged page index and size in and write the values the procedure returns back into that
 * same object. The signed UpdateEntity overloads first run VerifyEntitySignature, which uses
 * Wrapper and SignProvider. ConnectionString must be set before any data call.
 */
using Microsoft.Data.SqlClient;
using ModelLayer;
using ModelSignProvider;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace DataAccessLayer
{
    public sealed partial class ModelController 
    {
        /// <summary>
        /// Passed to every SQLHelper call. It starts as a null-forgiving null, so it has to be
        /// assigned before any method here touches the database.
        /// </summary>
        public string ConnectionString { get; set; } = null!;
        /// <summary>
        /// Read only by VerifyEntitySignature. When it is null, signature checking is skipped even
        /// if the configuration asks for it.
        /// </summary>
        public IModelSignProvider SignProvider { get; internal set; } = null!;
        /// <summary>
        /// VerifyEntitySignature calls GetConfigOptions on this before it checks anything else, so
        /// it must be set before any signed UpdateEntity overload runs. It also supplies the
        /// current operator's certificate link and the lookup of that link.
        /// </summary>
        public CRMWrapper Wrapper { get; internal set; } = null!;

        /// <summary>
        /// Disposes the set when it is not null. Setting the parameter to null clears only this
        /// local copy, so callers return right after calling it and never touch the set again.
        /// </summary>
        private void Dispose(DataSet ds)
        {
            if (ds != null)
            {
                ds.Dispose();
                ds = null!;
            }
        }

        /// <summary>
        /// Builds a result array of the same length and order as the input, copying EntityTypeId
        /// into EnityType and LinkCount into LinkCount. An empty input gives an empty array.
        /// </summary>
        public EnityCountList[] GetEnityCountList(EnityCount[] enityCount)
        {
            EnityCountList[] obj = new EnityCountList[enityCount.Length];
            int i = 0;
            foreach (var item in enityCount)
            {
                EnityCountList enityCountList = new();
                enityCountList.EnityType = item.EntityTypeId;
                enityCountList.LinkCount = item.LinkCount;
                obj[i] = enityCountList;
                i++;
            }
            return obj;
        }

        /// <summary>
        /// Resolves the entity type id from T and builds one parameter set. It then calls the
        /// "Latest" procedure, or the "ActualOn" procedure when the filter carries an ActualOn
        /// time, which adds that time as a DateTime2 parameter. Rows are read from the second
        /// result table and mapped to T. The caller's Paged object is updated from the output
        /// parameters and is also the object placed in the returned PagedResult.
        /// </summary>
        public async Task<PagedResult<T>> GetEntityPaged<T>(string SessionId, Filter Filter, Paged Paged, AuditEntityViewFilter? auditEntityViewFilter) where T : ModelEntity, new()
        {
            var entityType = ModelEntity.GetEntityType(typeof(T));
            //Call Stored Procedure
            
            SqlParameter paramSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
            // The enum value is narrowed to a byte to match the TinyInt parameter the shared
            // procedures take.
            SqlParameter paramEntityTypeId = new SqlParameter("EntityTypeId", SqlDbType.TinyInt) { Value = (byte)entityType };
            SqlParameter paramWhereClause = new SqlParameter("WhereClause", Filter.WhereClause);
            SqlParameter paramOrderByClause = new SqlParameter("OrderByClause", Filter.OrderByClause);
            // PageIndex and PageSize are InputOutput so the procedure can hand back adjusted
            // values, and the code reads them back below. TotalRows is output only, so the value
            // the caller sent is not used as input.
            SqlParameter paramPageIndex = new SqlParameter("PageIndex", Paged.CurentPage) { Direction = ParameterDirection.InputOutput };
            SqlParameter paramPageSize = new SqlParameter("PageSize", Paged.PageSize) { Direction = ParameterDirection.InputOutput };
            SqlParameter paramTotalRows = new SqlParameter("TotalRows", Paged.TotalRow) { Direction = ParameterDirection.Output };
            // With no filter, the procedure receives IncludeActual = 1 and IncludeDeleted = 0. A
            // filter overrides each flag on its own.
            SqlParameter paramIncludeActual = new SqlParameter("IncludeActual", SqlDbType.Bit) { Value = auditEntityViewFilter?.IncludeActual ?? true };
            SqlParameter paramIncludeDeleted = new SqlParameter("IncludeDeleted", SqlDbType.Bit) { Value = auditEntityViewFilter?.IncludeDeleted ?? false };

            using DataSet ds = auditEntityViewFilter?.ActualOn is null ? 
                await SQLHelper.ExecuteDataSetAsync(ConnectionString, "sp_GetEntityLatestPaged", paramSessionToken, paramWhereClause, paramOrderByClause, paramPageIndex, paramEntityTypeId, paramIncludeActual, paramIncludeDeleted, paramPageSize, paramTotalRows).ConfigureAwait(false) :
                await SQLHelper.ExecuteDataSetAsync(ConnectionString, "sp_GetEntityActualOnPaged", paramSessionToken, paramWhereClause, paramOrderByClause, paramPageIndex, paramEntityTypeId, new SqlParameter("ActualOn", SqlDbType.DateTime2) { Value = auditEntityViewFilter?.ActualOn }, paramIncludeActual, paramIncludeDeleted, paramPageSize, paramTotalRows).ConfigureAwait(false);
            // The paged rows are expected in Tables[1], so a result with fewer than two tables is
            // treated as "no data". In that case Paged is returned with the values the caller
            // sent, and TotalRow is not refreshed.
            if (ds.Tables.Count < 2 || ds.Tables[1].DefaultView == null)
                return new PagedResult<T>(new T[0], Paged);
            DataView? data = ds.Tables[1].DefaultView; //Get Paged

            // An empty page also returns before the output parameters are read. The caller's Paged
            // therefore still holds its input page index, size and total.
            if (data != null && data.Count == 0)
                return new PagedResult<T>(new T[0], Paged);

            T[] records = ModelViewFactory.Create<T>(data);

            // The output values are cast straight to int. If the procedure leaves any of them as
            // DBNull, the cast throws instead of returning a page.
            Paged.CurentPage = (int)paramPageIndex.Value;
            Paged.PageSize = (int)paramPageSize.Value;
            Paged.TotalRow = (int)paramTotalRows.Value;
            return new PagedResult<T>(records, Paged);
        }

        /// <summary>
        /// Follows the same flow as GetEntityPaged, but for view types and the *ViewPaged
        /// procedures. The type id is still resolved through ModelEntity.GetEntityType on the view
        /// type T.
        /// </summary>
        public async Task<PagedResult<T>> GetEntityViewPaged<T>(string SessionId, Filter Filter, Paged Paged, AuditEntityViewFilter? auditEntityViewFilter) where T : ModelViewBase, new()
        {
            ModelLayer.EnityType entityType = ModelLayer.ModelEntity.GetEntityType(typeof(T));
            //Call Stored Procedure

            SqlParameter paramSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
            SqlParameter paramEntityTypeId = new SqlParameter("EntityTypeId", SqlDbType.TinyInt) { Value = (byte)entityType };
            SqlParameter paramWhereClause = new SqlParameter("WhereClause", Filter.WhereClause);
            SqlParameter paramOrderByClause = new SqlParameter("OrderByClause", Filter.OrderByClause);
            SqlParameter paramPageIndex = new SqlParameter("PageIndex", Paged.CurentPage) { Direction = ParameterDirection.InputOutput };
            SqlParameter paramPageSize = new SqlParameter("PageSize", Paged.PageSize) { Direction = ParameterDirection.InputOutput };
            SqlParameter paramTotalRows = new SqlParameter("TotalRows", Paged.TotalRow) { Direction = ParameterDirection.Output };
            SqlParameter paramIncludeActual = new SqlParameter("IncludeActual", SqlDbType.Bit) { Value = auditEntityViewFilter?.IncludeActual ?? true };
            SqlParameter paramIncludeDeleted = new SqlParameter("IncludeDeleted", SqlDbType.Bit) { Value = auditEntityViewFilter?.IncludeDeleted ?? false };

            using DataSet ds = auditEntityViewFilter?.ActualOn is null ? 
                await SQLHelper.ExecuteDataSetAsync(ConnectionString, "sp_GetEntityLatestViewPaged", paramSessionToken, paramWhereClause, paramOrderByClause, paramPageIndex, paramEntityTypeId, paramIncludeActual, paramIncludeDeleted, paramPageSize, paramTotalRows).ConfigureAwait(false) :
                await SQLHelper.ExecuteDataSetAsync(ConnectionString, "sp_GetEntityActualOnViewPaged", paramSessionToken, paramWhereClause, paramOrderByClause, paramPageIndex, paramEntityTypeId, new SqlParameter("ActualOn", SqlDbType.DateTime2) { Value = auditEntityViewFilter?.ActualOn }, paramIncludeActual, paramIncludeDeleted, paramPageSize, paramTotalRows).ConfigureAwait(false);
            // Same rule as the entity reader: the rows must be in the second table, or an empty
            // result comes back with Paged unchanged.
            if (ds.Tables.Count < 2 || ds.Tables[1].DefaultView == null)
                return new PagedResult<T>(new T[0], Paged);
            DataView? data = ds.Tables[1].DefaultView; //Get Paged
            
            if (data != null && data.Count == 0)
                return new PagedResult<T>(new T[0], Paged);

            T[] records = ModelViewFactory.Create<T>(data);

            // Copies the procedure's final page index, page size and total row count into the
            // caller's Paged. The same instance goes into the result.
            Paged.CurentPage = (int)paramPageIndex.Value;
            Paged.PageSize = (int)paramPageSize.Value;
            Paged.TotalRow = (int)paramTotalRows.Value;
            return new PagedResult<T>(records, Paged);
        }

        /// <summary>
        /// Always calls sp_GetEntityLatestViewPaged with the fixed DeferredStaffJob type id and
        /// never calls the ActualOn procedure. A point-in-time request is expressed instead by
        /// appending a cutoff on vw.Created to the WHERE text.
        /// </summary>
        public async Task<PagedResult<ModelLayer.DeferredStaffJobView>> GetDeferredStaffJobViewPaged(string SessionId, Filter Filter, Paged Paged, AuditEntityViewFilter? auditEntityViewFilter)
        {
            // A filter that explicitly turns IncludeActual off returns an empty page without a
            // database call. CurentPage and TotalRow are zeroed, and PageSize is left as the
            // caller sent it.
            if(auditEntityViewFilter is not null && auditEntityViewFilter.IncludeActual == false)
            {
                Paged.CurentPage = 0;
                Paged.TotalRow = 0;
                return new PagedResult<ModelLayer.DeferredStaffJobView>(new ModelLayer.DeferredStaffJobView[0], Paged);
            }

            SqlParameter paramSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
            SqlParameter paramEntityTypeId = new SqlParameter("EntityTypeId", SqlDbType.TinyInt) { Value = (byte)ModelLayer.EnityType.DeferredStaffJob };
            // The where clause may be null or blank; the IsNullOrWhiteSpace check below decides
            // whether the cutoff is joined with AND or becomes the whole clause.
            string deferredWhereClause = Filter.WhereClause!;
            // The cutoff is formatted to whole seconds, so fractional seconds are dropped: an
            // ActualOn of 10:00:00.7 becomes '…10:00:00', and a row created at 10:00:00.3 falls
            // outside it. For example, "StaffId = 5" becomes "StaffId = 5 AND vw.Created <= '…'",
            // and an empty clause becomes just the cutoff.
            if (auditEntityViewFilter?.ActualOn is not null)
            {
                if (!string.IsNullOrWhiteSpace(deferredWhereClause))
                    deferredWhereClause += $" AND vw.Created <= '{auditEntityViewFilter.ActualOn.Value:yyyy-MM-dd HH:mm:ss}'";
                else
                    deferredWhereClause = $"vw.Created <= '{auditEntityViewFilter.ActualOn.Value:yyyy-MM-dd HH:mm:ss}'";
            }
            SqlParameter paramWhereClause = new SqlParameter("WhereClause", deferredWhereClause);
            SqlParameter paramOrderByClause = new SqlParameter("OrderByClause", Filter.OrderByClause);
            SqlParameter paramPageIndex = new SqlParameter("PageIndex", Paged.CurentPage) { Direction = ParameterDirection.InputOutput };
            SqlParameter paramPageSize = new SqlParameter("PageSize", Paged.PageSize) { Direction = ParameterDirection.InputOutput };
            SqlParameter paramTotalRows = new SqlParameter("TotalRows", Paged.TotalRow) { Direction = ParameterDirection.Output };

            // By this point the early return has ruled out IncludeActual being false. A null
            // filter, or a null flag, falls back to true, so this parameter is always sent as 1.
            SqlParameter paramIncludeActual = new SqlParameter("IncludeActual", SqlDbType.Bit) { Value = auditEntityViewFilter?.IncludeActual ?? true };
            SqlParameter paramIncludeDeleted = new SqlParameter("IncludeDeleted", SqlDbType.Bit) { Value = auditEntityViewFilter?.IncludeDeleted ?? false };

            using DataSet ds = 
                await SQLHelper.ExecuteDataSetAsync(ConnectionString, "sp_GetEntityLatestViewPaged", paramSessionToken, paramWhereClause, paramOrderByClause, paramPageIndex, paramEntityTypeId, paramIncludeActual, paramIncludeDeleted, paramPageSize, paramTotalRows).ConfigureAwait(false);
            // The same two-table rule applies: with no Tables[1], an empty page is returned and
            // Paged keeps its input values.
            if (ds.Tables.Count < 2 || ds.Tables[1].DefaultView == null)
                return new PagedResult<ModelLayer.DeferredStaffJobView>(new ModelLayer.DeferredStaffJobView[0], Paged);
            DataView? data = ds.Tables[1].DefaultView; //Get Paged

            if (data != null && data.Count == 0)
                return new PagedResult<ModelLayer.DeferredStaffJobView>(new ModelLayer.DeferredStaffJobView[0], Paged);

            ModelLayer.DeferredStaffJobView[] records = ModelViewFactory.Create<ModelLayer.DeferredStaffJobView>(data);

            // Only reached when rows were returned. A DBNull output value makes these casts throw.
            Paged.CurentPage = (int)paramPageIndex.Value;
            Paged.PageSize = (int)paramPageSize.Value;
            Paged.TotalRow = (int)paramTotalRows.Value;
            return new PagedResult<ModelLayer.DeferredStaffJobView>(records, Paged);
        }

        /// <summary>
        /// Needs a primary key bound on T, or it throws. It calls a list procedure named after the
        /// class, with no session token and no parameters, and maps every row of the first table to
        /// T. The early-return paths dispose the DataSet before returning an empty array.
        /// </summary>
        public async Task<T[]> GetEntityList<T>() where T : Model, new()
        {
            var info = SqlModel.GetPrimaryKeyInfo<T>();
            if (info==null) 
                throw new Exception("The entity has not the primary key in BindAttribute");
            _ = info.Name;
            Type type = typeof(T);
            var classname = type.Name;
            // Pluralises the class name. A name not ending in 's' gets "s" (Staff → sp_GetStaffs),
            // and one ending in 's' gets "es" (Status → sp_GetStatuses). The check is
            // case-sensitive, so a trailing 'S' counts as "not s".
            var storedProRrocedure = classname[classname.Length - 1] !='s' ? string.Format("sp_Get{0}s", classname): string.Format("sp_Get{0}es", classname);
            DataSet ds = await SQLHelper.ExecuteDataSetAsync(ConnectionString, storedProRrocedure).ConfigureAwait(false);
            if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
            {
                Dispose(ds);
                return Array.Empty<T>();
            }

            DataView? data = ds.Tables[0].DefaultView; //Get Paged

            if (data != null && data.Count == 0)
            {
                Dispose(ds);
                return Array.Empty<T>();
            }
            return ModelViewFactory.Create<T>(data);
        }

        /// <summary>
        /// Uses the runtime entityType both to choose the procedure's type id and to pick the
        /// mapping in ModelViewFactory.Create. It returns null when there is no first table or it
        /// is empty. When several rows come back, only the first is returned.
        /// </summary>
        public async Task<ModelEntity?> GetEntityById(string SessionId, long Id, EnityType entityType,
            AuditEntityFilter? auditEntityFilter, AuditEntityViewFilter? auditEntityViewFilter)
        {
            using DataSet ds = await ExecuteGetEntityById(SessionId, Id, auditEntityFilter, auditEntityViewFilter, entityType).ConfigureAwait(false);
            if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
                return null!;

            DataView? data = ds.Tables[0].DefaultView; //Get Paged

            if (data != null && data.Count == 0)
                return null!;
            return ModelViewFactory.Create(data, entityType)[0];
        }

        /// <summary>
        /// The entity type comes from T. When nothing is found it returns default(T), which is null
        /// because T is a ModelEntity class, even though the signature says T. As with the
        /// non-generic overload, only the first row is used.
        /// </summary>
        public async Task<T> GetEntityById<T>(string SessionId, object Id, AuditEntityFilter? auditEntityFilter, AuditEntityViewFilter? auditEntityViewFilter)
            where T : ModelEntity, new()
        {
            ModelLayer.EnityType entityType = ModelLayer.ModelEntity.GetEntityType(typeof(T));
            using DataSet ds = await ExecuteGetEntityById(SessionId, Id, auditEntityFilter, auditEntityViewFilter, entityType).ConfigureAwait(false);
            if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
                return default(T);

            DataView? data = ds.Tables[0].DefaultView; //Get Paged

            if (data != null && data.Count == 0)
                return default(T);
            return ModelViewFactory.Create<T>(data)[0];
        }

        /// <summary>
        /// Chooses between the point-in-time procedure and the latest-version procedure. Id is sent
        /// as a BigInt, so the object passed in must be convertible to a 64-bit integer.
        /// </summary>
        private async Task<DataSet> ExecuteGetEntityById(string SessionId, object Id, AuditEntityFilter? auditEntityFilter, AuditEntityViewFilter? auditEntityViewFilter, ModelLayer.EnityType entityType)
        {
            SqlParameter paramSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
            SqlParameter paramId = new SqlParameter("EntityId", SqlDbType.BigInt) { Value = Id };
            SqlParameter paramEntityType = new SqlParameter("EntityTypeId", SqlDbType.TinyInt) { Value = (byte)entityType };
            //Call Stored Procedure
            DateTime? actOn = auditEntityFilter != null ? auditEntityFilter.Outdated is null ? null : auditEntityFilter.Outdated.Value.AddTicks(-1) : auditEntityViewFilter?.ActualOn;
            return actOn is not null ?
                await SQLHelper.ExecuteDataSetAsync(ConnectionString, "sp_GetEntityActualOnById", paramSessionToken, paramId, paramEntityType, new SqlParameter("ActualOn", SqlDbType.DateTime2) { Value = actOn.Value }).ConfigureAwait(false) :
                await SQLHelper.ExecuteDataSetAsync(ConnectionString, "sp_GetEntityLatestById", paramSessionToken, paramId, paramEntityType).ConfigureAwait(false);
        }

        /// <summary>
        /// Inserts or updates through sp_Update{ClassName}, binding every property SqlModel maps as
        /// a named parameter. Created and Updated are sent as DBNull InputOutput parameters, and
        /// the primary key is InputOutput, so all three can come back from the procedure. For a new
        /// record, the fields are set from the parameters afterwards. Updated is copied back in
        /// every case, and the same entity is returned.
        /// </summary>
        public async Task<T> UpdateEntity<T>(string SessionId, T entity) where T : ModelEntity
        {
            // These names are dictionary keys into paramsList. If SqlModel does not map Created or
            // Updated, the indexers below throw KeyNotFoundException.
            var createdField = ModelLayer.PropertyNameExtensions.PropertyName<T, DateTime>(entity, i => i.Created);
            var updatedField = ModelLayer.PropertyNameExtensions.PropertyName<T, DateTime>(entity, i => i.Updated);
            var info = SqlModel.GetPrimaryKeyInfo<T>();
            if (info == null)
                throw new Exception("The entity has not the primary key in BindAttribute");
            var key = info.Name;
            // The key counts as "new" only when its boxed value is null, which needs a nullable or
            // reference key type. A non-nullable numeric key boxed as 0 is not null, so it is
            // treated as an existing record.
            bool isNewRecord = info.GetValue(entity, null) == null;
            Type type = typeof(T);
            var classname = type.Name;

            var storedProRrocedure = string.Format("sp_Update{0}", classname);

            var paramSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar);
            paramSessionToken.Value = SessionId;

            Dictionary<string, SqlParameter> paramsList = SqlModel.GetSqlParameters<T>(entity);
            // This is Dictionary.Add, so it throws ArgumentException if the entity already maps a
            // property to the name SessionToken.
            paramsList.Add(paramSessionToken.ParameterName, paramSessionToken);

            // Whatever Created and Updated the entity holds is replaced by DBNull before sending.
            // For existing records, the Created value the procedure returns is not copied back
            // here.
            paramsList[createdField].Value = DBNull.Value;//Maybe has value
            paramsList[createdField].Direction = ParameterDirection.InputOutput;
            paramsList[updatedField].Value = DBNull.Value;
            paramsList[updatedField].Direction = ParameterDirection.InputOutput;
            paramsList[key].Direction = ParameterDirection.InputOutput;

            // After the call, Updated is cast from its output parameter to DateTime. If the
            // procedure leaves it as DBNull, the cast throws after the write has already run.
            var parameters = new List<SqlParameter>(paramsList.Values).ToArray();
            await SQLHelper.ExecuteDataSetAsync(
                ConnectionString, storedProRrocedure, parameters
                ).ConfigureAwait(false);
            //If the entity is new record the primary key value should be NULL before execute sqr command
            //The sqr command generate the next inremental key and set to the key property;
            if (isNewRecord)
            {
                //Get the generated key from primary key access parameter;
                SqlModel.SetFieldsValueFromParams<T>(ref entity, paramsList);
            }
            //Updated
            entity.Updated = (DateTime)paramsList[updatedField].Value;
           
            return entity;
        }

        /// <summary>
        /// Verifies the signature first, so a failed check throws CRMException before anything is
        /// written. It then adds the sign metadata to the mapped entity parameters and calls
        /// sp_Update{ClassName}. Unlike the unsigned overload, it drops the Deleted parameter, so
        /// the procedure receives no Deleted argument.
        /// </summary>
        public async Task<T> UpdateEntity<T>(string SessionId, EntitySign entitySign, T entity) where T : ModelEntity
        {
            await VerifyEntitySignature(SessionId, entitySign, entity).ConfigureAwait(false);
            var createdField = ModelLayer.PropertyNameExtensions.PropertyName<T, DateTime>(entity, i => i.Created);
            var updatedField = ModelLayer.PropertyNameExtensions.PropertyName<T, DateTime>(entity, i => i.Updated);
            var deletedField = ModelLayer.PropertyNameExtensions.PropertyName<T, DateTime?>(entity, i => i.Deleted);
            var info = SqlModel.GetPrimaryKeyInfo<T>();
            if (info == null)
                throw new Exception("The entity has not the primary key in BindAttribute");
            var key = info.Name;
            bool isNewRecord = info.GetValue(entity, null) == null;
            Type type = typeof(T);
            var classname = type.Name;

            var storedProRrocedure = string.Format("sp_Update{0}", classname);

            var paramSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar);
            paramSessionToken.Value = SessionId;

            // The sign metadata parameters all come from entitySign. RecordId is the signed
            // entity's id, which can differ from the entity's own key parameter.
            SqlParameter paramEntiSignId = new SqlParameter("EntitySignId", SqlDbType.BigInt);
            paramEntiSignId.Value = entitySign.EntitySignId;

            SqlParameter paramRecordId = new SqlParameter("RecordId", SqlDbType.BigInt);
            paramRecordId.Value = entitySign.EntityId;

            SqlParameter paramLockTime = new SqlParameter("LockTime", SqlDbType.DateTime);
            paramLockTime.Value = entitySign.LockTime;
            
            SqlParameter paramSignature = new SqlParameter("Signature", SqlDbType.VarBinary);
            paramSignature.Value = entitySign.Signature;

            SqlParameter paramsignerCertLinkId = new SqlParameter("SignerCertLinkId", SqlDbType.BigInt);
            paramsignerCertLinkId.Value = entitySign.CertLinkId;

            SqlParameter paramselectedStateId = new SqlParameter("SelectedStateId", SqlDbType.BigInt);
            paramselectedStateId.Value = entitySign.SelectedStateId;

            // Each extra parameter is added with Dictionary.Add, so the call throws if the entity
            // already maps a property with one of these names.
            Dictionary<string, SqlParameter> paramsList = SqlModel.GetSqlParameters<T>(entity);
            paramsList.Add(paramSessionToken.ParameterName, paramSessionToken);
            paramsList.Add(paramEntiSignId.ParameterName, paramEntiSignId);
            paramsList.Add(paramRecordId.ParameterName, paramRecordId);
            paramsList.Add(paramLockTime.ParameterName, paramLockTime);
            paramsList.Add(paramSignature.ParameterName, paramSignature);
            paramsList.Add(paramsignerCertLinkId.ParameterName, paramsignerCertLinkId);
            paramsList.Add(paramselectedStateId.ParameterName, paramselectedStateId);

            paramsList[createdField].Value = DBNull.Value;//Maybe has value Except When verification by signer
            paramsList[createdField].Direction = ParameterDirection.InputOutput;
            paramsList[updatedField].Value = DBNull.Value;
            paramsList[updatedField].Direction = ParameterDirection.InputOutput;
            // Remove does nothing when no Deleted parameter exists, so entities without that
            // mapping pass through unchanged.
            paramsList.Remove(deletedField);
            paramsList[key].Direction = ParameterDirection.InputOutput;

            // Handles the result the same way as the unsigned overload: new records take their
            // fields from the parameters, and Updated is read back with a cast that throws on
            // DBNull.
            var parameters = new List<SqlParameter>(paramsList.Values).ToArray();
            await SQLHelper.ExecuteDataSetAsync(
                ConnectionString, storedProRrocedure, parameters
                ).ConfigureAwait(false);
            //If the entity is new record the primary key value should be NULL before execute sqr command
            //The sqr command generate the next inremental key and set to the key property;
            if (isNewRecord)
            {
                //Get the generated key from primary key access parameter;
                SqlModel.SetFieldsValueFromParams<T>(ref entity, paramsList);
            }
            //Updated
            entity.Updated = (DateTime)paramsList[updatedField].Value;

            return entity;
        }

        /// <summary>
        /// Verifies the main entity's signature, and the alternate entity's signature when one is
        /// given. It then sends both sign sets to sp_Update{ClassName}. Unlike the single-sign
        /// overload, the Deleted parameter is kept and sent.
        /// </summary>
        public async Task<T> UpdateEntity<T>(string SessionId, EntitySign entitySign, EntitySign altEntitySign, T entity, ModelEntity? altEntity) where T : ModelEntity
        {
            await VerifyEntitySignature(SessionId, entitySign, entity).ConfigureAwait(false);
            // When altEntity is null, altEntitySign is not verified, but its fields are still read
            // for the Slave parameters below, so altEntitySign must not be null.
            if (altEntity != null)
                await VerifyEntitySignature(SessionId, altEntitySign, altEntity).ConfigureAwait(false);
            var createdField = PropertyNameExtensions.PropertyName<T, DateTime>(entity, i => i.Created);
            var updatedField = PropertyNameExtensions.PropertyName<T, DateTime>(entity, i => i.Updated);
            var info = SqlModel.GetPrimaryKeyInfo<T>();
            if (info == null)
                throw new Exception("The entity has not the primary key in BindAttribute");
            var key = info.Name;
            bool isNewRecord = info.GetValue(entity, null) == null;
            Type type = typeof(T);
            var classname = type.Name;

            var storedProRrocedure = string.Format("sp_Update{0}", classname);

            var paramSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar);
            paramSessionToken.Value = SessionId;

            SqlParameter paramEntiSignId = new SqlParameter("EntitySignId", SqlDbType.BigInt);
            paramEntiSignId.Value = entitySign.EntitySignId;

            SqlParameter paramRecordId = new SqlParameter("RecordId", SqlDbType.BigInt);
            paramRecordId.Value = entitySign.EntityId;

            SqlParameter paramLockTime = new SqlParameter("LockTime", SqlDbType.DateTime);
            paramLockTime.Value = entitySign.LockTime;

            SqlParameter paramSignature = new SqlParameter("Signature", SqlDbType.VarBinary);
            paramSignature.Value = entitySign.Signature;

            SqlParameter paramsignerCertLinkId = new SqlParameter("SignerCertLinkId", SqlDbType.BigInt);
            paramsignerCertLinkId.Value = entitySign.CertLinkId;

            SqlParameter paramselectedStateId = new SqlParameter("SelectedStateId", SqlDbType.BigInt);
            paramselectedStateId.Value = entitySign.SelectedStateId;

            // Only the alternate sign's id, record id and signature are passed. Its lock time,
            // certificate link and selected state are not sent.
            SqlParameter paramSlaveEntitySignId = new SqlParameter("@SlaveEntitySignId", SqlDbType.BigInt);
            paramSlaveEntitySignId.Value = altEntitySign.EntitySignId;

            SqlParameter paramSlaveRecordId = new SqlParameter("@SlaveRecordId", SqlDbType.BigInt);
            paramSlaveRecordId.Value = altEntitySign.EntityId;

            SqlParameter paramSlaveSignature = new SqlParameter("@SlaveSignature", SqlDbType.VarBinary);
            paramSlaveSignature.Value = altEntitySign.Signature;

            Dictionary<string, SqlParameter> paramsList = SqlModel.GetSqlParameters<T>(entity);
            paramsList.Add(paramSessionToken.ParameterName, paramSessionToken);
            paramsList.Add(paramEntiSignId.ParameterName, paramEntiSignId);
            paramsList.Add(paramRecordId.ParameterName, paramRecordId);
            paramsList.Add(paramLockTime.ParameterName, paramLockTime);
            paramsList.Add(paramSignature.ParameterName, paramSignature);
            paramsList.Add(paramsignerCertLinkId.ParameterName, paramsignerCertLinkId);
            paramsList.Add(paramselectedStateId.ParameterName, paramselectedStateId);
            paramsList.Add(paramSlaveEntitySignId.ParameterName, paramSlaveEntitySignId);
            paramsList.Add(paramSlaveRecordId.ParameterName, paramSlaveRecordId);
            paramsList.Add(paramSlaveSignature.ParameterName, paramSlaveSignature);

            paramsList[createdField].Value = DBNull.Value;//Maybe has value Except When verification by signer
            paramsList[createdField].Direction = ParameterDirection.InputOutput;
            paramsList[updatedField].Value = DBNull.Value;
            paramsList[updatedField].Direction = ParameterDirection.InputOutput;
            // Deleted is not removed here, so whatever Deleted value the entity holds goes to the
            // procedure.
            paramsList[key].Direction = ParameterDirection.InputOutput;

            // The result handling is the same as the other overloads: generated fields are set for
            // new records, and Updated is cast from the output, which throws on DBNull.
            var parameters = new List<SqlParameter>(paramsList.Values).ToArray();
            await SQLHelper.ExecuteDataSetAsync(
                ConnectionString, storedProRrocedure, parameters
                ).ConfigureAwait(false);
            //If the entity is new record the primary key value should be NULL before execute sqr command
            //The sqr command generate the next inremental key and set to the key property;
            if (isNewRecord)
            {
                //Get the generated key from primary key access parameter;
                SqlModel.SetFieldsValueFromParams<T>(ref entity, paramsList);
            }
            //Updated
            entity.Updated = (DateTime)paramsList[updatedField].Value;

            return entity;
        }

        /// <summary>
        /// Calls sp_Delete{ClassName} with the session token and one key parameter, and reads no
        /// result. Any error raised by the procedure surfaces as an exception from SQLHelper.
        /// </summary>
        public async Task DeleteEntity<T>(string SessionId, object Id) where T : Model
        {
            var info = SqlModel.GetPrimaryKeyInfo<T>();
            if (info == null)
                throw new Exception("The entity has not the primary key in BindAttribute");
            _ = info.Name;
            Type type = typeof(T);
            var classname = type.Name;

            var storedProRrocedure = string.Format("sp_Delete{0}", classname);

            var paramSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar);
            paramSessionToken.Value = SessionId;
            // The parameter takes the key property's name and the SQL type SqlModel derives for
            // it, so the procedure's argument must carry that same name.
            var entityId = new SqlParameter(info.Name, SqlModel.GetSqlDbType(info));
            entityId.Value = Id;

            await SQLHelper.ExecuteDataSetAsync(
                ConnectionString, storedProRrocedure, paramSessionToken, entityId
                ).ConfigureAwait(false);
        }

        /// <summary>
        /// Calls sp_GetDependOn{ClassName} with the key value and maps the first result table to
        /// EnityCount rows. It returns an empty array when there is no table or no rows.
        /// </summary>
        public async Task<EnityCount[]> GetEntityDependenciesOn<T>(string SessionId, object Id) where T : Model
        {
            var info = SqlModel.GetPrimaryKeyInfo<T>();
            if (info == null)
                throw new Exception("The entity has not the primary key in BindAttribute");
            _ = info.Name;
            Type type = typeof(T);
            var classname = type.Name;
            var storedProRrocedure = string.Format("sp_GetDependOn{0}", classname);
            var paramSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar);
            paramSessionToken.Value = SessionId;
            var paramId = new SqlParameter(info.Name, SqlModel.GetSqlDbType(info));
            paramId.Value = Id;

            SqlParameter outputParm = new SqlParameter("IsLinked", SqlDbType.Bit);
            outputParm.Direction = ParameterDirection.Output;

            var ds = await SQLHelper.ExecuteDataSetAsync(
                ConnectionString, storedProRrocedure, paramSessionToken, paramId, outputParm
                ).ConfigureAwait(false);

            // Disposes the set on both empty paths before returning an empty array.
            if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
            {
                Dispose(ds);
                return Array.Empty<EnityCount>();
            }

            DataView? data = ds.Tables[0].DefaultView; //Get Paged

            if (data != null && data.Count == 0)
            {
                Dispose(ds);
                return Array.Empty<EnityCount>();
            }
            return ModelViewFactory.Create<EnityCount>(data);
        }

        /// <summary>
        /// A synchronous delete that blocks the calling thread. Instead of a per-class procedure,
        /// it uses the shared sp_DeleteEntity with the entity type id and a BigInt id.
        /// </summary>
        public void _DeleteEntity<T>(string SessionId, long Id) where T : Model
        {
            SqlParameter paramSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
            SqlParameter paramEntityTypeId = new SqlParameter("EntityTypeId", SqlDbType.TinyInt) { Value = (byte)ModelEntity.GetEntityType(typeof(T)) };
            SqlParameter paramId = new SqlParameter("EntityId", SqlDbType.BigInt) { Value = Id };
            SQLHelper.ExecuteDataSet(ConnectionString, "sp_DeleteEntity", paramSessionToken, paramEntityTypeId, paramId);
        }

        /// <summary>
        /// A synchronous counterpart of GetEntityDependenciesOn. It goes through the shared
        /// sp_GetDependOnEntity with the type id and a BigInt id, and maps the first table to
        /// EnityCount.
        /// </summary>
        public EnityCount[] _GetDependOnEntity<T>(string SessionId, long Id) where T : Model
        {
            SqlParameter paramSessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
            SqlParameter paramEntityTypeId = new SqlParameter("EntityTypeId", SqlDbType.TinyInt) { Value = (byte)ModelEntity.GetEntityType(typeof(T)) };
            SqlParameter paramId = new SqlParameter("EntityId", SqlDbType.BigInt) { Value = Id };
            SqlParameter outputParm = new SqlParameter("IsLinked", SqlDbType.Bit);
            outputParm.Direction = ParameterDirection.Output;

            DataSet ds = SQLHelper.ExecuteDataSet(ConnectionString, "sp_GetDependOnEntity", paramSessionToken, paramEntityTypeId, paramId, outputParm);
            // The empty cases dispose the set and return a fresh zero-length array.
            if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
            {
                Dispose(ds);
                return new EnityCount[0];
            }

            DataView? data = ds.Tables[0].DefaultView;

            if (data != null && data.Count == 0)
            {
                Dispose(ds);
                return new EnityCount[0];
            }
            return ModelViewFactory.Create<EnityCount>(data);
        }

        /// <summary>
        /// Throws CRMException on any mismatch and otherwise returns quietly. Checking is skipped
        /// when configuration disables it, when SignProvider is null, or when the entity's type is
        /// marked IsSignSkipped. The sign's certificate link must equal the operator's current one,
        /// and that link must exist. The signature must verify over the prefix plus the entity, and
        /// the signer's certificate serial must match the link's serial, byte for byte.
        /// </summary>
        private async ValueTask VerifyEntitySignature(string SessionId, EntitySign entitySign, ModelEntity entity)
        {
            VerifyAppConfig appConfig = await Wrapper.GetConfigOptions().ConfigureAwait(false);
            if (appConfig.VerifySignatureOnUpdate && SignProvider is not null)
            {
                // A missing attribute leaves the null-conditional result as null, which is not
                // true, so entities without the attribute are verified.
                EntityTypeAttribute entityTypeAttribute = entity.GetType().GetCustomAttribute<EntityTypeAttribute>();
                if(entityTypeAttribute?.IsSignSkipped != true)
                {
                    long? currentCertLinkId = default;
                    (_, currentCertLinkId, _) = await Wrapper.GetCurrentOperatorId(SessionId).ConfigureAwait(false);

                    // The comparison is on nullable longs, so a sign and an operator that both
                    // have no link id count as equal. That case then fails below with
                    // OperatorCertNotAssigned because no link is fetched.
                    if (entitySign.CertLinkId != currentCertLinkId)
                        throw new CRMException(CRMErrorCode.SignCertLinkNotMatched, "The signer's certificate link does not match the operator's certificate link");

                    CertLink certLink = null!;
                    if (currentCertLinkId.HasValue)
                        certLink = await Wrapper.GetCertLinkById(SessionId, currentCertLinkId.Value).ConfigureAwait(false);

                    if (certLink == null)
                        throw new CRMException(CRMErrorCode.OperatorCertNotAssigned, "The operator does not have an assigned certificate");
                    // The prefix bytes are built in a fixed order: EntitySignId, the entity type
                    // id narrowed to a 2-byte short, then SelectedStateId only when present.
                    // BitConverter uses the machine's byte order, so verification succeeds only
                    // when the signed data used the same layout.
                    var prefixBuffer = new List<byte>();
                    prefixBuffer.AddRange(BitConverter.GetBytes(entitySign.EntitySignId));
                    prefixBuffer.AddRange(BitConverter.GetBytes((short)entitySign.EntityTypeId));
                    if (entitySign.SelectedStateId is not null)
                        prefixBuffer.AddRange(BitConverter.GetBytes(entitySign.SelectedStateId.Value));

                    // The verification call is awaited synchronously here, blocking until the
                    // provider finishes.
                    var verifyResult = SignProvider.CheckSignature(entity, prefixBuffer.ToArray(), entitySign.Signature, entitySign.EntityId).GetAwaiter().GetResult();

                    if (verifyResult.ResultCode != SignVerifyResultCode.Success)
                        throw new CRMException(CRMErrorCode.InvalidSignature, "Invalid signature");
                    // SequenceEqual requires the same length and the same bytes in the same order,
                    // so a serial of equal value but different byte layout fails.
                    if (certLink != null && !verifyResult.SignerCertSerial.SequenceEqual(certLink.CertSerialNum))
                        throw new CRMException(CRMErrorCode.SignCertNotMatched, "The signer's certificate serial does not match the operator's certificate serial");
                }
            }
        }

    }
}
