using CRMIFS.OperatorActivation;
using CRMIFS.PKI;
using FlexiCRMService;
using ModelLayer;
using ModelSignProvider;
using ProxyService;

namespace LogonLib;

/// <summary>
/// The open session: who is logged in, with which rights, and the providers the client signs
/// records, runs PKI operations and binds certificates with.
/// </summary>
public class LoginContext
{
    private RAOffice _currentOperatorOffice;

    public IPki PkiInterface { get; set; }

    public IModelSignProvider SignProvider { get; set; }

    public IOperatorActivation OperatorActivationProvider { get; set; }

    public SensitiveDataEncryptor SensitiveDataEncryptor { get; set; }

    /// <summary>
    /// The logged-in operator. In a session that may only change its password (and for a robot)
    /// only OperatorId and CertLinkId are set.
    /// </summary>
    public Operator CurrentOperator { get; set; }

    /// <summary>The roles granted to the operator (GrantedRoles holds bit 1 &lt;&lt; role per role).</summary>
    public OpRole[] CurrentOperatorRole =>
        CurrentOperator == null
            ? new OpRole[0]
            : Enum.GetValues(typeof(OpRole)).Cast<OpRole>()
                .Where(role => (CurrentOperator.GrantedRoles & (1L << (int)role)) != 0)
                .ToArray();

    /// <summary>
    /// An administrator of its own RA office only: not a supervisor, and each administrative
    /// role it holds is granted for its office only (LocalOnlyRoles).
    /// </summary>
    public bool IsCurrOperLocalAdmin
    {
        get
        {
            if (CurrentOperator == null || CurrentOperator.Supervisor)
                return false;
            long adminRoles = (1L << (int)OpRole.Administrator) | (1L << (int)OpRole.RAAdministrator);
            long granted = CurrentOperator.GrantedRoles & adminRoles;
            return granted != 0 && (granted & ~CurrentOperator.LocalOnlyRoles) == 0;
        }
    }

    /// <summary>The operator's RA office, read from the server once, when first asked for.</summary>
    public RAOffice CurrentOperatorOffice
    {
        get
        {
            if (_currentOperatorOffice == null && CurrentOperator?.RAOfficeId is int officeId)
                _currentOperatorOffice = DataSetPager.Service.GetRAOfficeById((EntityId)officeId).GetResultSync();
            return _currentOperatorOffice;
        }
        set => _currentOperatorOffice = value;
    }

    /// <summary>The server's database version, as the server reports it.</summary>
    public string DbVersion { get; set; }

    /// <summary>The server's service version, as the server reports it.</summary>
    public string WebVersion { get; set; }

    /// <summary>The password has expired: the session may only change it.</summary>
    public bool PwdChangeOnly { get; set; }

    /// <summary>The password was set by an administrator and should be changed.</summary>
    public bool PwdWasReset { get; set; }
}
