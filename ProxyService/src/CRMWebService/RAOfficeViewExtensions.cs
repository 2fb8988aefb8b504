/*
 * The same reload and delete helpers for the RAOfficeView projection, keyed on its non-nullable
 * Id, so no null check is needed.
 */
using FlexiCRMService;
using ModelLayer;

namespace ProxyService.CRMWebService;

public static class RAOfficeViewExtensions
{
    public static async ValueTask<RAOffice?> GetEntityById(this RAOfficeView view)
    {
        var ent = await
            DataSetPager.Service.GetRAOfficeById(view.Id).ConfigureAwait(false);
        return ent.WrapGetEntityById();
    }

    public static ValueTask DeleteRecord(this RAOfficeView view)
    {
        return DataSetPager.Service.DeleteRAOffice(view.Id);
    }
}
