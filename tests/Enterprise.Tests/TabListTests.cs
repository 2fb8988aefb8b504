/*
 * Drives the WinForms lists (ViewRAOffice, ViewPhysicalPerson, FindKeysDevice) on the UI thread,
 * with DataSetPager.Service replaced by a RealProxy over IFlexiCRMService. OfficeServer answers
 * paging and delete calls from an in-memory list of RA offices, and any other call with an empty
 * result. InSession installs that proxy and a supervisor login context, then runs the action
 * through UiThread.Run and keeps any exception. It then clears the CachedStorage singleton and
 * only after that fails the test with the exception. Because the service and the cache are
 * process-wide, the class joins the server collection.
 */
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using BaseLib;
using BaseLib.DbUtils;
using BaseLib.FindFilters;
using BaseLib.FindOrderForms;
using BaseLib.Navigate;
using BaseLib.ViewControls;
using CustLib;
using DataAccessLayer;
using FlexiCRMService;
using ModelLayer;
using ProxyService;
using Xunit;

namespace Enterprise.Tests;

/// <summary>
/// The lists of the tabs as the main window shows them, on the UI thread, against a test double of
/// the server (DataSetPager is process-wide, hence the collection).
/// </summary>
[Collection(CrmServerCollection.Name)]
public class TabListTests
{
    /// <summary>Test double of the server: the RA offices it lists and deletes.</summary>
    sealed class OfficeServer() : RealProxy(typeof(IFlexiCRMService))
    {
        /// <summary>
        /// Tests fill this list before the session; Page reads it and Delete changes it.
        /// </summary>
        public readonly List<RAOfficeView> Offices = new();

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            // Calls are told apart by method name. If the return type's only generic argument is
            // an array (e.g. ValueTask<T[]>), the call gets that type wrapping an empty array; any
            // other call gets its return type default-constructed.
            object result = call.MethodName switch
            {
                nameof(IFlexiCRMService.GetRAOfficeViewPaged) => Page(((FilterPaged)call.Args[0]).Paged),
                nameof(IFlexiCRMService.DeleteRAOffice) => Delete((EntityId)call.Args[0]),
                // What the cached storage reads at its start: empty lookup lists, no settings.
                _ when ((MethodInfo)call.MethodBase).ReturnType.GetGenericArguments() is [{ IsArray: true } list] =>
                    Activator.CreateInstance(((MethodInfo)call.MethodBase).ReturnType, Array.CreateInstance(list.GetElementType()!, 0)),
                _ => Activator.CreateInstance(((MethodInfo)call.MethodBase).ReturnType),
            };
            // The result goes back with no out arguments, so each call completes at once.
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }

        /// <summary>The page asked for, or the last one when it lies past the end, as the server answers.</summary>
        private ValueTask<PagedResult<RAOfficeView>> Page(Paged asked)
        {
            // A page past the end is clamped to the last one, counting from 0; e.g. 3 offices with
            // PageSize 3 and page 1 asked give (3-1)/3 = 0. An empty list gives page 0.
            var page = Math.Min(asked.CurentPage, Math.Max(Offices.Count - 1, 0) / asked.PageSize);
            return new(new PagedResult<RAOfficeView>(Offices.Skip(page * asked.PageSize).Take(asked.PageSize).ToArray(),
                new Paged { CurentPage = page, PageSize = asked.PageSize, TotalRow = Offices.Count }));
        }

