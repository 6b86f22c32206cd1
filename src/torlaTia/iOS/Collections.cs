/*
 * Array, dictionary and list helpers of the contacts index. Keys are the upper-cased first
 * characters of the display names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Contacts;

namespace torlaTia.iOS
{
	public static class Collections
	{
		/// <summary>
		/// A copy of the array with the item at _from moved to _to.
		/// </summary>
		public static T[] MovePositionInArray<T> (T[] _array, int _from, int _to)
		{
			var list = _array.ToList ();
			var item = list [_from];
			list.RemoveAt (_from);
			list.Insert (_to, item);
			return list.ToArray ();
		}

		/// <summary>
		/// A copy of the dictionary with copies of its lists.
		/// </summary>
		public static Dictionary<string, List<T>> Clone<T> (this Dictionary<string, List<T>> _dictionary)
		{
			return _dictionary.ToDictionary (pair => pair.Key, pair => new List<T> (pair.Value));
		}

		public static void AddRangeToDictionaryList<T> (this Dictionary<string, List<T>> _dictionary, char _key, IEnumerable<T> _items)
		{
			var key = _key.ToString ();
			if (!_dictionary.ContainsKey (key))
				_dictionary [key] = new List<T> ();
			_dictionary [key].AddRange (_items);
		}

		/// <summary>
		/// The contacts whose display names match _regex, under _keyPrefix and their key.
		/// </summary>
		public static Dictionary<string, List<Contact>> IndexContactsListByKeys (this List<Contact> _contacts, Regex _regex, string _keyPrefix)
		{
			var index = new Dictionary<string, List<Contact>> ();
			foreach (var contact in _contacts.Where (c => _regex.IsMatch (c.DisplayName)))
				index.AddRangeToDictionaryList (contact.DisplayName.ToUpper () [0], new [] { contact });
			return _keyPrefix.Length == 0 ? index : index.ToDictionary (pair => _keyPrefix + pair.Key, pair => pair.Value);
		}

		/// <summary>
		/// All the contacts under the one key _key.
		/// </summary>
		public static Dictionary<string, List<Contact>> IndexContactsListByKeysNoBoundaries (this List<Contact> _contacts, string _key)
		{
			return new Dictionary<string, List<Contact>> { { _key, _contacts } };
		}
	}
}
