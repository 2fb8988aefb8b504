using System;
using BaseLib.ImportWzrd;
using BaseLib.Navigate;
using DataAccessLayer;
using LogonLib;
using SettingsLib.Settings;

namespace BaseLib
{
    /// <summary>
    /// What the client keeps for the running session: the login context, the audit mode, the
    /// relogin request, and the user's stored settings of the lists and the import wizard (read
    /// once from the settings files; their Save() writes them back).
    /// </summary>
    public sealed class VolatileStorage
    {
        private bool _isAuditMode;
        private ImportWizardSettings _importWizardSettings;
        private ViewSettings _viewSettings;
        private ColumnSettings _columnSettings;

        private VolatileStorage()
        {
        }

        public static VolatileStorage Instance { get; } = new VolatileStorage();

        /// <summary>The signed-in operator's context; set by the login, null before it.</summary>
        public LoginContext LoginContext { get; set; }

        /// <summary>
        /// Whether the lists show deleted and past versions of records (supervisors only); each
        /// change raises <see cref="AuditModeChanged"/>.
        /// </summary>
        public bool IsAuditMode
        {
            get => _isAuditMode;
            set
            {
                if (_isAuditMode == value)
                    return;
                _isAuditMode = value;
                AuditModeChanged?.Invoke(value);
            }
        }

        /// <summary>Raised with the new value when <see cref="IsAuditMode"/> changes.</summary>
        public event Action<bool> AuditModeChanged;

        /// <summary>The moment and kinds of records the audit mode shows; null when not chosen.</summary>
        public AuditEntityViewFilter AuditEntityViewFilter { get; set; }

        /// <summary>Set while a relogin is pending, so a second one is not started.</summary>
        public bool IsReloginRequired { get; set; }

        public ImportWizardSettings ImportWizardSettings =>
            _importWizardSettings ??= SettingsStore.Load<ImportWizardSettings>();

        public ViewSettings ViewSettings =>
            _viewSettings ??= SettingsStore.Load<ViewSettings>();

        /// <summary>
        /// The stored column layouts of the grids.
        /// </summary>
        public ColumnSettings ColSettings =>
            _columnSettings ??= SettingsStore.Load<ColumnSettings>();
    }
}
