using BaseLib.AppCredentials;
using BaseLib.Navigate;
using BaseLib.Navigators;
using ModelLayer;
using System;
using System.Windows.Forms;

namespace BaseLib.ViewControls
{
    /// <summary>
    /// Реализация вида таблицы для работы с моделью оператора в 'чистом' виде.
    /// </summary>
    public class ViewOperator : ViewNavTable
    {
        private OperatorNavigator _navigator;
        private DataGridViewColumn[] _columns;
        private ToolStripButton _buttonSetPassword;
        INavigatorExView _view;

        #region Пользователь > Логическое:Учётная запись

        void OpenPhysicalPerson(object dataBoundItem)
        {
            ViewLinkHelper.ShowPhysicalPerson(dataBoundItem as OperatorView, this);
        }

        #endregion

        #region Пользователь > Администрирование:Территориальный орган: подразделение

        private void OpenRAOffice(object dataBoundItem)
        {
            ViewLinkHelper.ShowRAOffice(dataBoundItem as OperatorView, this);
        }
        #endregion

        /// <summary>
        /// Метод формирует и настройки колонок для таблицы.
        /// </summary>
        /// <param name="gridView">Таблица, которую заполняем.</param>
        public override void InitializeGrid(DataGridView gridView)
        {
            _columns = new[] // Формирование и настройка столбцов таблицы
			{
				CreateBindedColumn<OperatorView, string>(x => x.Login, ViewRes.ViewOperatorLogin),
				CreateBindedLinkColumn<OperatorView, string>(x => x.FullName, ViewRes.ViewOperatorPhy, OpenPhysicalPerson),
				CreateBindedCheckBoxColumn<OperatorView, bool>(x => x.Supervisor, ViewRes.ViewOperatorSupervisor),
                CreateBindedCheckBoxColumn<OperatorView, bool>(x => x.Robot, ViewRes.ViewOperatorRobot),
				CreateBindedCheckBoxColumn<OperatorView, bool>(x => x.IsLogonEnabled, ViewRes.ViewOperatorIsLogonEnabled),
				CreateBindedLinkColumn<OperatorView, string>(x => x.OfficeName, ViewRes.ViewOperatorOffice, OpenRAOffice),
                CreateBindedColumn<OperatorView, string>(x => x.DirectPhone, ViewRes.ViewOfficialPersonWorkPhone),
                CreateBindedColumn<OperatorView, DateTime>(x => x.Created, ViewRes.ColumnCreated),
				CreateBindedColumn<OperatorView, DateTime>(x => x.Updated, ViewRes.ColumnUpdated),
			};

            gridView.Columns.AddRange(_columns);
        }

        private OperatorNavigator CurrentNavigator
        {
            get
            {
                return Navigator as OperatorNavigator;
            }
        }


        protected override void ProcessCustomButtonOnSelectChange()
        {
            //Кодический блок проверки прав
            //Текущие роли вошедшего оператора
            AppCredentials.AppCredentials currentAppCredentail = AppCredentialsMapping.GetRolesCredential(
                                                         VolatileStorage.Instance.LoginContext.
                                                            CurrentOperatorRole,
                                                         VolatileStorage.Instance.LoginContext.
                                                            CurrentOperator.Supervisor);
            //Проверка наличия записки в фильтре
            OperatorView currentOperator = CurrentNavigator.SelectedItem;
            bool grantResetPassword = (currentOperator != null &&
                        !currentOperator.Deleted.HasValue &&
                        currentAppCredentail.HasFlag(AppCredentials.AppCredentials.ResetUserPassword));

            bool auditResetPass = VolatileStorage.Instance.IsAuditMode;
            bool grantEditMode =    currentOperator != null &&
                                    !auditResetPass;
            bool grantDeleteMode = currentOperator != null && !auditResetPass;

            // special case : if selected oper is supervisor goold a little bit more 

            if (currentOperator != null)
            {
                // unable to edit supervisor or robot data if not supervisor
                if (currentOperator.Supervisor || currentOperator.Robot)
                {
                    grantResetPassword &= VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor;
                    grantEditMode &= VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor;

                    if (currentOperator.Robot)
                        grantDeleteMode = false;
                    else
                        grantDeleteMode &= VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor;
                }

                // unable to edit own opers data
                if (currentOperator.Id == VolatileStorage.Instance.LoginContext.CurrentOperator.OperatorId)
                {
                    grantDeleteMode = false;
                    grantEditMode &= VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor;
                    grantResetPassword = false;
                }

                if (VolatileStorage.Instance.LoginContext.IsCurrOperLocalAdmin) // local admin restrictions
                {
                    var isGrandedRoleBeyondLocalScope = (currentOperator.GrantedRoles & ~currentOperator.LocalOnlyRoles) != 0;
                    var isDifferentRaOffice = VolatileStorage.Instance.LoginContext.CurrentOperator.RAOfficeId != currentOperator.RAOfficeId;

                    if (
                            isGrandedRoleBeyondLocalScope 
                            ||
                            isDifferentRaOffice
                        )
                    {
                        // unable to delete, edit or reset password
                        grantDeleteMode = false;
                        grantEditMode = false;
                        grantResetPassword = false;
                    }
                }
            }

            _buttonSetPassword.Enabled = grantResetPassword;
            
            ButtonEditItem.Enabled = grantEditMode;
            ButtonDeleteItem.Enabled = grantDeleteMode;
        }

        /// <summary>
        /// Создание навигатора оператора.
        /// </summary>
        /// <param name="view">Указатель на интерфейс таблицы, который навигируем.</param>
        /// <returns>Готовый навигатор.</returns>
        public override INavigator InitializeNavigator(INavigatorExView view)
        {
            _view = view;
            _buttonSetPassword = new ToolStripButton(ViewRes.CustButtonSetPassword);
            _buttonSetPassword.Click += _buttonSetPassword_Click;
            view.AddCustomToolStripItem(_buttonSetPassword, Keys.None);
            _navigator = new OperatorNavigator(this);
            return _navigator;
        }

        private void _buttonSetPassword_Click(object sender, EventArgs e)
        {
            try
            {
                _navigator.SetPassword();
            }
            catch (Exception Ex)
            {
                ProcessNavigatorException(Ex);
            }
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public ViewOperator()
            : base(true)
        {
            ;
        }
    }
}
