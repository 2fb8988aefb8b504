/*
 * Covers the operator side of CRMWrapper: generic read, update, delete and dependency calls go to
 * ModelController, and stored-procedure calls handle login checks, session lookup, password
 * changes and certificate switching. Password changes take two steps. A Gen...NewPasswordUID call
 * first returns a timestamp, a counter and a salt. The matching Reset or Change call then sends
 * that PwdUpdateTS back with the client seed, new hash and command digest. Each stored-procedure
 * method reads its results from Output parameters after the call completes, not from returned
 * rows.
 */
using ModelLayer;
using Microsoft.Data.SqlClient;
using System.Data;
using ModelSignProvider;

namespace DataAccessLayer;

/// <summary>
/// Обертка для ModelController с реализацией методов работы с операторами
/// </summary>
public partial class CRMWrapper
{
	#region Access methods for Operator based on ModelController
	/// <summary>
	/// Paged listing, single read, update and delete each pass the Operator type to the matching
	/// generic ModelController method and return its task unchanged.
	/// </summary>
	public Task<PagedResult<Operator>> GetOperatorPaged(string SessionId, Filter Filter, Paged Paged, AuditEntityViewFilter auditEntityViewFilter)
	{
		return ModelController.GetEntityPaged<Operator>(SessionId, Filter, Paged, auditEntityViewFilter);
	}

	public Task<Operator> GetOperatorById(string SessionId, long Id, AuditEntityFilter auditEntityFilter, AuditEntityViewFilter auditEntityViewFilter)
	{
		return ModelController.GetEntityById<Operator>(SessionId, Id, auditEntityFilter, auditEntityViewFilter);
	}
	public Task<Operator> UpdateOperator(string SessionId, EntitySign entitySign, Operator entity)
	{
		return ModelController.UpdateEntity<Operator>(SessionId, entitySign, entity);
	}
	public Task DeleteOperator(string SessionId, long Id)
	{
		return ModelController.DeleteEntity<Operator>(SessionId, Id);
	}
	/// <summary>
	/// The raw dependency counts go through ModelController.GetEnityCountList to build the returned
	/// array.
	/// </summary>
	async public Task<EnityCountList[]> GetOperatorDependenciesOn(string SessionId, long Id)
	{
		EnityCount[] dependenciesOn = await ModelController.GetEntityDependenciesOn<Operator>(SessionId, Id).ConfigureAwait(continueOnCapturedContext: false);
		return ModelController.GetEnityCountList(dependenciesOn);
	}
	#endregion


	#region Login methods
	/// <summary>
	/// Looks up a logon name and returns the operator id, robot flag, password salt and challenge
	/// that the procedure writes back; GenChallenge is sent to it as a bit.
	/// </summary>
	async public Task<(long? operatorId, bool IsRobot, byte[] passwordSalt, byte[]? authChallenge)> CheckOperByOTTLogin(string LogonName, bool GenChallenge)
	{
		SqlParameter logonNameParam = new SqlParameter("@Login", SqlDbType.VarChar) { Value = LogonName };
		SqlParameter operatorId = new SqlParameter("@OperatorId", SqlDbType.BigInt) { Direction = ParameterDirection.Output };
		SqlParameter isRobot = new SqlParameter("@IsRobot", SqlDbType.Bit) { Direction = ParameterDirection.Output };
		SqlParameter genChallengeParam = new SqlParameter("@GenChallenge", SqlDbType.Bit) { Value = GenChallenge };
		// Salt and challenge outputs hold at most 32 bytes each, and a DBNull in either becomes
		// null through the as-cast.
		SqlParameter passwordSalt = new SqlParameter("@PasswordSalt", SqlDbType.VarBinary, 32) { Direction = ParameterDirection.Output };
		SqlParameter authChallenge = new SqlParameter("@AuthChallenge", SqlDbType.VarBinary, 32) { Direction = ParameterDirection.Output };

		// The returned data set is ignored; only the Output parameters are used.
		await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_CheckOperByOTTLogin", logonNameParam, operatorId, isRobot, genChallengeParam, passwordSalt, authChallenge).ConfigureAwait(false);
		// A DBNull operator id for an unknown login gives null; a DBNull IsRobot gives false.
		return (operatorId.Value as long?, (isRobot.Value as bool?) ?? false, passwordSalt.Value as byte[], authChallenge.Value as byte[]);
	}
	#endregion

