/*
 * Adapts a generic enumerator of string/JsonData pairs to the non-generic IDictionaryEnumerator,
 * so ordered pairs can be read as DictionaryEntry values. Every member forwards to the wrapped
 * enumerator, and Current returns Entry boxed as object.
 */
namespace RENRELIALitJson
{
	internal class OrderedDictionaryEnumerator : System.Collections.IEnumerator,
	System.Collections.IDictionaryEnumerator
	{
		System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, RENRELIALitJson.JsonData
			>> list_enumerator;

		public OrderedDictionaryEnumerator(System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, RENRELIALitJson.JsonData
			>> enumerator)
		{
			list_enumerator = enumerator;
		}
		public object Current
		{
			get
			{
				return Entry;
			}
		}

		/// <summary>
		/// A new DictionaryEntry is built on each read from the wrapped enumerator's current pair.
		/// Like Key and Value, it is only meaningful after MoveNext has returned true.
		/// </summary>
		public System.Collections.DictionaryEntry Entry
		{
			get
			{
				System.Collections.Generic.KeyValuePair<string, RENRELIALitJson.JsonData> current = list_enumerator.Current;
				return new System.Collections.DictionaryEntry(current.Key, current.Value);
			}
		}

		public object Key
		{
			get
			{
				return list_enumerator.Current.Key;
			}
		}

		public object Value
		{
			get
			{
				return list_enumerator.Current.Value;
			}
		}

		public bool MoveNext()
		{
			return list_enumerator.MoveNext();
		}

		public void Reset()
		{
			list_enumerator.Reset();
		}
	}
}