        private ValueTask Delete(EntityId id)
        {
            // Offices are removed by Id; an unknown id removes nothing and raises no error.
            Offices.RemoveAll(office => office.Id == id.Value);
            return default;
        }
    }

    /// <summary>
    /// Runs the action on the UI thread with a supervisor's session, the server answered by the
    /// double; the lookup lists cached from it are dropped after.
    /// </summary>
    private static void InSession(OfficeServer server, Action action)
    {
        // The property is set through reflection, so every code path that reads
        // DataSetPager.Service reaches the proxy.
        typeof(DataSetPager).GetProperty(nameof(DataSetPager.Service))!.SetValue(null, server.GetTransparentProxy());
        VolatileStorage.Instance.LoginContext = new LoginContextPKI { CurrentOperator = new Operator { OperatorId = 1, Login = "admin", Supervisor = true } };
        Exception? failure = null;
        // Exceptions are caught on the UI thread and reported after the cleanup; Assert.True fails
        // when UiThread.Run returns false within the minute.
        Assert.True(UiThread.Run(() =>
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                failure = e;
            }
        }, TimeSpan.FromMinutes(1)));
        // Dropping the singleton makes the next test's CachedStorage load from its own proxy. It
        // runs before the failure check, so the cleanup happens on failure too.
        typeof(CachedStorage).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, null);
        Assert.True(failure == null, failure?.ToString());
    }

    /// <summary>
    /// Single throws unless exactly one descendant control has that name and type.
    /// </summary>
    private static T Find<T>(Control parent, string name) where T : Control =>
        parent.Controls.Find(name, true).OfType<T>().Single();

    /// <summary>
    /// The RA offices' list on a form: after <paramref name="turn"/>, the row is selected, deleted as
    /// the Delete button deletes it and the list reloaded; <paramref name="read"/> gets the rows shown.
    /// </summary>
    private static void DeleteSelectedRow(OfficeServer server, int row, Action<ViewRAOffice> turn, Action<ViewRAOffice, RAOfficeView[]> read) =>
        InSession(server, () =>
        {
            // The form is shown so the view's controls exist and the first Refresh can bind its
            // rows.
            using var form = new Form();
            var view = new ViewRAOffice { Dock = DockStyle.Fill };
            form.Controls.Add(view);
            form.Show();
            view.Navigator.Refresh();
            turn(view);
            var grid = Find<DataGridView>(view, "gridView");
            grid.CurrentCell = grid.Rows[row].Cells[1];

            // RemoveRecord is waited on synchronously on the UI thread; the proxy's answers are
            // already complete.
            view.Navigator.RemoveRecord().AsTask().Wait();
            view.Navigator.Refresh();

            // The rows are read back through DataBoundItem, i.e. as the grid shows them after the
            // reload.
            read(view, grid.Rows.Cast<DataGridViewRow>().Select(r => (RAOfficeView)r.DataBoundItem).ToArray());
        });

    [Fact]
    public void ASavedRecordShowsTheCreatedLink()
    {
        var link = "";
        InSession(new OfficeServer(), () =>
        {
            using var view = new ViewRAOffice();
            ((INavigatorExView)view).SetRecentlyCreatedRecord(7);
            // The label's text is read straight after SetRecentlyCreatedRecord(7).
            link = Find<ToolStrip>(view, "toolStripMain").Items["labelAdded"].Text;
        });

        // The text must start with "Created 7 @ " followed by a digit.
        Assert.Matches(@"^Created 7 @ \d", link);
    }

    [Fact]
    public void DeletingTheSelectedLastRowLeavesTheServersRows()
    {
        var server = new OfficeServer();
        server.Offices.Add(new RAOfficeView { Id = 1, OfficeName = "Центральний" });
        server.Offices.Add(new RAOfficeView { Id = 2, OfficeName = "Левобережний" });
        var shown = new List<string>();
        var banner = true;
        // Row 1 is the last of the two rows, and it is selected and deleted.
        DeleteSelectedRow(server, 1, _ => { }, (view, rows) =>
        {
            shown.AddRange(rows.Select(r => r.OfficeName));
            banner = Find<Label>(view, "labelNotify").Visible;
        });

        Assert.Equal(new[] { "Центральний" }, shown);
        // The hidden labelNotify shows that the reload after the delete raised no retrieval error.
        Assert.False(banner, "The list shows the retrieval error");
    }

    [Fact]
    public void RowsAreNumberedFromOneAfterTheOnlyRowOfTheLastPageIsDeleted()
    {
        var server = new OfficeServer();
        for (var id = 1; id <= 4; id++)
            server.Offices.Add(new RAOfficeView { Id = id, OfficeName = "Офіс " + id });
        var numbers = new List<int>();
        // PageSize is shared view state, so its value is saved here and restored in finally.
        var pageSize = VolatileStorage.Instance.ViewSettings.PageSize;
        VolatileStorage.Instance.ViewSettings.PageSize = 3;
        try
        {
            // With 4 offices and PageSize 3, LastPage shows page 1 with office 4 only. Deleting it
            // leaves 3, and the reload's page 1 is clamped to (3-1)/3 = 0, so offices 1 to 3 must
            // be numbered 1, 2, 3.
            DeleteSelectedRow(server, 0, view => view.Navigator.LastPage(), (_, rows) => numbers.AddRange(rows.Select(r => r.NavigatorIndex)));
        }
        finally
        {
            VolatileStorage.Instance.ViewSettings.PageSize = pageSize;
        }

        Assert.Equal(new[] { 1, 2, 3 }, numbers);
    }

    [Fact]
    public void APickedModelFiltersTheKeysDevices()
    {
        // The lookup lists are set straight on the cached instance, so the model combo offers two
        // models while the state and type lists are empty.
        var storage = CachedStorage.Instance;
        typeof(CachedStorage).GetProperty(nameof(CachedStorage.KeysDeviceModel))!.SetValue(storage,
            new[] { new KeysDeviceModel { KeysDeviceModelId = 1, Name = "Флеш-накопичувач" }, new KeysDeviceModel { KeysDeviceModelId = 4, Name = "Токен PKCS#11" } });
        typeof(CachedStorage).GetProperty(nameof(CachedStorage.KeysDeviceState))!.SetValue(storage, Array.Empty<KeysDeviceState>());
        typeof(CachedStorage).GetProperty(nameof(CachedStorage.KeyDeviceType))!.SetValue(storage, Array.Empty<KeysDeviceType>());
        string? where = null;
        InSession(new OfficeServer(), () =>
        {
            using var find = new FindKeysDevice(new FilterKeysDevice());
            find.Show();
            var model = Find<ComboBox>(find, "edtModel");
            // Picking the model by its exact text must produce a LIKE prefix match on the model's
            // name, not on its id.
            model.SelectedIndex = model.FindStringExact("Токен PKCS#11");
            where = find.CurrentFilter.Filter.WhereClause;
        });

        Assert.Equal("vw.KeysDeviceModelName LIKE 'Токен PKCS#11%'", where);
    }

    /// <summary>The persons' list heads the surname, first name and patronymic as such.</summary>
    [Fact]
    public void PersonsListHeadsTheNameColumnsByWhatTheyHold() =>
        InSession(new OfficeServer(), () =>
        {
            // The header texts are checked by column name.
            using var view = new ViewPhysicalPerson();
            var grid = Find<DataGridView>(view, "gridView");
            Assert.Equal(new[] { "Фамилия", "Имя", "Отчество" },
                new[] { "LastName", "FirstName", "MiddleName" }.Select(name => grid.Columns[name].HeaderText));
        });
}
