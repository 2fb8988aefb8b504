/*
 * Sends OfficialPerson read, update and delete requests to the generic ModelController methods and
 * returns their tasks without awaiting them.
 */
using ModelLayer;
using ModelSignProvider;

namespace DataAccessLayer;
/// <summary>
/// Обертка для ModelController с общей реализацией для общих методов редактирования сущностей всех таблиц
/// </summary>
public partial class CRMWrapper
{
	public Task<OfficialPerson> GetOfficialPersonById(string SessionId, long Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
	{
		// The two audit filters are passed through unchanged.
		return ModelController.GetEntityById<OfficialPerson>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
	}
	public Task<OfficialPerson> UpdateOfficialPerson(string SessionId, EntitySign entitySign, OfficialPerson entity)
	{
		return ModelController.UpdateEntity<OfficialPerson>(SessionId, entitySign, entity);
	}
	public Task DeleteOfficialPerson(string SessionId, long Id)
	{
		return ModelController.DeleteEntity<OfficialPerson>(SessionId, Id);
	}
}
