/*
 * Calls three login and signing stored procedures through SQLHelper, each built from input
 * SqlParameters plus output parameters whose values are read back only after the awaited call
 * finishes. IsOperatorLoginActive checks a session for an operator, LoginByCertInfo opens a
 * session from certificate and credential data, and ObtainRecordIdsForSign fills a SystemParams
 * with ids and a lock time. Outputs that may be NULL come back as DBNull and become null through
 * type checks, while the rest are cast directly.
 */
using ModelLayer;
using System;
using System.Data;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;

namespace DataAccessLayer;

public partial class CRMWrapper 
{
  /// <summary>
  /// Returns, in this order, the password-activated flag, the active-certificate flag, the last
  /// login, the failed-auth count and the password-reset name; the tuple order differs from the
  /// parameter order, so callers must match by position.
  /// </summary>
  public async Task<(bool,bool,DateTime?,byte,string)> IsOperatorLoginActive(string SessionId,long OperatorId)
  {
    var paramSessionId = new SqlParameter("SessionToken",SessionId);
    var paramOperatorId = new SqlParameter("@OperatorId",OperatorId);
    var paramLastLogin = new SqlParameter("@LastLogin",SqlDbType.DateTime)
    {
      Direction = ParameterDirection.Output
    };
    var paramHasActiveCert = new SqlParameter("@HasActiveCert",SqlDbType.Bit)
    {
      Direction = ParameterDirection.Output
    };
    var paramAuthFails = new SqlParameter("@AuthFails",SqlDbType.TinyInt)
    {
      Direction = ParameterDirection.Output
    };
    var paramPwdResetByName = new SqlParameter("@PwdResetByName",SqlDbType.NVarChar,128)
    {
      Direction = ParameterDirection.Output
    };
    var paramIsPwdActivated = new SqlParameter("@IsPwdActivated",SqlDbType.Bit)
    {
      Direction = ParameterDirection.Output
    };
    await SQLHelper.ExecuteDataSetAsync(_connectionString,"sp_IsOperatorLoginActive",paramSessionId,paramOperatorId,paramLastLogin,
      paramHasActiveCert,paramAuthFails,paramPwdResetByName,paramIsPwdActivated).ConfigureAwait(false);
    // The bool and byte unboxing casts need the procedure to set these outputs; a DBNull value
    // would make them throw InvalidCastException, whereas LastLogin falls back to null.
    return ((bool)paramIsPwdActivated.Value,(bool)paramHasActiveCert.Value,
      paramLastLogin.Value is DateTime ? (DateTime)paramLastLogin.Value:null,(byte)paramAuthFails.Value,paramPwdResetByName.Value as string);
  }
  /// <summary>
  /// Returns the session token, the previous login time, the password-change-only flag, the
  /// certificate-switch flag and the password-reset flag, in that order.
  /// </summary>
  public async Task<(string,DateTime?,bool,bool,bool)> LoginByCertInfo(byte[] CertSerialNum, string Email,
    string PassportSeriesNumber, byte[] ClientSalt, byte[] AuthDigest)
  {
    // A variable-length output parameter needs a size, which sets how many characters of the token
    // are read back.
    var paramSessionId = new SqlParameter("SessionToken",SqlDbType.NVarChar,42)
    {
      Direction = ParameterDirection.Output
    };
    var paramCert = new SqlParameter("@CertSerialNum",SqlDbType.VarBinary)
    {
      Value = CertSerialNum
    };
    var paramEmail = new SqlParameter("@Email",SqlDbType.NVarChar)
    {
      Value = Email
    };
    var paramCryptedPassp = new SqlParameter("@PassportSN",SqlDbType.NVarChar)
    {
      Value = PassportSeriesNumber
    };
    var paramSalt = new SqlParameter("@ClientSalt",SqlDbType.VarBinary)
    {
      Value = ClientSalt
    };
    var paramDigest = new SqlParameter("@AuthDigest",SqlDbType.VarBinary)
    {
      Value = AuthDigest
    };
    var paramPrevlogin = new SqlParameter("@PreviousLogin",SqlDbType.DateTime)
    {
      Direction = ParameterDirection.Output
    };
    var paramPwdChangeOnly = new SqlParameter("@PwdChangeOnly",SqlDbType.Bit)
    {
      Direction = ParameterDirection.Output
    };
    var paramAuthFails = new SqlParameter("@AuthFails",SqlDbType.TinyInt)
    {
      Direction = ParameterDirection.Output
    };
    var paramIsPwdReset = new SqlParameter("@PwdWasReset",SqlDbType.Bit)
    {
      Direction = ParameterDirection.Output
    };
    var paramIsCertSwitched = new SqlParameter("@NeedCertSwitch",SqlDbType.Bit)
    {
      Direction = ParameterDirection.Output
    };
    await SQLHelper.ExecuteDataSetAsync(_connectionString,"sp_LoginByCertInfo",paramSessionId,paramCert,paramEmail,
      paramCryptedPassp,paramSalt,paramDigest,paramPrevlogin,paramPwdChangeOnly,paramIsPwdReset,paramIsCertSwitched).ConfigureAwait(false);
    return (paramSessionId.Value as string,
      paramPrevlogin.Value is DateTime ? (DateTime)paramPrevlogin.Value:null,
      (bool)paramPwdChangeOnly.Value,(bool)paramIsCertSwitched.Value,(bool)paramIsPwdReset.Value);
  }
  /// <summary>
  /// Writes the procedure's outputs into systemParams and returns it.
  /// </summary>
  public async Task<SystemParams> ObtainRecordIdsForSign(string SessionId,EnityType EnityType,long? ExArg,SystemParams systemParams)
  {
    var paramSessionId = new SqlParameter("SessionToken",SqlDbType.NVarChar)
    {
      Value = SessionId
    };
    // The enum is converted to its integer value for the TinyInt parameter.
    var paramEntityTypeId = new SqlParameter("@EntityTypeId",SqlDbType.TinyInt)
    {
      Value = (int)EnityType,Direction = ParameterDirection.Input
    };
    var paramExArg = new SqlParameter("@ExArg",SqlDbType.BigInt)
    {
      Value = ExArg
    };
    //output
    var paramEntitySignId = new SqlParameter("@EntitySignId",SqlDbType.BigInt)
    {
      Value = systemParams.EntitySignId,Direction = ParameterDirection.Output
    };
    // InputOutput sends the current RecordId to the procedure and replaces it with whatever the
    // procedure returns.
    var paramRecordId = new SqlParameter("@RecordId",SqlDbType.BigInt)
    {
      Value = systemParams.RecordId,Direction = ParameterDirection.InputOutput
    };
    var paramLockTime = new SqlParameter("@LockTime",SqlDbType.DateTime)
    {
      Direction = ParameterDirection.Output
    };
    var paramExId = new SqlParameter("@ExId",SqlDbType.BigInt)
    {
      Direction = ParameterDirection.Output
    };
    await SQLHelper.ExecuteDataSetAsync(_connectionString,"sp_ObtainRecordIdsForSign",
      paramSessionId,paramEntityTypeId,paramExArg,paramEntitySignId,paramRecordId,paramLockTime,paramExId).ConfigureAwait(false);
    // These type checks map a NULL (DBNull) result to null, like the explicit DBNull check used
    // for ExId below.
    systemParams.EntitySignId = paramEntitySignId.Value is long ? (long)paramEntitySignId.Value : null;
    systemParams.RecordId = paramRecordId.Value is long ? (long)paramRecordId.Value : null;
    systemParams.LockTime = paramLockTime.Value is DateTime ? (DateTime)paramLockTime.Value : null;
    systemParams.ExId = paramExId.Value == DBNull.Value ? null : (long)paramExId.Value;
    return systemParams;
  }
}
