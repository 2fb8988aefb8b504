/*
 * Wraps calls to SQL Server stored procedures and turns their results into model arrays, tuples or
 * single records. Most readers build a parameter array with the session token, run it through
 * SQLHelper.ExecuteDataSetAsync and turn the first result table's DefaultView into models with
 * ModelViewFactory.Create. A missing table or a table with no rows gives an empty array, or null
 * for the single-record reader. The paged and status readers also read OUTPUT parameters back from
 * the same array by position after the call. The tax payer methods skip SQL here and delegate to
 * ModelController.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using ModelLayer;

namespace DataAccessLayer
{
	public partial class CRMWrapper
	{
		/// <summary>
		/// Получение OrgUnit Of Organization
		/// </summary>

		public async Task<OrgUnit[]> GetAllOrgUnitsOfOrganization(string SessionId, long? OrganizationId, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
		{
			// ActualOn is one tick (100 ns) before auditEntityFilter.Outdated when that is set,
			// otherwise auditEntityViewFilter.ActualOn; with neither filter given the value is
			// null. A null OrganizationId is sent as 0 through GetValueOrDefault.
			SqlParameter[] parameters = new SqlParameter[]
			{
				new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId},
				new SqlParameter("OrganizationId", SqlDbType.BigInt) { Value = OrganizationId.GetValueOrDefault()},
				new SqlParameter("ActualOn", SqlDbType.DateTime2) { Value = auditEntityFilter?.Outdated?.AddTicks(-1) ?? auditEntityViewFilter?.ActualOn},
			};
			using DataSet inData = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetAllOrgUnitsOfOrganization", parameters).ConfigureAwait(false);
			// No result table gives an empty array rather than null, so callers can iterate the
			// result without a null check.
			if (inData.Tables.Count < 1 || inData.Tables[0].DefaultView == null)
			{
				Dispose(inData);
				return Array.Empty<OrgUnit>();
			}
			DataView inView = inData.Tables[0].DefaultView;
			// A table with zero rows is treated like a missing one and also returns an empty
			// array.
			if (inView != null && inView.Count == 0)
			{
				Dispose(inData);
				return Array.Empty<OrgUnit>();
			}
			// Each row of the view becomes one OrgUnit, in the order the procedure returned them.
			OrgUnit[] OrgUnits = ModelViewFactory.Create<OrgUnit>(inView);
			Dispose(inData);
			return OrgUnits;
		}


		/// <summary>
		/// Same flow as GetAllOrgUnitsOfOrganization, but OrganizationId is not nullable, so it is
		/// passed as is, and rows map to OfficialRole.
		/// </summary>
		public async Task<OfficialRole[]> GetOfficialRoleByOrganizationId(string SessionId, long OrganizationId, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
		{
			SqlParameter[] parameters = new SqlParameter[]
			{
				new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId},
				new SqlParameter("OrganizationId", SqlDbType.BigInt) { Value = OrganizationId},
				new SqlParameter("ActualOn", SqlDbType.DateTime2) { Value = auditEntityFilter?.Outdated?.AddTicks(-1) ?? auditEntityViewFilter?.ActualOn},
			};
			using DataSet inData = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetOfficialRoleByOrganizationId", parameters).ConfigureAwait(false);
			if (inData.Tables.Count < 1 || inData.Tables[0].DefaultView == null)
			{
				Dispose(inData);
				return Array.Empty<OfficialRole>();
			}
			DataView inView = inData.Tables[0].DefaultView;
			if (inView != null && inView.Count == 0)
			{
				Dispose(inData);
				return Array.Empty<OfficialRole>();
			}
			return ModelViewFactory.Create<OfficialRole>(inView);
		}


		/// <summary>
		/// Same flow, filtered by org unit: the procedure gets OrgUnitId plus the ActualOn derived
		/// from the two filters, and rows map to RAOffice.
		/// </summary>
		public async Task<RAOffice[]> GetRAOfficeByOrgUnitId(string SessionId, long OrgUnitId, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
		{
			SqlParameter[] parameters = new SqlParameter[]
			{
			new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId},
			new SqlParameter("OrgUnitId", SqlDbType.BigInt) { Value = OrgUnitId},
			new SqlParameter("ActualOn", SqlDbType.DateTime2) { Value = auditEntityFilter?.Outdated?.AddTicks(-1) ?? auditEntityViewFilter?.ActualOn},
			};
			using DataSet inData = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetRAOfficeByOrgUnitId", parameters).ConfigureAwait(false);
			if (inData.Tables.Count < 1 || inData.Tables[0].DefaultView == null)
			{
				Dispose(inData);
				return Array.Empty<RAOffice>();
			}
			DataView inView = inData.Tables[0].DefaultView;
			if (inView != null && inView.Count == 0)
			{
				Dispose(inData);
				return Array.Empty<RAOffice>();
			}
			return ModelViewFactory.Create<RAOffice>(inView);
		}

		/// <summary>
		/// Получение Сведения о подписанте
		/// </summary>
		/// <param name="SessionId">Токен сессии пользователя</param>
		/// <param name="EntityId">Системный идентификатор</param>
		/// <returns>Запись</returns>

		public async Task<EntitySignView> GetSignatureInfo(string SessionId, EnityType EnityType, long EntityId, DateTime? Signed)
		{
			// The entity type enum is cast to byte to fit the TinyInt parameter; Signed is passed
			// as given and may be null.
			SqlParameter[] SqlParameters = new SqlParameter[]
			{
			new SqlParameter("SessionToken", SqlDbType.VarChar) { Value = SessionId },
			new SqlParameter("@EntityTypeId", SqlDbType.TinyInt) { Value = (byte)EnityType , Direction = ParameterDirection.Input},
			new SqlParameter("EntityId", SqlDbType.BigInt) { Value = EntityId, Direction = ParameterDirection.Input},
			new SqlParameter("Signed", SqlDbType.DateTime) { Value = Signed },
			};
			using (DataSet inData = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetSignatureInfo", SqlParameters).ConfigureAwait(false))
			{
				// Unlike the array readers, an empty result gives null, so callers must check for
				// null before using the record.
				if (inData.Tables.Count < 1 || inData.Tables[0].DefaultView == null)
				{
					return null;
				}
				DataView inView = inData.Tables[0].DefaultView;
				if (inView != null && inView.Count == 0)
				{
					return null;
				}
				// Only the first row is returned; any further rows from the procedure are dropped.
				return ModelViewFactory.Create<EntitySignView>(inView)[0];
			}
		}

		#region CRM 2.5.TaxPass

		/// <summary>
		/// Persistence is handed to the generic ModelController with the session token; this class
		/// adds no SQL of its own here.
		/// </summary>
		public Task<TaxPayer> UpdateTaxPayer(string SessionId, TaxPayer entity)
		{
			return ModelController.UpdateEntity(SessionId, entity);
		}

		public Task DeleteTaxPayer(string SessionId, long Id)
		{
			return ModelController.DeleteEntity<TaxPayer>(SessionId, Id);
		}

		#endregion

		#region КПФ 2.3.KeysPass
		#endregion

		#region КПФ 2.4.Statepad

		/// <summary>
		/// Получает ожидающие записи с учетом последнего прочитанного Id
		/// </summary>
		/// <remarks>Ожидающие записи - записи с Is_Finished = 0</remarks>
		public async Task<(WaitingEntry[], int PageSize, int TotalRows)> GetWaitingStatesFirstPage(string SessionId, long LastProcessedId, int PageSize)
		{
			// The OUTPUT values are read back later by index (2 for PageSize, 3 for TotalRows), so
			// the order of this array must not change. PageSize is InputOutput: the requested size
			// goes in and the procedure's value comes back.
			SqlParameter[] SqlParameters = new SqlParameter[]
			{
				new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId},
				new SqlParameter("LastProcessedId", LastProcessedId) { Direction = ParameterDirection.Input},
				new SqlParameter("PageSize", PageSize) { Direction = ParameterDirection.InputOutput},
				new SqlParameter("TotalRows", SqlDbType.Int) { Direction = ParameterDirection.Output},
			};
			DataSet ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetWaitingStatesFirstPage", SqlParameters)
				.ConfigureAwait(false);
			// OUTPUT parameters are read before the empty-result checks, so an empty page still
			// reports PageSize and TotalRows.
			PageSize = (int)SqlParameters[2].Value;
			int TotalRows = (int)SqlParameters[3].Value;
			// The waiting rows come from the second result table (index 1); the first table is not
			// read.
			if (ds.Tables.Count < 2 || ds.Tables[1].DefaultView == null)
			{
				Dispose(ds);
				return (Array.Empty<WaitingEntry>(), PageSize, TotalRows);
			}
			DataView inView = ds.Tables[1].DefaultView;
			if (inView != null && inView.Count == 0)
			{
				Dispose(ds);
				return (Array.Empty<WaitingEntry>(), PageSize, TotalRows);
			}
			WaitingEntry[] WaitingEntries = ModelViewFactory.Create<WaitingEntry>(inView);
			Dispose(ds);
			return (WaitingEntries, PageSize, TotalRows);
		}
		#endregion

		#region КПФ 2.5.Personpass
		/// <summary>
		/// All results come from OUTPUT parameters; the returned DataSet is not read.
		/// </summary>
		public async Task<(bool AllUsed, bool NoConnect, DateTime? FirstSucceeded, byte RepeatAfter, string PersonData)> GetOperatorStatus(string SessionId, long OperatorId)
		{
			SqlParameter[] SqlParameters = new SqlParameter[]
			{
				new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId},
				new SqlParameter("OperatorId", OperatorId) { Direction = ParameterDirection.Input},
				new SqlParameter("AllUsed", SqlDbType.Bit) { Direction = ParameterDirection.Output},
				new SqlParameter("NoConnect", SqlDbType.Bit) { Direction = ParameterDirection.Output},
				new SqlParameter("FirstSucceeded", SqlDbType.DateTime) { Direction = ParameterDirection.Output},
				new SqlParameter("RepeatAfter", SqlDbType.TinyInt) { Direction = ParameterDirection.Output},
				new SqlParameter("PersonData", SqlDbType.NVarChar, -1) { Direction = ParameterDirection.Output},
			};
			// выполняем запрос
			DataSet inData = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetOperatorStatus", SqlParameters).ConfigureAwait(false);
			// Indexes 2 to 6 match the order of the parameter array above. FirstSucceeded turns
			// DBNull into null; the other values are cast directly to bool, byte and string.
			return (
				AllUsed: (bool)SqlParameters[2].Value,
				NoConnect: (bool)SqlParameters[3].Value,
				FirstSucceeded: SqlParameters[4].Value == DBNull.Value ? null : (DateTime?)SqlParameters[4].Value,
				RepeatAfter: (byte)SqlParameters[5].Value,
				PersonData: (string)SqlParameters[6].Value
			);
		}
		#endregion

	}
}
