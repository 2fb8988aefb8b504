/*
 * Holds an array of import entries, each a file path with a last name and passport, and a filtered
 * view of it for display. SetCache replaces the full set, turning null into an empty array.
 * Setting Filter rebuilds the view, which is then read by count and index. SetCache does not
 * rebuild the view, so Filter must be set again afterwards.
 */
using System;
using System.Linq;

namespace BaseLib.ImportWzrd
{
	public class CacheItem
	{
		public string Path { set; get; }
		public string LastName { set; get; }
		public string Passport { set; get; }
		public Boolean isProcessed { set; get; }
		
		public CacheItem(string fileName, string lastName, string passport)
		{
			Path = fileName;
			LastName = lastName;
			Passport = passport;
			isProcessed = false;
		}
	}

	class DirectoryCache
	{
		CacheItem[] _cache = new CacheItem[0];
		CacheItem[] _filteredCache = new CacheItem[0];

		/// <param name="cache"></param>
		public void SetCache(CacheItem[] cache)
		{
			if (cache != null)
				_cache = cache;
			else
				_cache = new CacheItem[] { };
		}

		public String Filter
		{
			set
			{
				if (value.Length > 0)
				{
					var searchStr = value.ToUpper();

					// An item matches when either field contains the uppercased query, so "iv" is
					// searched as "IV".
					_filteredCache = _cache
						.Where(item => item.Passport.Contains(searchStr) || item.LastName.Contains(searchStr)).ToArray();
				}
				else
					_filteredCache = _cache;
			}
		}

		public int FilteredItemCount
		{
			get { return _filteredCache.Length; }
		}

		/// <param name="idx"></param>
		public CacheItem GetFilteredItem(int idx)
		{
			return _filteredCache[idx];
		}

		public int TotalCount { get { return _cache.Length; } }
	}
}
