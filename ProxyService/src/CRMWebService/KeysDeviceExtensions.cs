/*
 * Extension methods on KeysDevice for deleting it, loading its holder and office, and handling its
 * product registration number, which SetRegNumber stores either as given or as a 20-character hash
 * code that GetRegNumber returns unchanged.
 */
using System;
using System.Text;
using ProxyService.EditContext;
using ModelLayer;
using ModelSignProvider;
using System.Threading.Tasks;
using System.Linq;
using System.Security.Cryptography;

namespace ProxyService.CRMWebService
{
  public static class KeysDeviceExtensions
  {
    public static ValueTask DeleteRecord(this KeysDevice entity)
    {
      // Without a KeysDeviceId nothing is stored, so a completed task is returned and no service
      // call is made.
      return entity.KeysDeviceId == null
        ? ValueTask.CompletedTask
        : DataSetPager.Service.DeleteKeysDevice(entity.KeysDeviceId.Value);
    }

    public static async ValueTask<PhysicalPerson> GetPhysicHolderValue(this KeysDevice entity)
    {
      if (entity.PhysicHolderId == null)
        return null;

      return (await DataSetPager.Service.GetPhysicalPersonById(entity.PhysicHolderId.Value)
        .ConfigureAwait(false)).WrapGetEntityById();
    }

    public static async ValueTask<RAOffice> GetRAOfficeValue(this KeysDevice entity)
    {
      return (await DataSetPager.Service.GetRAOfficeById(entity.RAOfficeId).ConfigureAwait(false))
        .WrapGetEntityById();
    }

    #region Серийный номер

    private static string CalculateRegNumberHash(string regNumber)
    {
      SHA1Managed SHA1CryptoSvcProvider = new SHA1Managed();
      byte[] hash = SHA1CryptoSvcProvider.ComputeHash(Encoding.UTF8.GetBytes(regNumber));
      SHA1CryptoSvcProvider.Dispose();
      const string regNumberChars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
      StringBuilder sb = new StringBuilder(20);
      for (int i = 0; i < 20; i++)
      {
        // The 32-character alphabet turns each 5-bit group of the first 100 hash bits into one
        // character; for i = 3 the group starts at bit 15, so bytes 1 and 2 are joined and shifted
        // right by 11 - 7 = 4 before masking.
        int index1 = i * 5;
        int index2 = index1 / 8;
        byte charIndex = (byte)((((ushort)(hash[index2] << 8 | hash[index2 + 1])) >> (11 - (index1 % 8))) & 0b0001_1111);
        sb.Append(regNumberChars[charIndex]);
      }

      return sb.ToString();
    }
    public static string GetRegNumber(this KeysDevice entity)
    {
      return entity.ProductRegNumber;
    }
    public static void SetRegNumber(this KeysDevice entity, string value)
    {
      bool presistUnHashed = value.Any(c => !"ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".Contains(Char.ToUpper(c)));
      // Values under 20 characters made only of letters and digits, in either case, are stored
      // unchanged; anything else, e.g. "AB-12", is stored as its hash code, and a null value
      // throws from Any.
      entity.ProductRegNumber = value.Length >= 20 || presistUnHashed ? CalculateRegNumberHash(value) : value;
    }

    #endregion
  }
}
