/*
 * View-row helpers for KeysDevice that load the full record by the view's Id or delete it.
 */
using System;
using ModelLayer;
using System.Threading.Tasks;

namespace ProxyService.CRMWebService
{
  public static class KeysDeviceViewExtensions
  {
    public static async ValueTask<KeysDevice> GetEntityById(this KeysDeviceView entity)
    {
      return (await DataSetPager.Service.GetKeysDeviceById(entity.Id).ConfigureAwait(false))
        .WrapGetEntityById();
    }

    /// <summary>
    /// Unlike the KeysDevice overload, no id check comes first; the view's Id goes straight to the
    /// service.
    /// </summary>
    public static ValueTask DeleteRecord(this KeysDeviceView entity)
    {
      return DataSetPager.Service.DeleteKeysDevice(entity.Id);
    }
  }
}
