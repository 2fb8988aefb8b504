/*
 * Reads and changes records for offices, client state, locality catalogs, credential lists, stamps
 * and related views, as one part of the CRMWrapper class. Most members take one of two routes.
 * They hand the work to ModelController's generic entity operations, or they call a named stored
 * procedure through SQLHelper with _connectionString and map the rows of the first result table
 * into model objects with ModelViewFactory. Session-bound calls pass SessionId as the SessionToken
 * parameter. Depending on the method, an empty result becomes an empty array, null or a blank
 * model. Two number lookups open their own SqlConnection and read with a data reader instead of
 * SQLHelper.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.XPath;
using Convertor = ModelLayer.Converter;

namespace DataAccessLayer
{
	public partial class CRMWrapper
	{
		#region OrgRole

		public Task DeleteRAOffice(string SessionId, long Id)
		{
			// Deletion is handled entirely by the generic ModelController path for RAOffice, so
			// any rules about what may be deleted live there.
			return ModelController.DeleteEntity<ModelLayer.RAOffice>(SessionId, Id);
		}

		public async Task<ModelLayer.EnityCountList[]> GetRAOfficeDependenciesOn(string SessionId, long Id)
		{
			// Gets the raw dependency result for this office first; GetEnityCountList then
			// reshapes it into per-entity counts, so both calls must target the same entity type.
			var res = await ModelController.GetEntityDependenciesOn<ModelLayer.RAOffice>(SessionId, Id).ConfigureAwait(false);

			return ModelController.GetEnityCountList(res);
		}

		public async Task<ModelLayer.RAOffice[]> GetRAOfficeListByOrgUnitId(string SessionId, long OrgUnitId, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
		{
            // Starts as an empty array so that every early exit returns a non-null result the
            // caller can enumerate.
            ModelLayer.RAOffice[] rAOffices = Array.Empty<ModelLayer.RAOffice>();

            SqlParameter sp1 = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
			SqlParameter sp2 = new SqlParameter("OrgUnitId", SqlDbType.Int) { Value = OrgUnitId };

			SqlParameter[] spar = { sp1, sp2 };

			using var ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetRAOfficeListByOrgUnitId", spar).ConfigureAwait(false);

			// A missing result table and a table with no rows both take the empty-array exit, so
			// callers cannot tell "no such unit" from "no offices".
			if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
			{
				return rAOffices;
			}

			if (ds.Tables[0].DefaultView.Count == 0)
			{
				return rAOffices;
			}

			var dataView = ds.Tables[0].DefaultView;
            // Each row of the first table's view becomes one RAOffice; any later result tables are
            // ignored.
            return ModelLayer.ModelViewFactory.Create<ModelLayer.RAOffice>(dataView);
        }

		#endregion

		#region StateOfClient

		/// <summary>
		/// Reads one client's state entirely from output parameters; no result rows are used, so
		/// the DataSet returned by the helper is discarded.
		/// </summary>
		public async Task<ModelLayer.StateOfClient> GetStateOfClient(string SessionId, long PkiEndEntityId)
		{
			SqlParameter SessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar)
			{
				Value = SessionId
			};

			SqlParameter pkiEndEntityId = new SqlParameter("PkiEndEntityId", PkiEndEntityId);

			// Each of these output parameters is typed to match the cast applied after the call:
			// TinyInt to Byte, Bit to Boolean, DateTime to DateTime.
			SqlParameter actualStateId = new SqlParameter("ActualStateId", SqlDbType.TinyInt)
			{
				Direction = ParameterDirection.Output
			};

			SqlParameter originlStateId = new SqlParameter("OriginStateId", SqlDbType.TinyInt)
			{
				Direction = ParameterDirection.Output
			};

			SqlParameter isAutoUpdated = new SqlParameter("IsAutoUpdated", SqlDbType.Bit)
			{
				Direction = ParameterDirection.Output
			};

			SqlParameter updated = new SqlParameter("Updated", SqlDbType.DateTime)
			{
				Direction = ParameterDirection.Output
			};

			SqlParameter created = new SqlParameter("Created", SqlDbType.DateTime)
			{
				Direction = ParameterDirection.Output
			};

			SqlParameter[] spar = { SessionToken, pkiEndEntityId, actualStateId, originlStateId, isAutoUpdated, created, updated };

			// Output values are only populated once the procedure has run, which is why the model
			// is built after this await.
			await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetStateOfClient", spar).ConfigureAwait(false);

			// The direct casts assume the procedure sets every output; PkiEndEntityId is copied
			// from the argument rather than read back.
			ModelLayer.StateOfClient res = new ModelLayer.StateOfClient()
			{
				Updated = (DateTime)updated.Value,
				Created = (DateTime)created.Value,
				OriginStateId = (Byte)originlStateId.Value,
				ActualStateId = (Byte)actualStateId.Value,
				IsAutoUpdated = (Boolean)isAutoUpdated.Value,
				PkiEndEntityId = PkiEndEntityId			
			};

			return res;
		}

		public Task<ModelLayer.StateOfClient> UpdateStateOfClient(string SessionId, ModelLayer.EntitySign entitySign, ModelLayer.StateOfClient entity)
		{
			// The entitySign is passed through with the entity, so the generic update receives
			// both in one call.
			return ModelController.UpdateEntity<ModelLayer.StateOfClient>(SessionId, entitySign, entity);
		}

		/// <summary>
		/// Returns the page of waiting entries, the number of rows in this page and the overall
		/// total, in that order. For example, PageSize 50 with 120 waiting rows gives (50 entries,
		/// 50, 120).
		/// </summary>
		public async Task<(ModelLayer.WaitingEntry[], Int32, Int32)> GetWaitingStatesPaged(string SessionId, long LastProcessedId, Int32 PageSize)
		{
			Int32 TotalCount = 0;
			Int32 RowCount = 0;
            ModelLayer.WaitingEntry[] waitingEntries = Array.Empty<ModelLayer.WaitingEntry>();

            SqlParameter sessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar)
			{
				Value = SessionId
			};

			// LastProcessedId is the cursor for the next page: the caller passes the highest id it
			// has already handled, not a page number.
			SqlParameter lastProcessedId = new SqlParameter("LastProcessedId", SqlDbType.BigInt) { Value = LastProcessedId };

			SqlParameter pageSize = new SqlParameter("PageSize", SqlDbType.Int) { Value = PageSize };

			SqlParameter[] spar = { sessionToken, lastProcessedId, pageSize };

			using var ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetWaitingStatesPaged", spar).ConfigureAwait(false);

			if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
			{
				// On an empty result both counts stay 0, so a caller can stop paging when RowCount
				// is 0.
				return (waitingEntries, RowCount, TotalCount);
			}

			if (ds.Tables[0].DefaultView.Count == 0)
			{
				return (waitingEntries, RowCount, TotalCount);
			}

			var dataView = ds.Tables[0].DefaultView;
			// RowCount is the size of this page, which can be smaller than PageSize on the last
			// page.
			RowCount = dataView.Count;

			waitingEntries = ModelLayer.ModelViewFactory.Create<ModelLayer.WaitingEntry>(dataView);

			// The total comes from an optional second result table; without it TotalCount stays 0
			// even when entries were returned.
			if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
			{
				DataRowView dvr = ds.Tables[1].DefaultView[0];
                // Only the first row of the second table is read, and its TotalRows column must
                // hold an Int32 for this cast.
                TotalCount = (Int32)dvr["TotalRows"];
			}

			return (waitingEntries, RowCount, TotalCount);
		}

		#endregion

		#region Views

		/// <summary>
		/// These paged view readers all forward the filter, paging and audit view filter unchanged
		/// to the generic view query for their view type.
		/// </summary>
		public Task<PagedResult<ModelLayer.CAActionsHistoryView>> GetCAActionsHistoryViewPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			return ModelController.GetEntityViewPaged<ModelLayer.CAActionsHistoryView>(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		public Task<PagedResult<ModelLayer.CertLinkView>> GetCertLinkViewPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			return ModelController.GetEntityViewPaged<ModelLayer.CertLinkView>(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		public Task<PagedResult<ModelLayer.DeferredStaffJobView>> GetDeferredStaffJobViewPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			// Deferred staff jobs use a dedicated ModelController method instead of the generic
			// GetEntityViewPaged used by the other views.
			return ModelController.GetDeferredStaffJobViewPaged(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		public Task<PagedResult<ModelLayer.JuridicalPersonView>> GetJuridicalPersonViewPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			return ModelController.GetEntityViewPaged<ModelLayer.JuridicalPersonView>(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		public Task<PagedResult<ModelLayer.KeysDeviceView>> GetKeysDeviceViewPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			return ModelController.GetEntityViewPaged<ModelLayer.KeysDeviceView>(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		public Task<PagedResult<ModelLayer.LocalityCatalogView>> GetLocalityCatalogViewPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			return ModelController.GetEntityViewPaged<ModelLayer.LocalityCatalogView>(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		/// <summary>
		/// Returns the direct children of one catalog node; ParentId is nullable, so the value sent
		/// for it may be null.
		/// </summary>
		public async Task<ModelLayer.LocalityCatalogView[]> GetLocalityCatalogByParent(string SessionId, int? ParentId)
		{
			SqlParameter sessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar)
			{
				Value = SessionId
			};

			SqlParameter parentId = new SqlParameter("ParentId", SqlDbType.Int)
			{
				Value = ParentId
			};

			SqlParameter[] spar = { sessionToken, parentId };

			using var ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetLocalityCatalogByParent", spar).ConfigureAwait(false);

			if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
			{
                return Array.Empty<ModelLayer.LocalityCatalogView>();
			}

			// The null check above has already run, so the conditional here only separates an
			// empty view (empty array) from rows to map.
			DataView? dataView = ds.Tables[0].DefaultView;
            return dataView?.Count == 0 ? Array.Empty<ModelLayer.LocalityCatalogView>() : ModelLayer.ModelViewFactory.Create<ModelLayer.LocalityCatalogView>(dataView);
        }

		/// <summary>
		/// Looks up one catalog entry and returns null when the procedure yields no table or no
		/// rows.
		/// </summary>
		public async Task<ModelLayer.LocalityCatalogView?> GetLocalityCatalogViewById(string SessionId, long LocalityCatalogId)
		{
			SqlParameter sessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
			SqlParameter id = new SqlParameter("Id", SqlDbType.BigInt) { Value = LocalityCatalogId };

			SqlParameter[] spar = { sessionToken, id };

			using var ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetLocalityCatalogViewById", spar).ConfigureAwait(false);

			if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
			{
				return null;
			}
            DataView? dataView = ds.Tables[0].DefaultView;
            // When several rows come back, only the first is returned.
            return dataView?.Count == 0 ? null : ModelLayer.ModelViewFactory.Create<ModelLayer.LocalityCatalogView>(dataView)[0];
        }

		/// <summary>
		/// Builds the chain of catalog entries for one node, with each result table supplying one
		/// step.
		/// </summary>
		public async Task<ModelLayer.LocalityCatalogView[]> GetLocalityCatalogPath(string SessionId, long LocalityCatalogId)
		{
			SqlParameter sessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar)
			{
				Value = SessionId
			};

			SqlParameter localityCatalogId = new SqlParameter("LocalityCatalogId", SqlDbType.Int)
			{
				Value = LocalityCatalogId
			};

			SqlParameter[] spar = { sessionToken, localityCatalogId };

			using var ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetLocalityCatalogPath", spar).ConfigureAwait(false);

			if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
			{
				return Array.Empty<ModelLayer.LocalityCatalogView>();
			}

			List<ModelLayer.LocalityCatalogView> localityPath = new List<ModelLayer.LocalityCatalogView>();
			// Tables are read in the order the procedure returns them, so the order of the path
			// follows that order. Three one-row tables give a three-element array.
			foreach (DataTable t in ds.Tables)
			{
                DataView? dataView = t.DefaultView;
                // One empty table discards the whole path rather than returning a partial chain.
                if (dataView?.Count == 0)
                {
                    return Array.Empty<ModelLayer.LocalityCatalogView>();
                }

                var place = ModelLayer.ModelViewFactory.Create<ModelLayer.LocalityCatalogView>(dataView);
				// Only the first row of each table is kept; any further rows in that table are
				// ignored.
				localityPath.Add(place[0]);
			}

            return localityPath.ToArray();
		}

		/// <summary>
		/// Returns the catalog entries linked to an organisational unit, or an empty array when
		/// there are none.
		/// </summary>
		public async Task<ModelLayer.LocalityCatalogView[]> GetLocalityCatalogByOrgUnitId(string SessionId, long OrgUnitId)
		{
			SqlParameter sessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar)
			{
				Value = SessionId
			};

			SqlParameter orgUnitId = new SqlParameter("OrgUnitId", SqlDbType.Int)
			{
				Value = OrgUnitId
			};

			SqlParameter[] spar = { sessionToken, orgUnitId };

			using var ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetLocalityCatalogByOrgUnitId", spar).ConfigureAwait(false);

			if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
			{
				return Array.Empty<ModelLayer.LocalityCatalogView>();
			}

			DataView? dataView = ds.Tables[0].DefaultView;
            return dataView?.Count == 0 ? Array.Empty<ModelLayer.LocalityCatalogView>() : ModelLayer.ModelViewFactory.Create<ModelLayer.LocalityCatalogView>(dataView);
        }

		/// <summary>
		/// Unlike the lookup by id, a missing code yields a new blank LocalityCatalogView instead
		/// of null, so callers must check its fields to see whether anything was found.
		/// </summary>
		public async Task<ModelLayer.LocalityCatalogView> GetLocalityCatalogByCode(string SessionId, string Code)
		{
			SqlParameter sessionToken = new SqlParameter("SessionToken", SqlDbType.NVarChar)
			{
				Value = SessionId
			};

			SqlParameter code = new SqlParameter("Code", SqlDbType.VarChar)
			{
				Value = Code
			};

			SqlParameter[] spar = { sessionToken, code };

			using var ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetLocalityCatalogByCode", spar).ConfigureAwait(false);

			if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
			{
				return new ModelLayer.LocalityCatalogView();
			}

			DataView? dataView = ds.Tables[0].DefaultView;
            // When several rows match the code, the first row wins.
            return dataView?.Count == 0 ? new ModelLayer.LocalityCatalogView() : ModelLayer.ModelViewFactory.Create<ModelLayer.LocalityCatalogView>(dataView)[0];
        }

		public Task<PagedResult<ModelLayer.OfficialPersonView>> GetOfficialPersonViewPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			return ModelController.GetEntityViewPaged<ModelLayer.OfficialPersonView>(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		public Task<PagedResult<ModelLayer.OperatorView>> GetOperatorViewPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			return ModelController.GetEntityViewPaged<ModelLayer.OperatorView>(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		public Task<PagedResult<ModelLayer.OrganizationView>> GetOrganizationViewPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			return ModelController.GetEntityViewPaged<ModelLayer.OrganizationView>(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		public Task<PagedResult<ModelLayer.OrgDecreeView>> GetOrgDecreeViewPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			return ModelController.GetEntityViewPaged<ModelLayer.OrgDecreeView>(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		public Task<PagedResult<ModelLayer.OrgPositionView>> GetOrgPositionViewPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			return ModelController.GetEntityViewPaged<ModelLayer.OrgPositionView>(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		public Task<PagedResult<ModelLayer.OrgRoleFilterView>> GetOrgRoleFilterViewPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			return ModelController.GetEntityViewPaged<ModelLayer.OrgRoleFilterView>(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		public Task<PagedResult<ModelLayer.OrgUnitView>> GetOrgUnitViewPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			return ModelController.GetEntityViewPaged<ModelLayer.OrgUnitView>(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		public Task<PagedResult<ModelLayer.PhysicalPersonView>> GetPhysicalPersonViewPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			return ModelController.GetEntityViewPaged<ModelLayer.PhysicalPersonView>(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		public Task<PagedResult<ModelLayer.PkiEndEntityView>> GetPkiEndEntityViewPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			return ModelController.GetEntityViewPaged<ModelLayer.PkiEndEntityView>(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		public Task<PagedResult<ModelLayer.RAOfficeView>> GetRAOfficeViewPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			return ModelController.GetEntityViewPaged<ModelLayer.RAOfficeView>(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		public Task<PagedResult<ModelLayer.StampView>> GetStampViewPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			return ModelController.GetEntityViewPaged<ModelLayer.StampView>(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		/// <summary>
		/// Runs synchronously and returns the credential ids for one organisation position as a
		/// plain array, empty when there are none.
		/// </summary>
		public Int32[] GetOrganizationPositionCredentialIdList(Int32 OrganizationPositionId)
		{
			Int32[] OrganizationPositionCredentialIdArray = null;

			SqlParameter orgPositionId = new SqlParameter("OrganizationPositionId", OrganizationPositionId);

			using var ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_GetOrganizationPositionCredentialIdList", new SqlParameter[] { orgPositionId });

			if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
			{
				return new Int32[0];
			}

			DataView? dataView = ds.Tables[0].DefaultView;
			if (dataView?.Count == 0)
			{
				return new Int32[0];
			}

			// The array is sized from Rows.Count; the default view has no filter, so its count
			// matches the row count checked above.
			OrganizationPositionCredentialIdArray = new Int32[ds.Tables[0].Rows.Count];

			Int32 counter = 0;
			foreach (DataRow row in ds.Tables[0].Rows)
			{
                // Each id is read from the first column by position, so the procedure's first
                // column must be an Int32. Rows holding 7 and 9 produce [7, 9].
                OrganizationPositionCredentialIdArray[counter] = (Int32)row[0];
				counter++;
			}

			return OrganizationPositionCredentialIdArray;
		}

		public Boolean AddCredentialToOrganizationPosition(Int32 OrganizationPositionId, Int32 CredentialId)
		{
			SqlParameter orgPositionId = new SqlParameter("OrganizationPositionId", OrganizationPositionId);

			SqlParameter credentialId = new SqlParameter("CredentialId", CredentialId);

			// The result is true only when the helper's ExecuteNonQuery returns 0.
			return SQLHelper.ExecuteNonQuery(_connectionString, "sp_AddCredentialToOrganizationPosition", new SqlParameter[] { orgPositionId, credentialId }) == 0;
		}

		public Boolean RemoveCredentialFromOrganizationPosition(Int32 OrganizationPositionId, Int32 CredentialId)
		{
			SqlParameter orgPositionId = new SqlParameter("OrganizationPositionId", OrganizationPositionId);

			SqlParameter credentialId = new SqlParameter("CredentialId", CredentialId);

			return SQLHelper.ExecuteNonQuery(_connectionString, "RemoveCredentialFromOrganizationPosition", new SqlParameter[] { orgPositionId, credentialId }) == 0;
		}

		/// <summary>
		/// Returns the payment elements for one agreement, or null when nothing matches;
		/// AgreementId is passed to the helper as a bare value, not as a named SqlParameter.
		/// </summary>
		public ModelLayer.PayEssentialElements GetPayEssentialElementsByAgreementId(Int32 AgreementId)
		{
			using var ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_GetPayEssentialElementByAgreementId", AgreementId);

			if (ds.Tables.Count == 0 || ds.Tables[0].DefaultView == null)
			{
				return null;
			}

			DataView? dataView = ds.Tables[0].DefaultView;
			// Only the first row is mapped, through CreateModel on a single DataRowView rather
			// than Create on the whole view.
			return dataView.Count == 0 ? null : ModelLayer.ModelViewFactory.CreateModel<ModelLayer.PayEssentialElements>(dataView[0]);
		}

		/// <summary>
		/// Follows the same pattern as the organisation position list but is keyed by an Int64 role
		/// id.
		/// </summary>
		public Int32[] GetPrivilegedGroupCredentialIdList(Int64 OrgRoleId)
		{
			Int32[] PrivilegedGroupCredentialIdArray = null;

			SqlParameter orgRoleId = new SqlParameter("OrgRoleId", OrgRoleId);

			using var ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_GetPrivilegedGroupCredentialIdList", new SqlParameter[] { orgRoleId });

			if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
			{
				return new Int32[0];
			}

			DataView? dataView = ds.Tables[0].DefaultView;
			if (dataView?.Count == 0)
			{
				return new Int32[0];
			}

			PrivilegedGroupCredentialIdArray = new Int32[ds.Tables[0].Rows.Count];

			int counter = 0;
			foreach (DataRow row in ds.Tables[0].Rows)
			{
                // As above, column 0 of each row must be an Int32, and rows are copied in the
                // order they are returned.
                PrivilegedGroupCredentialIdArray[counter] = (Int32)row[0];
				counter++;
			}

			return PrivilegedGroupCredentialIdArray;
		}

		public Boolean AddCredentialToPrivilegedGroup(Int64 OrgRoleId, Int64 CredentialId)
		{
			SqlParameter orgRoleId = new SqlParameter("OrgRoleId", OrgRoleId);

			SqlParameter credentialId = new SqlParameter("CredentialId", CredentialId);

			// Success is again defined as the helper returning 0 from ExecuteNonQuery.
			return SQLHelper.ExecuteNonQuery(_connectionString, "sp_AddCredentialToPrivilegedGroup", new SqlParameter[] { orgRoleId, credentialId }) == 0;
		}

		public Boolean RemoveCredentialFromPrivilegedGroup(Int64 OrgRoleId, Int32 CredentialId)
		{
			SqlParameter orgRoleId = new SqlParameter("PrivilegedGroupId", OrgRoleId);

			SqlParameter credentialId = new SqlParameter("CredentialId", CredentialId);

			return SQLHelper.ExecuteNonQuery(_connectionString, "RemoveCredentialFromPrivilegedGroup", new SqlParameter[] { orgRoleId, credentialId }) == 0;
		}

		public Task<PagedResult<ModelLayer.Stamp>> GetStampPaged(string SessionId, ModelLayer.Filter Filter, ModelLayer.Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
		{
			// The stamp CRUD methods below delegate to the generic ModelController entity
			// operations for the Stamp type.
			return ModelController.GetEntityPaged<ModelLayer.Stamp>(SessionId, Filter, Paged, auditEntityViewFilter);
		}

		public Task<ModelLayer.Stamp> GetStampById(string SessionId, Int64 Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
		{
			return ModelController.GetEntityById<ModelLayer.Stamp>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
		}

		public Task<ModelLayer.Stamp> UpdateStamp(string SessionId, ModelLayer.Stamp entity)
		{
			// This overload of UpdateEntity takes no entity signature, unlike the client state
			// update above.
			return ModelController.UpdateEntity<ModelLayer.Stamp>(SessionId, entity);
		}

		public Task DeleteStamp(string SessionId, long Id)
		{
			return ModelController.DeleteEntity<ModelLayer.Stamp>(SessionId, Id);
		}

		/// <summary>
		/// Opens its own connection and reads with a data reader, so the connection and reader are
		/// disposed when the using scopes end.
		/// </summary>
		public string GetRegistryNumberBySerialNumber(string SerialNumber)
		{
			string RegNumber = string.Empty;

			using (SqlConnection sqlConnection = new SqlConnection(_connectionString))
			{
				sqlConnection.Open();

				SqlCommand sqlCommand = new SqlCommand("[dbo].[GetRegistryNumberBySerialNumber]", sqlConnection);
				sqlCommand.CommandType = CommandType.StoredProcedure;
				sqlCommand.Parameters.AddWithValue("@SerialNumber", SerialNumber);

				using var reader = sqlCommand.ExecuteReader();

				if (reader == null)
				{
					return null;
				}

				// Every row is read and each overwrites RegNumber, so with several rows the last
				// one wins. When there are no rows, the result is an empty string.
				while (reader.Read())
				{
					// RegistryNum goes through Int64 before becoming text, so a numeric value such
					// as 12345 comes back as "12345" whatever its stored numeric type.
					RegNumber = Convert.ToInt64(reader["RegistryNum"]).ToString();
				}
			}

			return RegNumber;
		}

		/// <summary>
		/// Mirrors the registry lookup in the other direction and uses the same last-row-wins loop
		/// and empty-string default.
		/// </summary>
		public string GetSerialNumberByRegistryNumber(string regNumber)
		{
			string SerialNumber = string.Empty;

			using (SqlConnection sqlConnection = new SqlConnection(_connectionString))
			{
				sqlConnection.Open();

				SqlCommand sqlCommand = new SqlCommand("[dbo].[GetSerialNumberByRegistryNumber]", sqlConnection);
				sqlCommand.CommandType = CommandType.StoredProcedure;
				sqlCommand.Parameters.AddWithValue("@RegistryNumber", regNumber);

				using var reader = sqlCommand.ExecuteReader();

				if (reader == null)
				{
					return null;
				}

				while (reader.Read())
				{
					// The serial number is taken as text through ToString, with no numeric
					// conversion.
					SerialNumber = reader["CertSerialNum"].ToString();
				}
			}

			return SerialNumber;
		}

		/// <summary>
		/// Takes no session token and returns all stamp official persons, or an empty array when
		/// the procedure returns nothing.
		/// </summary>
		public ModelLayer.StampOfficialPerson[] GetStampOfficialPerson()
		{
			using var ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_GetStampOfficialPerson");
			
			if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
			{
				return new ModelLayer.StampOfficialPerson[0];
			}

			DataView? dataView = ds.Tables[0].DefaultView;
			if (dataView?.Count == 0)
			{
				return new ModelLayer.StampOfficialPerson[0];
			}

			return ModelLayer.ModelViewFactory.Create<ModelLayer.StampOfficialPerson>(dataView);
		}

		/// <summary>
		/// Sends the person as XML produced by Convertor.ToXml, together with the acting user's id.
		/// </summary>
		public Boolean AddStampOfficialPerson(ModelLayer.StampOfficialPerson stampOfficialPerson, int ActionUserID)
		{
			Boolean IsSuccessful = false;

			using DataSet? ds = SQLHelper.ExecuteDataSet(_connectionString, "sp_AddStampOfficialPerson", Convertor.ToXml(stampOfficialPerson), ActionUserID);

			// Success means the procedure returned at least one row in its first table; the values
			// in that row are not read.
			if (ds != null && ds.Tables != null
				&& ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
			{
				IsSuccessful = true;
			}
			return IsSuccessful;
		}

		/// <summary>
		/// Reads the full street type list without a session token; an empty result gives an empty
		/// array.
		/// </summary>
		public async Task<ModelLayer.StreetType[]> GetStreetTypes()
		{
			using var ds = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetStreetTypes").ConfigureAwait(false);

			if (ds.Tables.Count < 1 || ds.Tables[0].DefaultView == null)
			{
				return Array.Empty<ModelLayer.StreetType>();
			}

			DataView? dataView = ds.Tables[0].DefaultView;
            return dataView?.Count == 0 ? Array.Empty<ModelLayer.StreetType>() : ModelLayer.ModelViewFactory.Create<ModelLayer.StreetType>(dataView);
        }

		public Task<ModelLayer.TaxPayer> GetTaxPayerById(string SessionId, long Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
		{
			// Tax payers are read by id through the same generic path as stamps, with both audit
			// filters passed on.
			return ModelController.GetEntityById<ModelLayer.TaxPayer>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
		}

		#endregion
    }
}
