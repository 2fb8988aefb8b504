/*
 * Signs operators in and out through stored procedures on the class's connection string. Each
 * method builds its SqlParameter objects and marks the values the procedure sends back as Output.
 * It then runs the procedure through SQLHelper and reads those Output values into the returned
 * tuple, so the reads must follow the awaited call. Login by one-time token and login by
 * certificate both return a session token plus password-state flags. Closing a session only sends
 * the token.
 */
using ModelLayer;
using Microsoft.Data.SqlClient;
using System.Data;
using ModelSignProvider;

namespace DataAccessLayer;
/// <summary>
/// Обертка для ModelController с реализацией методов работы с пользователями
/// </summary>
public partial class CRMWrapper
{

	async public Task<(string? sessionId, bool IsPwdExpired, bool PwdWasReset)> LoginByOneTimeToken(long OperatorId, byte[] ClientSalt, byte[] AuthDigest)
	{
		// Output for the new session token, up to 42 characters, named without the @ prefix; a
		// DBNull value becomes null through the as-cast.
		SqlParameter sessionIdParam = new SqlParameter("SessionToken", SqlDbType.NVarChar, 42) { Direction = ParameterDirection.Output };
		SqlParameter operId = new SqlParameter("@OperatorId", SqlDbType.BigInt) { Value = OperatorId };
		SqlParameter clSalt = new SqlParameter("@ClientSalt", SqlDbType.VarBinary) { Value = ClientSalt };
		SqlParameter authDig = new SqlParameter("@AuthDigest", SqlDbType.VarBinary) { Value = AuthDigest };
		SqlParameter pwdChangeOnly = new SqlParameter("@PwdChangeOnly", SqlDbType.Bit) { Direction = ParameterDirection.Output };
		SqlParameter authFails = new SqlParameter("@AuthFails", SqlDbType.TinyInt) { Direction = ParameterDirection.Output };
		SqlParameter pwdWasReset = new SqlParameter("@PwdWasReset", SqlDbType.Bit) { Direction = ParameterDirection.Output };

		var ret = await SQLHelper.ExecuteDataSetAsync(_connectionString, "sp_LoginByOneTimeToken", sessionIdParam, operId, clSalt, authDig, pwdChangeOnly, pwdWasReset).ConfigureAwait(false);
		// IsPwdExpired is read from @PwdChangeOnly; the direct bool casts throw
		// InvalidCastException if either bit comes back DBNull.
		return (sessionIdParam.Value as string, (bool)pwdChangeOnly.Value, (bool)pwdWasReset.Value);
	}


	async public Task<(string? sessionId, DateTime? PassportCreated, bool IsPwdExpired, bool PwdWasReset, bool IsObjectLocked)> 
		LoginOperatorByCert(
		byte[] CertSerialNum,
		string Email,
		string PassportSeriesNumber,
		byte[] ClientSalt,
		byte[] AuthDigest)
	{
		SqlParameter sessionIdParam = new SqlParameter("SessionToken", SqlDbType.NVarChar, 42) { Direction = ParameterDirection.Output };

		SqlParameter certSerialNumber = new SqlParameter("@CertSerialNumber", SqlDbType.VarBinary) { Value = CertSerialNum };

		SqlParameter[] SqlCredentialKeys = new SqlParameter[] 
		{
			new SqlParameter("@Email", SqlDbType.NVarChar) { Value = Email }.SetDbNull(Email)
		};

		SqlParameter clSalt = new SqlParameter("@ClientSalt", SqlDbType.VarBinary) { Value = ClientSalt };
		SqlParameter authDig = new SqlParameter("@AuthDigest", SqlDbType.VarBinary) { Value = AuthDigest };
		SqlParameter pwdChangeOnly = new SqlParameter("@PwdChangeOnly", SqlDbType.Bit) { Direction = ParameterDirection.Output };
		// Output for the passport creation time, given DateTime.MinValue as its starting value
		// through SqlModel.CreateSqlParameter.
		SqlParameter passportCreated = SqlModel.CreateSqlParameter(
			Parameter: new SqlParameter("@PredefinedPassportCreated", SqlDbType.DateTime) { Direction = ParameterDirection.Output }, 
			Value: DateTime.MinValue
		);
		SqlParameter authFails = new SqlParameter("@AuthFails", SqlDbType.TinyInt) { Direction = ParameterDirection.Output };
		SqlParameter pwdWasReset = new SqlParameter("@PwdWasReset", SqlDbType.Bit) { Direction = ParameterDirection.Output };
		SqlParameter isObjectLocked = new SqlParameter("@IsObjectLocked", SqlDbType.Bit) { Direction = ParameterDirection.Output };
		// The array sent to the procedure holds the Email parameter first, then the rest in the
		// order listed here.
		SqlParameter[] SqlParameters = SqlCredentialKeys.Append(
			sessionIdParam, certSerialNumber, 
			clSalt, authDig, 
			pwdChangeOnly, passportCreated, 
			authFails, pwdWasReset,
			isObjectLocked
		).ToArray();

		var ret = await SQLHelper.ExecuteNonQueryAsync(_connectionString, "sp_CheckOperByCert", SqlParameters).ConfigureAwait(false);

		var dbPassportCreated = passportCreated.Value;
		var dbLockTime = isObjectLocked.Value;
		// A DBNull passport time becomes null; the lock flag, like the other bits, is cast
		// straight to bool.
		return (
			sessionIdParam.Value as string,
			(dbPassportCreated != DBNull.Value) ? (DateTime)dbPassportCreated : (DateTime?)null,
			(bool)pwdChangeOnly.Value,
			(bool)pwdWasReset.Value,
			(bool)dbLockTime
		);
	}

	public Task CloseUserSession(string SessionId)
	{
		// Only the token is sent, and no result of the procedure is read.
		SqlParameter sessionParam = new SqlParameter("SessionToken", SqlDbType.NVarChar) { Value = SessionId };
		return SQLHelper.ExecuteNonQueryAsync(_connectionString, "sp_CloseUserSession", sessionParam);
	}
}
