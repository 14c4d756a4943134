/*
 * Describes read access to key-value pairs: lookup by key, count, keys, values and enumeration of
 * the pairs.
 */
using System.Collections.Generic;

namespace IXRARIO.Platform.Collections {
    public interface IKeyValueRange<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>> {
        bool TryGetValue(TKey key, out TValue value);

        TValue this[TKey key] { get; }

        int Count { get; }

        IEnumerable<TKey> Keys { get; }

        IEnumerable<TValue> Values { get; }
    }
}
