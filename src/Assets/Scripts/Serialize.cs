/*
 * Lets Unity serialize key-value tables: the pairs are stored as a serialized list of KeyAndValue,
 * and GetTable builds a Dictionary from that list on its first call and caches it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Serialize {

	[System.Serializable]
	public class TableBase<TKey, TValue, Type> where Type : KeyAndValue<TKey, TValue> {

		[SerializeField]
		private List<Type> list;
		private Dictionary<TKey, TValue> table;

		public Dictionary<TKey, TValue> GetTable() {
			if (table == null) {
				// Built only once, so later changes to the list are not seen, and a duplicate key
				// makes Dictionary.Add throw.
				table = ConvertListToDictionary (list);
			}
			return table;
		}

		public List<Type> GetList() {
			return list;
		}

		private static Dictionary<TKey, TValue> ConvertListToDictionary(List<Type> list) {
			Dictionary<TKey, TValue> dic = new Dictionary<TKey, TValue> ();
			foreach (KeyAndValue<TKey, TValue> pair in list) {
				dic.Add (pair.Key, pair.Value);
			}
			return dic;
		}
	}

	[System.Serializable]
	public class KeyAndValue<TKey, TValue> {

		public TKey Key;
		public TValue Value;

		public KeyAndValue(TKey key, TValue value) {
			Key = key;
			Value = value;
		}

		public KeyAndValue(KeyValuePair<TKey, TValue> pair) {
			Key = pair.Key;
			Value = pair.Value;
		}
	}
}
