/*
 * Builds a DER-encoded certificate extension that describes an official's role. FillParameters
 * collects the organization number, the chain of unit numbers from the top unit down to the
 * official's unit, and that unit's territories, then wraps them with the role id in a UserRoleV1.
 * CreateExtension encodes the result, and CreateExtensionString writes it as hex after
 * ExtensionOID. Territory codes come from each locality's path, mapped by locality type onto
 * province, district-or-city and locality-or-district slots.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CRMIFS.ErrorHandle;
using Microsoft.Win32;
using ModelLayer;
using ProxyService.CRMWebService;
using static ProxyService.DataSetPager;
using Org.BouncyCastle.Asn1;

namespace CustLib.CertExtZENROTRA
{
	/// <summary>
	/// ASN.1 value that encodes a 32-bit permission mask as a DER BIT STRING over three of its
	/// bytes.
	/// </summary>
	public class ManagePermissions : Asn1Encodable
	{
		private byte[] _content;

		public ManagePermissions(uint permissionSet)
		{
			var bytes = BitConverter.GetBytes(permissionSet);
			// BitConverter uses machine byte order, so on a little-endian machine 0x00010203 gives
			// 03 02 01 00, and 03 02 01 is kept.
			_content = bytes.Take(3).ToArray();
		}

		public override Asn1Object ToAsn1Object()
		{
			return new DerBitString(_content);
		}
	}

	public static class CertExt
	{
		public const string ExtensionOID = "1.3.6.1.4.1.40773.1.1";

		/// <summary>
		/// Each byte becomes two uppercase hex digits with no separator, so {0x0A, 0xFF} gives
		/// 0AFF.
		/// </summary>
		static string FormatHexString(byte[] extension)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < extension.Length; ++i)
				sb.AppendFormat("{0:X2}", extension[i]);
			return sb.ToString();
		}

		/// <summary>
		/// Localities are converted one at a time, so result[i] matches location[i]; an empty input
		/// gives an empty array.
		/// </summary>
		static async ValueTask<TerritoryId[]> CreateTerritories(LocalityCatalogView[] location)
		{
			TerritoryId[] result = new TerritoryId[location.Length];
			for (var i = 0; i < location.Length; ++i)
				result[i] = await CreateTerritory(location[i]);
			return result;
		}

		static async ValueTask<TerritoryId> CreateTerritory(LocalityCatalogView location)
		{
			var territoryId = new TerritoryId() { districtOrCity = 0, localityOrDistrict = 0, province = 0};
			var pathLocalities = await location.GetPath();
			// Slots that no path entry reaches stay 0, and a later entry mapped to the same slot
			// overwrites an earlier one.
			foreach (var item in pathLocalities)
			{
				var type = (UkrLocalityTypeConst)item.UkrLocalityTypeId;
				// Type 0 entries are skipped, while a type not listed below throws
				// NotImplementedException, which stops the whole extension build.
				if(item.UkrLocalityTypeId == 0) continue; //skip abroad line;
				else if (type == UkrLocalityTypeConst.Region 
					|| type == UkrLocalityTypeConst.AutonomousRepublicOfCrimea)
					territoryId.province = item.InsideParentNum;
				else if (type == UkrLocalityTypeConst.District)
					territoryId.districtOrCity = item.InsideParentNum;
				else if (type == UkrLocalityTypeConst.UrbanAgglomeration)
					territoryId.province = item.InsideParentNum;
				else if (type == UkrLocalityTypeConst.City)
					territoryId.districtOrCity = item.InsideParentNum;
				else if (type == UkrLocalityTypeConst.CityDistrict)
					territoryId.districtOrCity = item.InsideParentNum;
				else if (type == UkrLocalityTypeConst.Vilage)
					territoryId.localityOrDistrict = item.InsideParentNum;
				else if (type == UkrLocalityTypeConst.Hamlet)
					territoryId.localityOrDistrict = item.InsideParentNum;
				else if (type == UkrLocalityTypeConst.Vilage2)
					territoryId.localityOrDistrict = item.InsideParentNum;
				else if (type == UkrLocalityTypeConst.Vilage3)
					territoryId.localityOrDistrict = item.InsideParentNum;
				else if (type == UkrLocalityTypeConst.Vilage4)
					territoryId.localityOrDistrict = item.InsideParentNum;
				else if (type == UkrLocalityTypeConst.UrbanType)
					territoryId.districtOrCity = item.InsideParentNum;
				else if (type == UkrLocalityTypeConst.Settlement)
					territoryId.localityOrDistrict = item.InsideParentNum;
				else
					throw new NotImplementedException();
			}
			return territoryId;
		}

		/// <summary>
		/// Linear search of the cached structure that returns the first unit with this id, or null.
		/// </summary>
		static OrgUnit? GetOrgUnitById(OrgUnit[] cache, long id)
		{
			var result = cache.Where(item => item.OrgUnitId == id);
			if (result.Count() == 0)
				return null;
			else
				return result.First();
		}

		/// <summary>
		/// Lazily walks from the given unit up through ParentOUId and yields each positive
		/// InsideParentNum, current unit first. Units with no positive number are passed over but
		/// their parents are still visited. The walk stops at a unit whose parent is null or
		/// missing from the cache.
		/// </summary>
		static IEnumerable<long> GetOrgUnitList(OrgUnit[] cache, OrgUnit current)
		{
			var iter = current;
			while (iter != null)
			{
				if (iter.InsideParentNum > 0)
					yield return iter.InsideParentNum!.Value;

				if (iter.ParentOUId is not null)
					iter = GetOrgUnitById(cache, iter.ParentOUId.Value);
				else
					iter = null;
			}
		}
		
		static async ValueTask<UserRole> FillParameters(OfficialPerson officialPerson, OrgUnit? orgUnit,
			Organization org)
		{
			long[] ouList;
			TerritoryId[] territories;
			if (orgUnit is not null)
			{
				var tList = await orgUnit.GetTerritoryList();
				var orgStructure = await org.GetOrganizationStructure();
				// Reversed so the list runs from the topmost unit down to orgUnit.
				ouList = GetOrgUnitList(orgStructure, orgUnit).Reverse().ToArray();

				byte? depth = await Service.GetOULevel(orgUnit.OrgUnitId!.Value);
				if(depth != null)
				{
					// Pads with zeros up to MaxOULevel: with MaxOULevel 4 and depth 2, [5, 3]
					// becomes [5, 3, 0, 0]; a negative difference adds nothing.
					int extraList = org.MaxOULevel - depth.Value;
					if (extraList < 0)
						extraList = 0;
					var extra = new long[extraList];
					extra.Initialize();
					ouList = ouList.Concat(extra).ToArray();
				}
				territories = await CreateTerritories(tList);
			}
			else
			{
				// root
				territories = new TerritoryId[1];
				territories[0] = new TerritoryId();
				territories[0].districtOrCity = 0;
				territories[0].localityOrDistrict = 0;
				territories[0].province = 0;
				ouList = Array.Empty<long>();
			}

			var ouId = new OUId(org.OrgNum, ouList);
			var roleId = new RoleId(officialPerson.OfficialRoleId);
			return new UserRoleV1(ouId, roleId, territories);
		}

		public static async ValueTask<byte[]> CreateExtension(OfficialPerson officialPerson, OrgUnit? orgUnit, Organization org)
		{
			UserRole extension = await FillParameters(officialPerson, orgUnit, org);

			using MemoryStream ms = new MemoryStream();
			using var os = new DerOutputStream(ms);
			os.WriteObject(extension);

			// GetBuffer returns the whole backing array, which can be longer than the data
			// written, so it is cut to ms.Length.
			return ms.GetBuffer().Take((int)ms.Length).ToArray();
		}

		public static async ValueTask<string> CreateExtensionString(OfficialPerson officialPerson, OrgUnit? orgUnit, Organization org)
		{
			// The result is ExtensionOID, a colon and the hex bytes, so the bytes 30 00 end in
			// :3000.
			string hexString = FormatHexString(await CreateExtension(officialPerson, orgUnit, org));
			return ExtensionOID + ":" + hexString;
		}
	}
}