	#region Login by certificate
	/// <summary>
	/// Looks up an operator by email, passport series-number and certificate serial number. It
	/// returns the same salt and challenge outputs as the logon-name check, plus the IsNextCert
	/// flag.
	/// </summary>
	async public Task<(long? operatorId, bool IsNextCert, byte[] passwordSalt, byte[]? authChallenge, bool IsRobot)> CheckOperator(
	   string? Email, string PassportSeriesNumber, byte[] CertSerialNum, 
	   bool GenChallenge)
	{
		// These names have no @ prefix while the challenge parameters do; either way they must
		// match the procedure's parameter names.
		SqlParameter Param_email = new SqlParameter("Email", SqlDbType.VarChar) { Value = Email };
		SqlParameter Param_PassportSeriesNumber = new SqlParameter("PassportSN", SqlDbType.NVarChar) { Value = PassportSeriesNumber };
		SqlParameter Param_CertSerialNum = new SqlParameter("CertSerialNum", SqlDbType.VarBinary) { Value = CertSerialNum };

		SqlParameter operatorId = new SqlParameter("OperatorId", SqlDbType.BigInt) { Direction = ParameterDirection.Output };
		SqlParameter isNextCert = new SqlParameter("IsNextCert", SqlDbType.Bit) { Direction = ParameterDirection.Output };
		
		SqlParameter genChallengeParam = new SqlParameter("@GenChallenge", SqlDbType.Bit) { Value = GenChallenge };
		SqlParameter passwordSalt = new SqlParameter("@PasswordSalt", SqlDbType.VarBinary, 32) { Direction = ParameterDirection.Output };
		SqlParameter authChallenge = new SqlParameter("@AuthChallenge", SqlDbType.VarBinary, 32) { Direction = ParameterDirection.Output };
		SqlParameter isRobot = new SqlParameter("IsRobot", SqlDbType.Bit) { Direction = ParameterDirection.Output };

		await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_CheckOperByCertInfo", 
			Param_email, Param_PassportSeriesNumber, Param_CertSerialNum, 
			operatorId, isNextCert, 
			genChallengeParam, passwordSalt, authChallenge, isRobot)
			.ConfigureAwait(false);

