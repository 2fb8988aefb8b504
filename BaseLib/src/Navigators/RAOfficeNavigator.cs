/*
 * Navigator for RA office records: it supplies the paging and delete service calls, permission
 * checks, defaults for new records, the edit dialog and the search dialog. OpenRecord keeps
 * reopening the edit form while the user confirms with OK and the record is editable, saving each
 * time. A signing error or a known add-transaction error is reported and the form is shown again,
 * while any other service error propagates.
 */
using AsyncOpLib;
using BaseLib.AppCredentials;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;
using BaseLib.FindOrderForms;
using BaseLib.Navigate;

using ErrorLib;
using ErrorLib.ErrorMsg;
using Grpc.Core;
using ModelLayer;
using ModelSignProvider;
using ProxyService;
using ProxyService.EditContext;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BaseLib.Navigators
{
    public class RAOfficeNavigator : NavigatorEx<RAOfficeView, RAOffice, RAOfficeEditCtx, FilterRAOffice>
    {
        #region Конструктор

        /// <summary>
        /// The base class receives the service calls used to page and delete records, plus the
        /// facility code for this record type.
        /// </summary>
        public RAOfficeNavigator(INavigatorExView viewInterface)
            : base(viewInterface,
                    x => DataSetPager.Service.GetRAOfficeViewPaged(x),
                    x => DataSetPager.Service.DeleteRAOffice(x),
                    FlexiCRMFacilityCode.RAOffice)
        {
        }

        #endregion Конструктор

        #region Методы

        public override bool SupportsHistory => true;

        public override bool IsAllowToRead(AppCredentials.AppCredentials currentCredentials)
        {
            return currentCredentials.HasFlag(AppCredentials.AppCredentials.RAOfficeView);
        }

        /// <summary>
        /// Writing needs the edit-and-view flag, which is checked on its own, apart from the view
        /// flag.
        /// </summary>
        public override bool IsAllowToWrite(AppCredentials.AppCredentials currentCredentials)
        {
            return currentCredentials.HasFlag(AppCredentials.AppCredentials.RAOfficeEditAndView);
        }

        /// <summary>
        /// Начальная инициализация новой записи.
        /// </summary>
        /// <returns>Инициализированная запись. </returns>
        protected override RAOffice InitializeNewRecord()
        {
            var res = new RAOffice();
            // New offices start with fixed defaults for the country, the district flag and the ID
            // number.
            res.CountryId = 804;
            res.IsDistrictOfCity = false;            
            res.IDNumber = 1;
            return res;
        }

        /// <summary>
        /// Открыть запись с помощью формы.
        /// В результате работы метода эта запись может быть обновлена в БД, с помощью ContextBase.UpdateDataBase(), если она была изменена.
        /// </summary>
        /// <param name="editCtx">Экземпляр контекста работы</param>        
        /// <returns></returns>
        protected override ValueTask OpenRecord(RAOfficeEditCtx editCtx)
        {

            var form = new AddEditRAOfficeForm(editCtx);
            // The loop ends when the user closes the form without OK, or at once when the record
            // is opened read-only, so a read-only OK saves nothing.
            while (form.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK && editCtx.EditMode != ContextMode.InfoOnly)
            {
                try
                {
                    // при работе с офисом регистрации Транзакция происходит асинхронно и пользователю не надо указывать выполняется запись в БД
                    var localEditContext = form.EditCtx;
                    // SimpleAsync runs the save to its end behind the wait window, so its failures
                    // reach the catch blocks below.
                    SimpleAsync.Execute(localEditContext.UpdateDataBase);
                    // Only a newly added office is marked as recently created, using the entity's
                    // RAOfficeId after the save.
                    if (form.EditCtx.EditMode == ContextMode.AddNew)
                        SetRecentlyCreated(editCtx.Entity.RAOfficeId);
                }
                catch (SignException ex)
                {
                    ErrorMsg.ExceptionForm.Show(ex);
                    // Reshows the same form instance, so the user can retry the save or cancel.
                    continue;
                }
                catch (RpcException ex)
                {
                    var exCode = WSErrorDecoder.ExtractCode(ex);
                    switch (exCode)
                    {
                        case WSErrorCode.RAOfficeAddTransactionFailed:
                            ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.RAOffice, FlexiCRMErrorCode.RAOfficeAddTransactionFailed);
                            break;
                        default:
                            // Any other service error code propagates to the caller.
                            throw;
                    }
                    continue;
                }
                // Reached only after a save completed without an exception.
                return ValueTask.CompletedTask;
            }
            return ValueTask.CompletedTask;
        }
        #endregion

        #region Поиск объекта

        /// <summary>
        /// Opens the search form seeded with the current filter and replaces the filter only when
        /// the user confirms with OK.
        /// </summary>
        public override void FindRecord()
        {
            FindRAOffice findEntities = new FindRAOffice(CurrentFilter);

            if (findEntities.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
                CurrentFilter = findEntities.CurrentFilter;
        }
        #endregion        
    }
}
