/*
 * Extension methods that let an RAOffice record delete itself, reload itself by id and fetch its
 * locality view, each through the shared DataSetPager.Service and each returning at once when the
 * id it needs is null.
 */
using FlexiCRMService;
using ModelLayer;

namespace ProxyService.CRMWebService;

public static class RAOfficeExtensions
{
    public static ValueTask DeleteRecord(this RAOffice entity)
    {
        // Without an id there is nothing to delete, so the call completes at once.
        if (entity.RAOfficeId == null)
        {
            return ValueTask.CompletedTask;
        }

        return DataSetPager.Service.DeleteRAOffice(entity.RAOfficeId.Value);
    }

    public static async ValueTask<RAOffice?> GetEntityById(this RAOffice entity)
    {
        if (entity.RAOfficeId != null)
        {
            var r = await DataSetPager.Service.GetRAOfficeById(entity.RAOfficeId.Value).
                ConfigureAwait(false);
            return r.WrapGetEntityById();
        }

        return null;
    }

    public static ValueTask<LocalityCatalogView?> GetLocationIdValue(this RAOffice entity)
    {
        if (entity.LocationId == null)
        {
            return ValueTask.FromResult<LocalityCatalogView?>(null);
        }

        return DataSetPager.Service.GetLocalityCatalogViewById(entity.LocationId.Value);
    }
}
