using System.IO;
using CustLib.PKISettings;

namespace CustLib.PKI
{
    /// <summary>
    /// The PKI settings of a session: the CA's settings, and the operator's key container with
    /// its password as given at the logon.
    /// </summary>
    public class PkiCipherCfg
    {
        /// <summary>The request template's file name in the CA database folder.</summary>
        public const string ContextTemplateFileName = "request.tpl";

        public PkiCipherCfg(CipherPKICfg pkiConfig, string containerPath, string containerPassword, string agentTokenPath)
        {
            PKIConfig = pkiConfig;
            ContainerPath = containerPath;
            ContainerPassword = containerPassword;
            AgentTokenPath = agentTokenPath;
        }

        public CipherPKICfg PKIConfig { get; }

        /// <summary>The operator's key container: a file, or "#:SERIAL" / "@:SERIAL" for a key device.</summary>
        public string ContainerPath { get; }

        /// <summary>Changed when the operator changes the container's password.</summary>
        public string ContainerPassword { get; set; }

        /// <summary>The key container as the crypto service addresses it.</summary>
        public string AgentTokenPath { get; }

        /// <summary>The template of new users' certificate requests, kept with the CA database.</summary>
        public string ContextTemplate => Path.Combine(PKIConfig.CipherPKIPathDB ?? "", ContextTemplateFileName);
    }
}