		// IsNextCert and IsRobot are cast directly, so a DBNull in either throws; a DBNull
		// operator id becomes null.
		return (operatorId.Value as long?, (bool)isNextCert.Value, passwordSalt.Value as byte[], authChallenge.Value as byte[], (bool)isRobot.Value);
	}
	/// <summary>
	/// Resolves a session token to an operator id, a certificate link id and whether a certificate
	/// switch is needed.
	/// </summary>
	async public Task<(long? operatorId, long? certLinkId, bool needCertSwitch)> GetCurrentOperatorId(string SessionId)
	{
		SqlParameter sessionIdParam = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
		SqlParameter operatorId = new SqlParameter("@OperatorId", SqlDbType.BigInt) { Direction = ParameterDirection.Output };
		SqlParameter certLinkId = new SqlParameter("@CertLinkId", SqlDbType.BigInt) { Direction = ParameterDirection.Output };
		SqlParameter needCertSwitch = new SqlParameter("@NeedCertSwitch", SqlDbType.Bit) { Direction = ParameterDirection.Output };
		 
		await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GetCurrentOperatorId", 
			sessionIdParam, operatorId, 
			certLinkId, needCertSwitch)
			.ConfigureAwait(false);

		long? opId = null;
		// With DBNull, opId stays null; otherwise the boxed long is unboxed.
		if (operatorId.Value is not DBNull)
		{
			opId = (long?)operatorId.Value;
		}
		// The certificate link id follows the same DBNull-to-null rule, but the switch flag is
		// cast directly and throws if it is DBNull.
		long? certOperatorId = (certLinkId.Value != DBNull.Value) ? (long?)certLinkId.Value : null;
		bool isCertSwitch = (bool)needCertSwitch.Value;
		return (opId, certOperatorId, isCertSwitch);
	}
	#endregion


	#region change password by admin
	/// <summary>
	/// Admin's first step of a password reset: for the target operator, gets the update timestamp,
	/// the update counter and a salt of up to 32 bytes. The timestamp is then passed back to
	/// ResetOperatorPasswordEx.
	/// </summary>
	async public Task<(long PwdUpdateTS, int PwdUpdatesCtr, byte[] PwdSaltForSign)> GenOperNewPasswordUID(string SessionId, long OperatorId)
	{
		SqlParameter session = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
		SqlParameter operId = new SqlParameter("@OperatorId", SqlDbType.BigInt) { Value = OperatorId };
		SqlParameter pwdUpdated = new SqlParameter("@PwdUpdateTS", SqlDbType.BigInt) { Direction = ParameterDirection.Output };
		SqlParameter pwdUpdatesCtr = new SqlParameter("@PwdUpdatesCtr", SqlDbType.Int) { Direction = ParameterDirection.Output };
		SqlParameter pwdSaltForSign = new SqlParameter("@PwdSaltForSign", SqlDbType.VarBinary, 32) { Direction = ParameterDirection.Output };

		var ret = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GenOperNewPasswordUID", session, operId, pwdUpdated, pwdUpdatesCtr, pwdSaltForSign).ConfigureAwait(false);
		// The timestamp and counter are cast directly, so both must come back non-null; the salt
		// may be null.
		return ((long)pwdUpdated.Value, (int)pwdUpdatesCtr.Value, pwdSaltForSign.Value as byte[]);
	}
	async public Task ResetOperatorPasswordEx(string SessionId, long OperatorId, long PwdUpdateTS, byte[] ClientSeed, byte[] NewPwdHash, byte[] CmdDigest)
	{
		SqlParameter session = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
		SqlParameter operId = new SqlParameter("@OperatorId", SqlDbType.BigInt) { Value = OperatorId };
		// These parameters get their SQL type from the value given, not from an explicit
		// SqlDbType.
		SqlParameter pwdUpdated = new SqlParameter("@PwdUpdateTS", PwdUpdateTS);
		SqlParameter clientSeed = new SqlParameter("@ClientSeed", ClientSeed);
		SqlParameter newPwdHash = new SqlParameter("@NewPwdHash", NewPwdHash);
		SqlParameter cmdDigest = new SqlParameter("@CmdDigest", CmdDigest);

		await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_ResetOperatorPasswordEx", session, operId, pwdUpdated, clientSeed, newPwdHash, cmdDigest).ConfigureAwait(false);
	}
	#endregion


	#region change password by user
	/// <summary>
	/// The user's own first step, like GenOperNewPasswordUID, except that the operator id comes
	/// back as output from the session instead of being passed in. Its PwdUpdateTS goes to
	/// ChangeUserPasswordEx.
	/// </summary>
	async public Task<(long OperatorId, long PwdUpdateTS, int PwdUpdatesCtr, byte[] PwdSaltForSign)> GenMyNewPasswordUID(string SessionId)
	{
		SqlParameter session = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
		SqlParameter operId = new SqlParameter("@OperatorId", SqlDbType.BigInt) { Direction = ParameterDirection.Output };
		SqlParameter pwdUpdated = new SqlParameter("@PwdUpdateTS", SqlDbType.BigInt) { Direction = ParameterDirection.Output };
		SqlParameter pwdUpdatesCtr = new SqlParameter("@PwdUpdatesCtr", SqlDbType.Int) { Direction = ParameterDirection.Output };
		SqlParameter pwdSaltForSign = new SqlParameter("@PwdSaltForSign", SqlDbType.VarBinary, 32) { Direction = ParameterDirection.Output };

		var ret = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_GenMyNewPasswordUID", session, operId, pwdUpdated, pwdUpdatesCtr, pwdSaltForSign).ConfigureAwait(false);
		return ((long)operId.Value, (long)pwdUpdated.Value, (int)pwdUpdatesCtr.Value, pwdSaltForSign.Value as byte[]);
	}

	/// <summary>
	/// Second step for the signed-in user: sends the timestamp, seed, new hash and digest, and
	/// names the operator only through the session token.
	/// </summary>
	async public Task ChangeUserPasswordEx(string SessionId, long PwdUpdateTS, byte[] ClientSeed, byte[] NewPwdHash, byte[] CmdDigest)
	{
		SqlParameter session = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
		SqlParameter pwdUpdated = new SqlParameter("@PwdUpdateTS", PwdUpdateTS);
		SqlParameter clientSeed = new SqlParameter("@ClientSeed", ClientSeed);
		SqlParameter newPwdHash = new SqlParameter("@NewPwdHash", NewPwdHash);
		SqlParameter cmdDigest = new SqlParameter("@CmdDigest", CmdDigest);

		await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_ChangeUserPasswordEx", session, pwdUpdated, clientSeed, newPwdHash, cmdDigest).ConfigureAwait(false);
	}
	#endregion

	#region certificate switch

	async public Task SwitchToNextCert(string SessionId, EntitySign entitySign)
	{
		SqlParameter pSessionId = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
		SqlParameter pEntitySignId = new SqlParameter("@EntitySignId", SqlDbType.BigInt) { Value = entitySign.EntitySignId };
		SqlParameter pRecordId = new SqlParameter("@RecordId", SqlDbType.BigInt) { Value = entitySign.EntityId };
		SqlParameter pLockTime = new SqlParameter("@LockTime", SqlDbType.DateTime) { Value = entitySign.LockTime };
		SqlParameter pSignature = new SqlParameter("@Signature", SqlDbType.VarBinary) { Value = entitySign.Signature };
		SqlParameter pSignerCertLinkId = new SqlParameter("@SignerCertLinkId", SqlDbType.BigInt) { Value = entitySign.CertLinkId };
		SqlParameter pStateId = new SqlParameter("@SelectedStateId", SqlDbType.BigInt) { Value = entitySign.SelectedStateId };
		SqlParameter pUpdated = new SqlParameter("@Updated", SqlDbType.DateTime) { Direction = ParameterDirection.Output };

		await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_SwitchToNextCert", 
			pSessionId, 
			pEntitySignId, pRecordId, pLockTime, 
			pSignature, pSignerCertLinkId, pStateId, pUpdated)
			.ConfigureAwait(false);
	}
	#endregion



	/// <summary>
	/// Synchronous: runs the procedure on the calling thread and fills all five out values from its
	/// Output parameters.
	/// </summary>
	public void GetOperPasswordState(long OperatorId, out bool IsPwdActivated,out DateTime? PreviousLogin, out bool PwdChangeOnly, out byte AuthFails, out string PwdResetByName)
	{
		SqlParameter operatorId = new SqlParameter("@OperatorId", OperatorId);
		SqlParameter beforeLogin = new SqlParameter("@LastLogin", SqlDbType.DateTime) { Direction = ParameterDirection.Output };
		SqlParameter pwdChangeOnlyParam = new SqlParameter("@PwdChangeOnly", SqlDbType.Bit) { Direction = ParameterDirection.Output };
		SqlParameter authFails = new SqlParameter("@AuthFails", SqlDbType.TinyInt) { Direction = ParameterDirection.Output };
		SqlParameter pwdResetBy = new SqlParameter("@PwdResetByName", SqlDbType.NVarChar, 128) { Direction = ParameterDirection.Output };
		SqlParameter isPwdActivature = new SqlParameter("@IsPwdActivated", SqlDbType.Bit) { Direction = ParameterDirection.Output };

		SQLHelper.ExecuteDataSet(_connectionString, "sp_GetOperPasswordState", operatorId, beforeLogin, pwdChangeOnlyParam, authFails, pwdResetBy, isPwdActivature);
		// Only a DateTime value gives a PreviousLogin, and DBNull gives null. PwdResetByName
		// likewise becomes null on DBNull, while the bit and tinyint casts need non-null values.
		PreviousLogin = (beforeLogin.Value is DateTime) ? (DateTime)beforeLogin.Value : null;
		PwdChangeOnly = (bool)pwdChangeOnlyParam.Value;
		AuthFails = (byte)authFails.Value;
		PwdResetByName = pwdResetBy.Value as string;
		IsPwdActivated = (bool)isPwdActivature.Value;
	}
}
