/*
 * Generic grid navigator that lists views of one entity kind page by page and opens, adds, edits
 * or deletes the selected record through edit contexts. RefreshDataGrid wraps RetrieveRecords,
 * which calls the fetch delegate with CurrentFilter and fills the view interface. It turns
 * session, connection and other failures into a relogin, an error form or a retrieve error.
 * Setting a filter reloads straight away. Record actions build a TEditCtx from the selected item,
 * also loading history for supervisors, and pass it to the subclass's OpenRecord; EditRecord loops
 * on optimistic-locking conflicts.
 */
using AsyncOpLib;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;
using BaseLib.ReloginInitiator;
using ProxyService.CRMWebService;
using DataAccessLayer;
using ErrorLib;
using ErrorLib.ErrorMsg;
using FlexiCRMService;
using Grpc.Core;
using ModelLayer;
using ModelSignProvider;
using ProxyService.EditContext;
using SocketException = System.Net.Sockets.SocketException;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebException = System.Net.WebException;
using WSErrorCode = ProxyService.WSErrorCode;
using ProxyService;

namespace BaseLib.Navigate
{
    /// <summary>
    /// Subclasses supply the fetch and delete delegates, OpenRecord and SupportsHistory; TView is
    /// the grid row type, TEntity the full record loaded from a row, and TEditCtx the context
    /// handed to OpenRecord.
    /// </summary>
    public abstract class NavigatorEx<TView, TEntity, TEditCtx, TFilter> : NavigatorExBase
        where TView : ModelViewBase
        where TEntity : ModelEntity
        where TEditCtx : EditContextBase
        where TFilter : FilterBase
    {
        /// <summary>
        /// Rows of the page bound to the view; replaced by a new list on every retrieve.
        /// </summary>
        private List<TView> _currentPageCache;
        /// <summary>
        /// Marker view that carries only the Id of a newly created record; it is set through
        /// SetRecentlyCreated and opened by ShowRecentlyCreatedRecord.
        /// </summary>
        protected TView RecentlyCreatedRecord;

        private readonly GetPagedView<TView> _getPagedViewDelegate;
        private readonly GetNonPagedView<TView> _getNonPagedViewDelegate;
        private readonly DeleteEntity _deleteEntityDelegate;

        /// <summary>
        /// Starts as a default TFilter instance, so CurrentFilter is not null until a caller
        /// assigns null.
        /// </summary>
        private TFilter _currentFilter;

        public abstract bool SupportsHistory { get; }
        protected abstract ValueTask OpenRecord(TEditCtx editCtx);
        /// <summary>
        /// Lets a subclass allow history in View mode only; QueryItemEditContext loads history in
        /// Edit mode only when this is true.
        /// </summary>
        public virtual bool SupportsHistoryInEditMode => SupportsHistory;

        public NavigatorEx(INavigatorExView viewInterface, GetPagedView<TView> getPagedViewDelegate,
            DeleteEntity deleteEntityDelegate, FlexiCRMFacilityCode facilityCode) : base(viewInterface, facilityCode)
        {
            _getPagedViewDelegate = getPagedViewDelegate;
            // This constructor leaves the non-paged delegate unset, so RetrieveRecords takes the
            // paged branch whenever a paged delegate is given.
            _getNonPagedViewDelegate = null;
            _deleteEntityDelegate = deleteEntityDelegate;
            _currentFilter = Activator.CreateInstance<TFilter>();
            _currentPageCache = new List<TView>();

            _viewInterface = viewInterface;
        }

        public TFilter CurrentFilter
        {
            get { return _currentFilter; }
            set
            {
                _currentFilter = value;
                // FirstPage is called on every assignment, including reassigning the same
                // instance.
                FirstPage();
            }
        }


        public override FilterBase BaseFilter
        {
            get => CurrentFilter;
            set
            {
                // A null value or a filter of another type is replaced by a fresh default TFilter
                // instead of failing a cast.
                if (value is not TFilter f) f = Activator.CreateInstance<TFilter>();
                CurrentFilter = f;
            }
        }

        public override bool IsFilterActive
        {
            get
            {
                // The filter counts as active only when a where clause is set.
                return CurrentFilter.Filter.WhereClause != null;
            }
        }

        private void RetrieveRecords()
        {
            // The grid and cache are cleared first, so a failed fetch leaves an empty view rather
            // than stale rows from the previous page. The cache is a new list each time: Mono's grid
            // keeps the row position it had in a list it was bound to before.
            _viewInterface.SetViewRecords(null);
            _currentPageCache = new List<TView>();

            TView[] records = null;
            if (_getPagedViewDelegate != null)
            {
                // The current page number and page size are sent with the filter; the service
                // returns the rows together with an updated Paged.
                var pagedParam = new Paged
                {
                    CurentPage = _currentPage,
                    PageSize = _recordPerPage
                };

                // The results are read right after Execute returns: TotalRow becomes the total
                // count and the returned CurentPage drives the numbering.
                SimpleAsync.Execute(async () =>
                {
                    (records, pagedParam) = await _getPagedViewDelegate(new FilterPaged(CurrentFilter.Filter, pagedParam)).ConfigureAwait(false);
                });

                _totalRecordCount = pagedParam.TotalRow;
                for (int i = 0; i < records.Length; i++)
                {
                    // Rows are numbered across pages: with CurentPage 2 and 20 rows per page, the
                    // first row gets 2 * 20 + 0 + 1 = 41.
                    records[i].NavigatorIndex = pagedParam.CurentPage * _recordPerPage + i + 1;
                }
            }
            else if (_getNonPagedViewDelegate != null)
            {
                // Non-paged results are numbered from 1, and a null result counts as zero records.
                SimpleAsync.Execute(() =>
                {
                    records = _getNonPagedViewDelegate();
                });
                if (records != null)
                {
                    _totalRecordCount = records.Length;
                    for (int i = 0; i < records.Length; i++)
                    {
                        records[i].NavigatorIndex = i + 1;
                    }
                }
                else _totalRecordCount = 0;
            }

            // A null or empty result shows the no-data notice instead of binding an empty list,
            // and passes whether a filter is active.
            if (records != null && records.Length > 0)
            {
                _currentPageCache.AddRange(records);
                _viewInterface.SetViewRecords(_currentPageCache);
            }
            else _viewInterface.NotifyNoData(IsFilterActive);
        }

        /// <summary>
        /// An expired session or a socket failure starts a relogin. A blocked operator code or a
        /// web timeout shows the OpieBlocked error form, and other web failures start a relogin.
        /// Everything else is logged and reported to the view, and the toolbar is updated in every
        /// case.
        /// </summary>
        protected override void RefreshDataGrid()
        {
            try
            {
                RetrieveRecords();
            }
            catch (RpcException ex)
            {
                var code = WSErrorDecoder.ExtractCode(ex);

                if (code == WSErrorCode.SessionExpired)
                    ReloginInitiator.ReloginInitiator.InitiateRelogin(ReloginReason.SessionExpire);
                else if (code == WSErrorCode.OperatorIDNotAllowed)
                {
                    ExceptionForm.Show(FlexiCRMSeverity.Logic, NavigatorFacilityCode, FlexiCRMErrorCode.OpieBlocked);
                }
                else
                {
                    ErrorCollector.WriteLog(ex);
                    _viewInterface.NotifyRetrieveError(ex);
                }
            }
            catch (SocketException)
            {
                ReloginInitiator.ReloginInitiator.InitiateRelogin(ReloginReason.ConnectionError);
            }
            catch (WebException wex)
            {
                if (wex.Status == System.Net.WebExceptionStatus.Timeout)
                    ExceptionForm.Show(FlexiCRMSeverity.Logic, NavigatorFacilityCode, FlexiCRMErrorCode.OpieBlocked);
                else
                    ReloginInitiator.ReloginInitiator.InitiateRelogin(ReloginReason.ConnectionError);
            }
            catch (Exception ex)
            {
                ErrorCollector.WriteLog(ex);
                _viewInterface.NotifyRetrieveError(ex);
            }
            finally
            {
                UpdateToolBar();
            }
        }

        /// <summary>
        /// Null when nothing is selected or the selection is not a TView.
        /// </summary>
        public TView SelectedItem => _viewInterface.SelectedItem as TView;

        private async ValueTask<TEntity> QuerySelectedEntityInternal()
        {
            return await QueryEntityInternal(SelectedItem).ConfigureAwait(false);
        }

        private async ValueTask<(TEntity, HistoryEntry[])> QuerySelectedEntityAndHistoryInternal()
        {
            return await QueryEntityAndHistoryInternal(SelectedItem).ConfigureAwait(false);
        }

        private static async ValueTask<TEntity> QueryEntityInternal(Model item)
        {
            // The as cast gives null when the loaded entity is of another type, and callers treat
            // null like a missing record.
            return await item.GetEntityById().ConfigureAwait(false) as TEntity;
        }

        private static async ValueTask<(TEntity, HistoryEntry[])> QueryEntityAndHistoryInternal(Model item)
        {
            var (entity, ent_history) = await item.GetEntityAndHistoryById().ConfigureAwait(false);
            return (entity as TEntity, ent_history);
        }

        /// <summary>
        /// Blocking wrapper: the result is read once SimpleAsync.Execute returns.
        /// </summary>
        public TEntity QuerySelectedEntity()
        {
            TEntity result = null;
            SimpleAsync.Execute(async () => { result = await QuerySelectedEntityInternal().ConfigureAwait(false); });
            return result;
        }

        public override Model QuerySelectedEntityModel()
        {
            return QuerySelectedEntity();
        }

        public TEditCtx QuerySelectedItemEditContext(ContextMode editMode, IModelSignProvider signProvider)
        {
            return QueryItemEditContext(SelectedItem, editMode, signProvider);
        }

        private TEditCtx QueryItemEditContext(Model item, ContextMode editMode, IModelSignProvider signProvider)
        {
            TEditCtx ctx = null;

            SimpleAsync.Execute(async () =>
            {
                EnityType type = default;

                // History is loaded only for a supervisor on a navigator that supports it, and in
                // Edit mode only when SupportsHistoryInEditMode is true; all other cases load the
                // plain entity.
                if (VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor && SupportsHistory && (SupportsHistoryInEditMode || editMode == ContextMode.View))
                {
                    var (entity, entityHistory) = await QueryEntityAndHistoryInternal(item).ConfigureAwait(false);
                    if (entity != null)
                    {
                        EditContextBase<TEntity>.GetEntityTypeStatic(out type);
                        HistoryEntry historyEntry = null;

                        // In audit mode with a point in time set, the chosen entry is the earliest
                        // one outdated after that point: with entries outdated at 10 and 30 and
                        // ActualOn 20, the entry at 30 is picked.
                        if (VolatileStorage.Instance.IsAuditMode
                            && VolatileStorage.Instance.AuditEntityViewFilter?.ActualOn != null)
                        {
                            var actualOn = VolatileStorage.Instance.AuditEntityViewFilter.ActualOn.Value;
                            historyEntry = entityHistory?.OrderBy(h => h.Outdated)
                                .FirstOrDefault(h => h.Outdated > actualOn);
                        }

                        // A null history entry means no audit point applies; the full history list
                        // is still passed on.
                        ctx = EditContextBase.CreateEditContextInstance<TEditCtx>(entity, editMode,
                            signProvider, historyEntry, entityHistory);
                    }
                }
                else
                {
                    var entity = await QueryEntityInternal(item).ConfigureAwait(false);
                    if (entity != null)
                    {
                        EditContextBase<TEntity>.GetEntityTypeStatic(out type);
                        ctx = EditContextBase.CreateEditContextInstance<TEditCtx>(entity, editMode, signProvider);
                    }
                }
            });

            return ctx;
        }

        /// <summary>
        /// Shows the not-found error, then reloads the grid from the server.
        /// </summary>
        void RecordNotFound()
        {
            ExceptionForm.Show(FlexiCRMSeverity.Error, NavigatorFacilityCode,
                FlexiCRMErrorCode.RecordNotFound);
            RefreshDataGrid();
        }

        public override async ValueTask ViewRecord()
        {
            // A null context means the entity could not be loaded or cast, which is reported as a
            // missing record.
            var ctx = QuerySelectedItemEditContext(ContextMode.View, VolatileStorage.Instance.LoginContext.SignProvider);
            if (ctx != null)
                await OpenRecord(ctx).ConfigureAwait(false);
            else RecordNotFound();
        }

        public override async ValueTask AddRecord()
        {
            // A null from InitializeNewRecord, or a null insert context, silently cancels adding;
            // insert contexts carry no history.
            var newInstance = InitializeNewRecord();
            if (newInstance != null)
            {
                var editCtc = EditContextBase.CreateEditContextInstance<TEditCtx>(newInstance, ContextMode.Insert, VolatileStorage.Instance.LoginContext.SignProvider, null, null);
                if (editCtc != null)
                {
                    await OpenRecord(editCtc).ConfigureAwait(false);
                }
            }
        }

        public override async ValueTask EditRecord()
        {
            var ctx = QuerySelectedItemEditContext(ContextMode.Edit, VolatileStorage.Instance.LoginContext.SignProvider);
            if (ctx != null)
                await EditRecord(ctx).ConfigureAwait(false);
            else RecordNotFound();
        }

        /// <summary>
        /// Reopens the record until the operator cancels the warning or closes it without a further
        /// retry being needed; other RPC errors propagate to the caller.
        /// </summary>
        public async ValueTask EditRecord(TEditCtx ownEditCtx)
        {
            var editCtx = ownEditCtx;
            var bRetryDialogShown = false;
            // One warning dialog is reused across retries; its button for the operator's own
            // version stays disabled until the first conflict.
            var warningForm = new AnotherOperatorWarning();
            warningForm.OwnButtonEnabled = false;

            while (true)
            {
                // A reload finds nothing when another operator has deleted the record.
                if (editCtx == null) { RecordNotFound(); break; }
                try
                {
                    // Updated is captured before OpenRecord, so a change to the model while the
                    // record was open can be detected afterwards.
                    var initialTime = editCtx.EntityModel.Updated;
                    await OpenRecord(editCtx).ConfigureAwait(false);
                    // The loop ends unless a conflict has already been shown and Updated is
                    // unchanged; on the first open, a normal return always exits.
                    if (!(initialTime != editCtx.EntityModel.Updated || !bRetryDialogShown))
                    {
                        var dr = warningForm.ShowDialog(Util.MainForm);
                        if (dr == DialogResult.Cancel) break;
                        if (dr == DialogResult.Yes)
                        {
                            // Yes reloads the current server version; a null result reaches the
                            // not-found check at the top of the loop.
                            editCtx = QueryItemEditContext(editCtx.EntityModel, ContextMode.Edit,
                                VolatileStorage.Instance.LoginContext.SignProvider);
                        }
                        else
                        {
                            SimpleAsync.Execute(() =>
                            {
                                // Any other answer rebuilds an edit context from the entity model
                                // and history of the context the caller passed in.
                                ownEditCtx = EditContextBase.CreateEditContextInstance<TEditCtx>(ownEditCtx.EntityModel, ContextMode.Edit,
                                                VolatileStorage.Instance.LoginContext.SignProvider, ownEditCtx.HistoryEntry, ownEditCtx.HistoryEntries);
                            });
                            editCtx = ownEditCtx;
                        }
                    }
                    else break;
                }
                catch (RpcException rx)
                {
                    var code = WSErrorDecoder.ExtractCode(rx);
                    // On an optimistic-locking conflict the operator may cancel; otherwise the
                    // record is reloaded and the retry state is switched on.
                    if (code == WSErrorCode.OptimisticLockingConflict)
                    {
                        var dr = warningForm.ShowDialog(Util.MainForm);
                        if (dr == DialogResult.Cancel) break;
                        editCtx = QueryItemEditContext(editCtx.EntityModel, ContextMode.Edit,
                            VolatileStorage.Instance.LoginContext.SignProvider);
                        bRetryDialogShown = true;
                        warningForm.OwnButtonEnabled = true;
                    }
                    else throw;
                }
            }
        }

        public override async ValueTask ShowRecentlyCreatedRecord()
        {
            TEditCtx viewCtx = null;
            // Requires RecentlyCreatedRecord to be set; the entity is loaded by the marker's Id.
            SimpleAsync.Execute(async () =>
            {
                var entity = await RecentlyCreatedRecord.GetEntityById().ConfigureAwait(false) as TEntity;
                if (entity != null)
                {
                    viewCtx = EditContextBase.CreateEditContextInstance<TEditCtx>(entity, ContextMode.View,
                            VolatileStorage.Instance.LoginContext.SignProvider);
                }
            });

            if (viewCtx != null)
                await OpenRecord(viewCtx).ConfigureAwait(false);
            else
            {
                // A missing record also clears the marker so it is not offered again.
                RecordNotFound();
                SetRecentlyCreated(null);
            }
        }

        /// <summary>
        /// Subclasses override this to prefill a new entity, or return null to cancel AddRecord.
        /// </summary>
        protected virtual TEntity InitializeNewRecord()
        {
            return Activator.CreateInstance<TEntity>();
        }

        /// <summary>
        /// A null id clears the marker and the view's display of it. View types keyed by neither
        /// int nor long cannot hold the id, so they get the same clearing.
        /// </summary>
        protected void SetRecentlyCreated(long? id)
        {
            if (id != null)
            {
                RecentlyCreatedRecord = Activator.CreateInstance<TView>();
                // For int-keyed views the long id is narrowed with an explicit cast.
                if (RecentlyCreatedRecord is ModelView<int>)
                {
                    ((ModelView<int>)(object)RecentlyCreatedRecord).Id = (int)id.Value;
                }
                else if (RecentlyCreatedRecord is ModelView<long>)
                {
                    ((ModelView<long>)(object)RecentlyCreatedRecord).Id = id.Value;
                }
                else
                {
                    RecentlyCreatedRecord = null;
                    _viewInterface.SetRecentlyCreatedRecord(null);
                    return;
                }
                //confirmed that RecentlyCreatedRecord is valid
                _viewInterface.SetRecentlyCreatedRecord(id);
            }
            else
            {
                RecentlyCreatedRecord = null;
                _viewInterface.SetRecentlyCreatedRecord(null);
            }
        }

        public override async ValueTask RemoveRecord()
        {
            var selectedItem = SelectedItem;
            if (EntityDialogHelper.MsgOnNullEntity(selectedItem))
            {
                //Confirmed selected is not null
                if ((selectedItem is ModelView<int> && RecentlyCreatedRecord is ModelView<int>) &&
                    (selectedItem as ModelView<int>).Id == (RecentlyCreatedRecord as ModelView<int>).Id)
                    SetRecentlyCreated(null);
                else if ((selectedItem is ModelView<long> && RecentlyCreatedRecord is ModelView<long>) &&
                    (selectedItem as ModelView<long>).Id == (RecentlyCreatedRecord as ModelView<long>).Id)
                    SetRecentlyCreated(null);

                // Deletion goes straight to the delegate; this method does not refresh the grid.
                await _deleteEntityDelegate((EntityId)selectedItem.EntityId).ConfigureAwait(false);
            }
        }
    }
}
