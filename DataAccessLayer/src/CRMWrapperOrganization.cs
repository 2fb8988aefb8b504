/*
 * Handles organization listing, single read and update by forwarding each to ModelController's
 * generic entity methods and awaiting the results.
 */
using ModelLayer;
using Microsoft.Data.SqlClient;
using System.Net.Http.Headers;
using ModelSignProvider;

namespace DataAccessLayer;

/// <summary>
/// Обертка для ModelController с реализацией методов работы с организациями
/// </summary>
	public partial class CRMWrapper
	{
		#region Access methods for Organization based on ModelController
		public async Task<PagedResult<Organization>> GetOrganizationPaged(string SessionId, Filter Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
	    {
		    return await ModelController.GetEntityPaged<Organization>(SessionId, Filter, Paged, auditEntityViewFilter);
	    }
		
		public async Task<Organization> GetOrganizationById(string SessionId, long Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
	    {
		    return await ModelController.GetEntityById<Organization>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
	    }
		
		public async Task<Organization> UpdateOrganization(string SessionId, EntitySign entitySign, Organization entity)
	    {
            // A second EntitySign, newly created with default values, is passed along with the
            // caller's sign to the four-argument UpdateEntity overload. Operators and official
            // persons use the three-argument overload instead.
            EntitySign secSign = new EntitySign();
            return await ModelController.UpdateEntity<Organization>(SessionId, entitySign, secSign, entity);
	    }
		#endregion
	}
