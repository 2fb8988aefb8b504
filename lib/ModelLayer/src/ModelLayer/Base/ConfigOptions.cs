using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// The part of the system settings the data layer checks on every update.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[ProtoInclude(100, typeof(ConfigOptions))]
public class VerifyAppConfig
{
    public bool VerifySignatureOnUpdate { get; set; }
}

/// <summary>
/// System settings (sp_GetConfigOptions / sp_SetConfigOptions). Timeouts in minutes unless a
/// name says otherwise; AcceptableTimeDiff is the allowed clock difference between client and
/// server.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class ConfigOptions : VerifyAppConfig
{
    public short TwoStepTransactTimeout { get; set; }

    public byte SessionTimeout { get; set; }

    public byte InactivityTimeout { get; set; }

    /// <summary>
    /// Days a password stays valid.
    /// </summary>
    public short PasswordTimeout { get; set; }

    public byte MaxAllowAuthAttempts { get; set; }

    public byte MinPasswordLength { get; set; }

    public byte MinPasswordStrength { get; set; }

    public bool CheckNewPasswordDiff { get; set; }

    public bool ResetPasswordAutoGen { get; set; }

    public bool AllowSimplePasswordLogin { get; set; }

    public byte CertExpirationReminderDays { get; set; }

    public string FilterLanguages { get; set; }

    public bool IsSuperAuthFailsLimited { get; set; }

    public string DefaultEmailAddressDomain { get; set; }

    public bool AutoGenPwdInTwoCases { get; set; }

    public byte AcceptableTimeDiff { get; set; }

    public bool HidePassportDRFOScansTab { get; set; }

    public bool ShowPassportDRFOScansToSuper { get; set; }

    public bool HidePhotoSignScansTab { get; set; }

    public bool ShowPhotoSignScansToSuper { get; set; }

    public CertFieldSource CertPhoneSource { get; set; }

    public CertFieldSource CertEmailSource { get; set; }
}

/// <summary>
/// Text result of an XML query procedure.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class XMLQuery
{
    public string Result { get; set; }
}
