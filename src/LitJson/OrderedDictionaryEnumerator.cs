/*
 * Wraps a typed enumerator of string-keyed JsonData pairs as a non-generic IDictionaryEnumerator,
 * so the pairs can be walked as DictionaryEntry values. Every member forwards to the wrapped
 * enumerator, so MoveNext must return true before Current, Entry, Key or Value are read.
 */
using System.Collections;
using System.Collections.Generic;

namespace LitJson
{
    internal class OrderedDictionaryEnumerator :
        IDictionaryEnumerator, IEnumerator
    {
        IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;

        public OrderedDictionaryEnumerator(
            IEnumerator<KeyValuePair<string, JsonData>> enumerator)
        {
            list_enumerator = enumerator;
        }

        public object Current {
            // Non-generic callers see each pair as a boxed DictionaryEntry rather than a
            // KeyValuePair.
            get { return Entry; }
        }

        public DictionaryEntry Entry {
            get {
                KeyValuePair<string, JsonData> curr = list_enumerator.Current;
                // Builds a new DictionaryEntry on each read from the wrapped enumerator's current
                // pair.
                return new DictionaryEntry (curr.Key, curr.Value);
            }
        }

        public object Key {
            get { return list_enumerator.Current.Key; }
        }

        public object Value {
            get { return list_enumerator.Current.Value; }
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
