/*
 * Loads the credentials linked to one official person through a stored procedure and reports which
 * entities depend on an official person. The credential query takes the parameter's name and SQL
 * type from OfficialPerson's primary-key property and builds Credential objects from the first
 * returned table. Dependency counts come from ModelController.
 */
using ModelLayer;
using ModelSignProvider;
using Microsoft.Data.SqlClient;
using System.Data;
using System.Reflection;

namespace DataAccessLayer;

public partial class CRMWrapper
{
	async public Task<Credential[]> GetCredentialsByOfficialPersonId(string SessionId, long OfficialPersonId)
	{
		PropertyInfo primaryKeyInfo = SqlModel.GetPrimaryKeyInfo<OfficialPerson>();
		DataSet dataSet = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetCredentialsByOfficialPersonId", new SqlParameter
		{
			ParameterName = primaryKeyInfo.Name,
			SqlDbType = SqlModel.GetSqlDbType(primaryKeyInfo),
			Value = OfficialPersonId
		}).ConfigureAwait(false);
		// No table and no rows both give an empty array, after the data set is disposed.
		if (dataSet.Tables.Count < 1 || dataSet.Tables[0].DefaultView == null)
		{
			Dispose(dataSet);
			return Array.Empty<Credential>();
		}
		DataView defaultView = dataSet.Tables[0].DefaultView;
		if (defaultView != null && defaultView.Count == 0)
		{
			Dispose(dataSet);
			return Array.Empty<Credential>();
		}
		return ModelViewFactory.Create<Credential>(defaultView);
	}



	async public Task<EnityCountList[]> GetOfficialPersonDependenciesOn(string SessionId, long Id)
	{
		EnityCount[] dependenciesOn = await ModelController.GetEntityDependenciesOn<OfficialPerson>(SessionId, Id).ConfigureAwait(continueOnCapturedContext: false);
		return ModelController.GetEnityCountList(dependenciesOn);
	}



}
