/*
 * Gives the CRM wrapper its operations for organizations and their structure: decrees, positions,
 * role filters, org units, physical persons, PKI end entities and RA offices. Most methods hand
 * SessionId and their arguments to generic ModelController calls for paging, fetching by id,
 * saving, deleting and counting dependent records. The rest build SqlParameter arrays and run
 * stored procedures through SQLHelper on _connectionString, reading output or return parameters
 * once the call completes. Creating an organization also builds its first org unit from the
 * organization's own address fields and saves both in one UpdateEntity call. The virtual token
 * owner operations share one private helper that sends an in-out uid and reads it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Threading.Tasks;
using System.Reflection;
using ModelLayer;

namespace DataAccessLayer
{
    public partial class CRMWrapper
    {
        /// <summary>
        /// Builds the organization's first org unit from the incoming organization and saves both
        /// through one UpdateEntity call, returning what that call returns. entitySign belongs to
        /// the organization and ouEntitySign to the new unit. The unit's id comes from
        /// ouEntitySign.EntityId, so that sign must carry the id before the call.
        /// </summary>
        public async Task<Organization> InsertOrganization(string SessionId, EntitySign entitySign, EntitySign ouEntitySign, Organization entity)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "InsertOrganization";

            // The new unit starts out empty. Each field that is not copied or set below keeps
            // OrgUnit's initial value.
            OrgUnit ouEntity = new OrgUnit();
            // Copies each public property of ModelPostAddress, including inherited ones, from
            // entity into ouEntity, so the unit starts with the organization's address. GetValue
            // and SetValue with a ModelPostAddress PropertyInfo need both objects to be
            // ModelPostAddress instances or they throw. Properties that lack a getter or a setter
            // are skipped.
            foreach (var p in typeof(ModelPostAddress).GetProperties())
            {
                if (p.CanRead && p.CanWrite)
                {
                    p.SetValue(ouEntity, p.GetValue(entity, null), null);
                }
            }
            ouEntity.OrgUnitId = ouEntitySign.EntityId;
            // A null OrganizationId becomes 0 here, so an organization that has no id yet gives
            // the unit OrganizationId 0.
            ouEntity.OrganizationId = entity.OrganizationId.GetValueOrDefault();
            // Every unit created here gets these fixed short and full names, whatever names the
            // organization itself has.
            ouEntity.ShortName = "ЦА";
            ouEntity.FullName = "Центральний апарат";
            // The zero position, province and district numbers and IsSubDivision false are fixed
            // defaults for the first unit. None of them are taken from entity.
            ouEntity.InsideParentNum = 0;
            // Both timestamps take the organization's Created value, so the new unit shows no
            // change after its creation.
            ouEntity.Created = ouEntity.Updated = entity.Created;
            // OrgNum is narrowed to a byte. The sub-type lookup below filters on this narrowed
            // value.
            ouEntity.OrgNum = (byte)entity.OrgNum;
            ouEntity.ProvinceNum = 0;
            ouEntity.DistrictNum = 0;
            ouEntity.IsSubDivision = false;
            // The whole sub-type list is fetched and then filtered in memory. zn is a deferred
            // query, so Any and Min each walk the list again.
            IEnumerable<int> zn = (await ModelController.GetEntityList<OrgSubType>().ConfigureAwait(false))
                .Where(x => x.OrgNum == ouEntity.OrgNum)
                .Select(x => x.OrgSubTypeId);
            // Only a matching sub-type sets OrgSubTypeId, and the smallest id wins: matching ids
            // 7, 3 and 9 give 3. With no match the property keeps its initial value. The Any check
            // is needed because Min throws on an empty sequence.
            if 
            (
                zn.Any()
            )
            {
                ouEntity.OrgSubTypeId = zn.Min();
            }
            // Passes the organization and its new unit together with their signs, so the one call
            // saves both.
            return await ModelController.UpdateEntity<Organization>(SessionId, entitySign, ouEntitySign, entity, ouEntity).ConfigureAwait(false);
        }

        /// <summary>
        /// Deletes by id through the same generic path that every Delete method in this class uses.
        /// </summary>
        public Task DeleteOrganization(string SessionId, long Id)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "DeleteOrganization";

            return ModelController.DeleteEntity<Organization>(SessionId, Id);
        }

        /// <summary>
        /// Asks ModelController which records depend on the organization and turns the counts into
        /// an array. Every DependenciesOn method here follows this same two-step pattern.
        /// </summary>
        public async Task<EnityCountList[]> GetOrganizationDependenciesOn(string SessionId, long Id)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetOrganizationDependenciesOn";

            var entityCount = await ModelController.GetEntityDependenciesOn<Organization>(SessionId, Id).ConfigureAwait(false);
            return ModelController.GetEnityCountList(entityCount);
        }

        /// <summary>
        /// Reads a TinyInt output parameter of sp_GetActualOrgMaxOULevel for the given
        /// organization.
        /// </summary>
        public async Task<byte?> GetActualOrgMaxOULevel(string SessionId, long OrganizationId)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetActualOrgMaxOULevel";

            SqlParameter spSessionId = new SqlParameter("SessionToken", SqlDbType.NVarChar)
            {
                Value = SessionId
            };

            // This parameter is built from a long value, so SqlClient infers BigInt for it.
            SqlParameter spOrganizationId = new SqlParameter("@OrganizationId", OrganizationId);

            SqlParameter spActualMaxOULevel = new SqlParameter("@ActualMaxOULevel", SqlDbType.TinyInt)
            {
                Direction = ParameterDirection.Output
            };

            // The returned dataset is discarded. Only the output parameter matters, and it is read
            // after the await completes.
            await SQLHelper.ExecuteDataSetAsync
            (
                _connectionString,
                "sp_GetActualOrgMaxOULevel",
                new[] 
                    {
                        spSessionId,
                        spOrganizationId,
                        spActualMaxOULevel
                    }
            ).ConfigureAwait(false);

            // The as-cast yields null for DBNull and for any value that is not a byte.
            return spActualMaxOULevel.Value as byte?;
        }

        #region OrgDecree

        /// <summary>
        /// Returns one page of decrees that match Filter. Paging, filtering and audit-view handling
        /// all happen inside ModelController.GetEntityPaged.
        /// </summary>
        public Task<PagedResult<OrgDecree>> GetOrgDecreePaged(string SessionId, Filter Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetOrgDecreePaged";

            return ModelController.GetEntityPaged<OrgDecree>(SessionId, Filter, Paged, auditEntityViewFilter);
        }

        /// <summary>
        /// Both audit filters go through unchanged, and this wrapper does not check Id itself.
        /// </summary>
        public Task<OrgDecree> GetOrgDecreeById(string SessionId, long Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetOrgDecreeById";

            return ModelController.GetEntityById<OrgDecree>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
        }

        /// <summary>
        /// Uses the single-sign UpdateEntity overload, with the type inferred from entity.
        /// InsertOrganization instead passes two signs and two objects.
        /// </summary>
        public Task<OrgDecree> UpdateOrgDecree(string SessionId, EntitySign entitySign, OrgDecree entity)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "UpdateOrgDecree";

            return ModelController.UpdateEntity(SessionId, entitySign, entity);
        }
        #endregion

        #region OrgPosition
        /// <summary>
        /// Positions follow the decree pattern, with Delete and DependenciesOn added. Each call
        /// forwards its arguments to ModelController unchanged.
        /// </summary>
        public Task<PagedResult<OrgPosition>> GetOrgPositionPaged(string SessionId, Filter Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetOrgPositionPaged";

            return ModelController.GetEntityPaged<OrgPosition>(SessionId, Filter, Paged, auditEntityViewFilter);
        }

        public Task<OrgPosition> GetOrgPositionById(string SessionId, long Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetOrgPositionById";

            return ModelController.GetEntityById<OrgPosition>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
        }

        public Task<OrgPosition> UpdateOrgPosition(string SessionId, EntitySign entitySign, OrgPosition entity)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "UpdateOrgPosition";

            return ModelController.UpdateEntity(SessionId, entitySign, entity);
        }

        public Task DeleteOrgPosition(string SessionId, long Id)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "DeleteOrgPosition";

            return ModelController.DeleteEntity<OrgPosition>(SessionId, Id);
        }

        public async Task<EnityCountList[]> GetOrgPositionDependenciesOn(string SessionId, long Id)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetOrgPositionDependenciesOn";
                
            var entityCount = await ModelController.GetEntityDependenciesOn<OrgPosition>(SessionId, Id).ConfigureAwait(false);
            return ModelController.GetEnityCountList(entityCount);
        }

        #endregion

        #region OrgRoleFilter

        /// <summary>
        /// Role filters use the same five generic calls as positions.
        /// </summary>
        public Task<PagedResult<OrgRoleFilter>> GetOrgRoleFilterPaged(string SessionId, Filter Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetOrgRoleFilterPaged";

            return ModelController.GetEntityPaged<OrgRoleFilter>(SessionId, Filter, Paged, auditEntityViewFilter);
        }

        public Task<OrgRoleFilter> GetOrgRoleFilterById(string SessionId, long Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetOrgRoleFilterById";

            return ModelController.GetEntityById<OrgRoleFilter>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
        }

        public Task<OrgRoleFilter> UpdateOrgRoleFilter(string SessionId, EntitySign entitySign, OrgRoleFilter entity)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "UpdateOrgRoleFilter";

            return ModelController.UpdateEntity(SessionId, entitySign, entity);
        }

        public Task DeleteOrgRoleFilter(string SessionId, long Id)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "DeleteOrgRoleFilter";

            return ModelController.DeleteEntity<OrgRoleFilter>(SessionId, Id);
        }

        public async Task<EnityCountList[]> GetOrgRoleFilterDependenciesOn(string SessionId, long Id)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetOrgRoleFilterDependenciesOn";

            var entityCount = await ModelController.GetEntityDependenciesOn<OrgRoleFilter>(SessionId, Id).ConfigureAwait(false);
            return ModelController.GetEnityCountList(entityCount);
        }
        #endregion

        #region OrgUnit

        /// <summary>
        /// Org units get the same generic calls. Below them come stored-procedure operations for
        /// staff transfer, territories, RA offices and level lookups.
        /// </summary>
        public Task<PagedResult<OrgUnit>> GetOrgUnitPaged(string SessionId, Filter Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetOrgUnitPaged";

            return ModelController.GetEntityPaged<OrgUnit>(SessionId, Filter, Paged, auditEntityViewFilter);
        }

        public Task<OrgUnit> GetOrgUnitById(string SessionId, long Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetOrgUnitById";

            return ModelController.GetEntityById<OrgUnit>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
        }

        /// <summary>
        /// Unlike InsertOrganization, this method sets no default fields; entity is saved exactly
        /// as the caller gives it.
        /// </summary>
        public Task<OrgUnit> UpdateOrgUnit(string SessionId, EntitySign entitySign, OrgUnit entity)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "UpdateOrgUnit";

            return ModelController.UpdateEntity(SessionId, entitySign, entity);
        }

        public Task DeleteOrgUnit(string SessionId, long Id)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "DeleteOrgUnit";

            return ModelController.DeleteEntity<OrgUnit>(SessionId, Id);
        }

        public async Task<EnityCountList[]> GetOrgUnitDependenciesOn(string SessionId, long Id)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetOrgUnitDependenciesOn";
                
            var entityCount = await ModelController.GetEntityDependenciesOn<OrgUnit>(SessionId, Id).ConfigureAwait(false);
            return ModelController.GetEnityCountList(entityCount);
        }

        /// <summary>
        /// Runs sp_OUStaffTransfer with the source and destination unit ids. The procedure decides
        /// what moves, and any result set is dropped.
        /// </summary>
        public async Task OUStaffTransfer(string SessionId, long SrcOUId, long DstOUId)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "OUStaffTransfer";

            List<SqlParameter> lsParams = new List<SqlParameter>
            {
                new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId },
                new SqlParameter("SrcOUId", SqlDbType.BigInt) { Value = SrcOUId },
                new SqlParameter("DstOUId", SqlDbType.BigInt) { Value = DstOUId }
            };

            await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_OUStaffTransfer", lsParams.ToArray()).ConfigureAwait(false);
        }

        /// <summary>
        /// Passes the locality catalog id and the unit id to sp_AddOrgUnitTerritory.
        /// DeleteOrgUnitTerritory below sends the identical parameter set, so the two must stay in
        /// step if either procedure's signature changes.
        /// </summary>
        public async Task AddOrgUnitTerritory(string SessionId, int LocalityCatalogId, long OrgUnitId)
        {
            List<SqlParameter> lsParams = new List<SqlParameter>
            {
                new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId },
                new SqlParameter("LocalityCatalogId", SqlDbType.Int) { Value = LocalityCatalogId },
                new SqlParameter("OrgUnitId", SqlDbType.BigInt) { Value = OrgUnitId }
            };

            await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_AddOrgUnitTerritory", lsParams.ToArray()).ConfigureAwait(false);
        }

        public async Task DeleteOrgUnitTerritory(string SessionId, int LocalityCatalogId, long OrgUnitId)
        {
            List<SqlParameter> lsParams = new List<SqlParameter>
            {
                new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId },
                new SqlParameter("LocalityCatalogId", SqlDbType.Int) { Value = LocalityCatalogId },
                new SqlParameter("OrgUnitId", SqlDbType.BigInt) { Value = OrgUnitId }
            };

            await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_DeleteOrgUnitTerritory", lsParams.ToArray()).ConfigureAwait(false);
        }

        /// <summary>
        /// This pair puts OrgUnitId before RAOfficeId, the reverse of the territory methods, which
        /// put LocalityCatalogId first. Each procedure gets the same three parameters for both add
        /// and delete.
        /// </summary>
        public async Task AddOrgUnitRAOffice(string SessionId, long OrgUnitId, int RAOfficeId)
        {
            List<SqlParameter> lsParams = new List<SqlParameter>
            {
                new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId },
                new SqlParameter("OrgUnitId", SqlDbType.BigInt) { Value = OrgUnitId },
                new SqlParameter("RAOfficeId", SqlDbType.Int) { Value = RAOfficeId }
            };

            await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_AddOrgUnitRAOffice", lsParams.ToArray()).ConfigureAwait(false);
        }

        public async Task DeleteOrgUnitRAOffice(string SessionId, long OrgUnitId, int RAOfficeId)
        {
            List<SqlParameter> lsParams = new List<SqlParameter>
            {
                new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId },
                new SqlParameter("OrgUnitId", SqlDbType.BigInt) { Value = OrgUnitId },
                new SqlParameter("RAOfficeId", SqlDbType.Int) { Value = RAOfficeId }
            };

            await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_DeleteOrgUnitRAOffice", lsParams.ToArray()).ConfigureAwait(false);
        }

        public async Task<byte?> GetOULevel(string SessionId, long OrgUnitId)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetOULevel";

            SqlParameter spSessionId = new SqlParameter("SessionToken", SqlDbType.NVarChar)
            {
                Value = SessionId
            };

            SqlParameter spOrgUnitId = new SqlParameter("@OrgUnitId", SqlDbType.BigInt)
            {
                Value = OrgUnitId
            };

            // A TinyInt output maps to a .NET byte, which is why the method returns byte?.
            SqlParameter res = new SqlParameter("@OULevel", SqlDbType.TinyInt)
            {
                Direction = ParameterDirection.Output
            };

            await SQLHelper.ExecuteDataSetAsync
            (
                _connectionString,
                "sp_GetOULevel",
                new[] 
                    {
                        spSessionId,
                        spOrgUnitId,
                        res
                    }
            ).ConfigureAwait(false);

            // The result is cast only when the output is neither null nor DBNull; otherwise null
            // is returned.
            return res.Value != null && !(res.Value is DBNull) ? (byte?)res.Value : null;
        }

        /// <summary>
        /// Sends both the parent and the child unit id and reads one TinyInt level back from
        /// sp_GetOULevelIfNoLoop.
        /// </summary>
        public async Task<byte?> GetOULevelIfNoLoop(string SessionId, long ParentOUId, long ChildOUId)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetOULevelIfNoLoop";

            SqlParameter spSessionId = new SqlParameter("SessionToken", SqlDbType.NVarChar)
            {
                Value = SessionId
            };

            SqlParameter spParentOUId = new SqlParameter("@ParentOUId", SqlDbType.BigInt)
            {
                Value = ParentOUId
            };

            SqlParameter spChildOUId = new SqlParameter("@ChildOUId", SqlDbType.BigInt)
            {
                Value = ChildOUId
            };

            SqlParameter res = new SqlParameter("@OULevel", SqlDbType.TinyInt)
            {
                Direction = ParameterDirection.Output
            };

            await SQLHelper.ExecuteDataSetAsync
            (
                _connectionString,
                "sp_GetOULevelIfNoLoop",
                new[] 
                    {
                        spSessionId,
                        spParentOUId,
                        spChildOUId,
                        res
                    }
            ).ConfigureAwait(false);

            // A DBNull output becomes null. A null Value also gives null, because casting a null
            // object to byte? succeeds. Any boxed value that is not a byte would throw
            // InvalidCastException on unboxing.
            return (byte?)(res.Value is DBNull ? null : res.Value);
        }

        public async Task<byte?> GetChildOULevel(string SessionId, long OrgUnitId)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetChildOULevel";

            SqlParameter spSessionId = new SqlParameter("SessionToken", SqlDbType.NVarChar)
            {
                Value = SessionId
            };

            SqlParameter spOrgUnitId = new SqlParameter("@OrgUnitId", SqlDbType.BigInt)
            {
                Value = OrgUnitId
            };

            SqlParameter res = new SqlParameter("@ChildOULevel", SqlDbType.TinyInt)
            {
                Direction = ParameterDirection.Output
            };

            await SQLHelper.ExecuteDataSetAsync
            (
                _connectionString,
                "sp_GetChildOULevel",
                new[] 
                    {
                        spSessionId,
                        spOrgUnitId,
                        res
                    }
            ).ConfigureAwait(false);

            // Uses the same guard as GetOULevel: only a real value is unboxed to byte, and null or
            // DBNull give null.
            return res.Value != null && !(res.Value is DBNull) ? (byte?)res.Value : null;
        }
        #endregion

        #region PhysicalPerson

        /// <summary>
        /// Physical persons use the same five generic calls as positions and role filters.
        /// </summary>
        public Task<PagedResult<PhysicalPerson>> GetPhysicalPersonPaged(string SessionId, Filter Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetPhysicalPersonPaged";

            return ModelController.GetEntityPaged<PhysicalPerson>(SessionId, Filter, Paged, auditEntityViewFilter);
        }

        public Task<PhysicalPerson> GetPhysicalPersonById(string SessionId, long Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetPhysicalPersonById";

            return ModelController.GetEntityById<PhysicalPerson>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
        }

        public Task<PhysicalPerson> UpdatePhysicalPerson(string SessionId, EntitySign entitySign, PhysicalPerson entity)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "UpdatePhysicalPerson";

            return ModelController.UpdateEntity(SessionId, entitySign, entity);
        }

        public Task DeletePhysicalPerson(string SessionId, long Id)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "DeletePhysicalPerson";

            return ModelController.DeleteEntity<PhysicalPerson>(SessionId, Id);
        }

        public async Task<EnityCountList[]> GetPhysicalPersonDependenciesOn(string SessionId, long Id)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetPhysicalPersonDependenciesOn";
                
            var entityCount = await ModelController.GetEntityDependenciesOn<PhysicalPerson>(SessionId, Id).ConfigureAwait(false);
            return ModelController.GetEnityCountList(entityCount);
        }
        #endregion

        #region PkiEndEntity

        /// <summary>
        /// PKI end entities combine the generic calls with stored-procedure lookups and the virtual
        /// token owner exchange below.
        /// </summary>
        public Task<PagedResult<PkiEndEntity>> GetPkiEndEntityPaged(string SessionId, Filter Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetPkiEndEntityPaged";

            return ModelController.GetEntityPaged<PkiEndEntity>(SessionId, Filter, Paged, auditEntityViewFilter);
        }

        /// <summary>
        /// Id is nullable here, unlike the other ById methods in this class, and is passed to
        /// GetEntityById as it is.
        /// </summary>
        public Task<PkiEndEntity> GetPkiEndEntityById(string SessionId, long? Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
        {
            return ModelController.GetEntityById<PkiEndEntity>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
        }

        /// <summary>
        /// Looks up the PKI end entity of an official person through a stored procedure rather than
        /// through ModelController. It never returns null: a missing table or an empty result gives
        /// a fresh PkiEndEntity, so callers must inspect its fields to tell found from not found.
        /// </summary>
        public async Task<PkiEndEntity> GetPkiEndEntityByOfficialPersonId(string SessionId, long OfficialPersonId)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetPkiEndEntityByOfficialPersonId";

            List<SqlParameter> lsParams = new List<SqlParameter>
            {
                new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId },
                new SqlParameter("OfficialPersonId", SqlDbType.BigInt) { Value = OfficialPersonId },
            };

            DataSet ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetPkiEndEntityByOfficialPersonId", lsParams.ToArray()).ConfigureAwait(false);

            // On both empty paths, ds is handed to Dispose before a fresh object is returned.
            if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
            {
                Dispose(ds);
                return new PkiEndEntity();
            }
            DataView dv = ds.Tables[0].DefaultView;
            if (dv != null && dv.Count == 0)
            {
                Dispose(ds);
                return new PkiEndEntity();
            }

            // Maps the view's rows and returns the first. If the procedure returns several rows,
            // the others are ignored.
            return ModelViewFactory.Create<PkiEndEntity>(dv)[0];
        }

        public Task<PkiEndEntity> UpdatePkiEndEntity(string SessionId, EntitySign entitySign, PkiEndEntity entity)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "UpdatePkiEndEntity";

            return ModelController.UpdateEntity(SessionId, entitySign, entity);
        }

        public Task DeletePkiEndEntity(string SessionId, long Id)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "DeletePkiEndEntity";

            return ModelController.DeleteEntity<PkiEndEntity>(SessionId, Id);
        }

        public async Task<EnityCountList[]> GetPkiEndEntityDependenciesOn(string SessionId, long Id)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetPkiEndEntityDependenciesOn";

            var entityCount = await ModelController.GetEntityDependenciesOn<PkiEndEntity>(SessionId, Id).ConfigureAwait(false);
            return ModelController.GetEnityCountList(entityCount);
        }

        /// <summary>
        /// Shared runner for procedures that take a PKI end entity id and an in-out virtual token
        /// owner uid. It returns the uid as it stands after the call. NextVirTokenOwnerUid and
        /// ApproveVirTokenOwnerUid differ only in the StorProcName they pass.
        /// </summary>
        private async Task<string> ManageVirtualTokenOwner(string StorProcName, string SessionId, long PkiEndEntityId, string VirTokenOwnerUid)
        {
            SqlParameter spSessionId = new SqlParameter("SessionToken", SqlDbType.NVarChar) 
            {
                Value = SessionId 
            };

            SqlParameter spPkiEndEntityId = new SqlParameter("PkiEndEntityId", SqlDbType.BigInt) 
            {
                Value = PkiEndEntityId 
            };

            // InputOutput sends the caller's uid in and receives the procedure's value back. Size
            // 24 limits the text to 24 characters.
            SqlParameter spVirTokenOwnerUid = new SqlParameter("VirTokenOwnerUid", SqlDbType.VarChar, 24)
            {
                Direction = ParameterDirection.InputOutput,
                Value = VirTokenOwnerUid 
            };

            var spReturn = new SqlParameter("@ReturnValue", SqlDbType.Int, 4)
            {
                Direction = ParameterDirection.ReturnValue
            };

            await SQLHelper.ExecuteDataSetAsync(_connectionString, StorProcName, new[] { spSessionId, spPkiEndEntityId, spVirTokenOwnerUid, spReturn }).ConfigureAwait(false);

            // Overwrites the argument with the output value. A DBNull output turns into null
            // through the as-cast.
            VirTokenOwnerUid = spVirTokenOwnerUid.Value as string;

            return VirTokenOwnerUid;
        }

        /// <summary>
        /// Returns a tuple. isOwnership is true only when the procedure's return value is 0, so 0
        /// gives true and 1 gives false. The uid and the approval flag come from output parameters
        /// and are null when the procedure leaves them DBNull.
        /// </summary>
        public async Task<(bool isOwnership, string virTokenOwnerUid, bool? isApproved)> GetVirTokenOwnerUid(string SessionId, long PkiEndEntityId)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetVirTokenOwnerUid";

            SqlParameter spSessionId = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };

            SqlParameter spPkiEndEntityId = new SqlParameter("PkiEndEntityId", SqlDbType.BigInt) { Value = PkiEndEntityId };

            SqlParameter _virTokenOwnerUid = new SqlParameter("VirTokenOwnerUid", SqlDbType.VarChar, 24)
            {
                Direction = ParameterDirection.Output
            };

            SqlParameter _isApproved = new SqlParameter("IsApproved", SqlDbType.Bit)
            {
                Direction = ParameterDirection.Output
            };

            SqlParameter _returnValue = new SqlParameter("@ReturnValue", SqlDbType.Int, 4)
            {
                Direction = ParameterDirection.ReturnValue
            };

            // Runs the schema-qualified procedure through ExecuteNonQueryAsync, so no rows are
            // read. The other procedures in this class go through ExecuteDataSetAsync.
            await SQLHelper.ExecuteNonQueryAsync
            (
                _connectionString,
                "crm.sp_GetVirTokenOwnerUid",
                spSessionId,
                spPkiEndEntityId,
                _virTokenOwnerUid,
                _isApproved,
                _returnValue
            ).ConfigureAwait(false);

            // The return value and the outputs can only be read after the await, once the
            // procedure has finished.
            int returnValue = Convert.ToInt32(_returnValue.Value);
            string virTokenOwnerUid = _virTokenOwnerUid.Value as string;
            // A SQL bit output arrives as a boxed bool, which the as-cast keeps; DBNull gives
            // null.
            bool? isApproved = _isApproved.Value as bool?;

            return (returnValue == 0, virTokenOwnerUid, isApproved);
        }

        /// <summary>
        /// Sends the current uid to sp_NextVirTokenOwnerUid and returns the uid that the procedure
        /// hands back.
        /// </summary>
        public Task<string> NextVirTokenOwnerUid(string SessionId, long PkiEndEntityId, string VirTokenOwnerUid)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "NextVirTokenOwnerUid";

            return ManageVirtualTokenOwner("sp_NextVirTokenOwnerUid", SessionId, PkiEndEntityId, VirTokenOwnerUid);
        }

        /// <summary>
        /// Makes the same exchange through sp_ApproveVirTokenOwnerUid. The returned uid may differ
        /// from the one passed in, so callers should use the result.
        /// </summary>
        public Task<string> ApproveVirTokenOwnerUid(string SessionId, long PkiEndEntityId, string VirTokenOwnerUid)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "ApproveVirTokenOwnerUid";

            return ManageVirtualTokenOwner("sp_ApproveVirTokenOwnerUid", SessionId, PkiEndEntityId, VirTokenOwnerUid);
        }

        #endregion

        #region RAOffice

        /// <summary>
        /// In this class, RA offices expose only paging, fetching by id and saving, all through the
        /// generic ModelController calls.
        /// </summary>
        public Task<PagedResult<RAOffice>> GetRAOfficePaged(string SessionId, Filter Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetRAOfficePaged";

            return ModelController.GetEntityPaged<RAOffice>(SessionId, Filter, Paged, auditEntityViewFilter);
        }

        public Task<RAOffice> GetRAOfficeById(string SessionId, long Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "GetRAOfficeById";

            return ModelController.GetEntityById<RAOffice>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
        }

        public Task<RAOffice> UpdateRAOffice(string SessionId, EntitySign entitySign, RAOffice entity)
        {
            const string m_Class = "CRMWrapper";
            const string m_Method = "UpdateRAOffice";

            return ModelController.UpdateEntity(SessionId, entitySign, entity);
        }
        #endregion
    }
}
