/*
 * Wraps another IKeyValueRange so that each lookup, count, key and value request and enumeration
 * request is passed as a delegate to an IConcurrentable, which runs it and returns its result. The
 * wrapped range and the IConcurrentable are set at construction. The one-argument constructor
 * supplies a new Concurrentable built with null.
 */
using System.Collections.Generic;

namespace IXRARIO.Platform.Collections {
    public class ConcurrentKeyValueRange<TKey, TValue> : IKeyValueRange<TKey, TValue> {
        // members

        private IKeyValueRange<TKey, TValue> range_;

        private IConcurrentable concurrent_;

        /// <summary>
        /// Returns the value and reports success through an out flag, because a lambda in
        /// TryGetValue cannot assign that method's out parameter directly.
        /// </summary>
        private TValue GetValue(TKey key, out bool result) {
            TValue value;
            result = range_.TryGetValue(key, out value);
            return value;
        }

        // constructions

        public ConcurrentKeyValueRange(IKeyValueRange<TKey, TValue> range)
            : this(range, new Concurrentable(null)) {
        }

        public ConcurrentKeyValueRange(IKeyValueRange<TKey, TValue> range, IConcurrentable concurrent) {
            this.range_ = range;
            this.concurrent_ = concurrent;
        }

        // implements

        #region IEnumerable

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Only getting the enumerator goes through InvokeFunction; the caller's later MoveNext
        /// calls run on the wrapped range's enumerator directly.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() {
            return this.concurrent_.InvokeFunction<IEnumerator<KeyValuePair<TKey, TValue>>>(this.range_.GetEnumerator);
        }

        #endregion

        #region IKeyValueRange

        public bool TryGetValue(TKey key, out TValue value) {
            bool result = false;
            // result is a captured local set inside the delegate, so it holds the lookup outcome
            // once InvokeFunction has run it.
            value = this.concurrent_.InvokeFunction(() => {
                return this.GetValue(key, out result);
            });
            return result;
        }

        public TValue this[TKey key] {
            get {
                return this.concurrent_.InvokeFunction(() => {
                    return this.range_[key];
                });
            }
        }

        public int Count {
            get {
                return this.concurrent_.InvokeFunction(() => {
                    return this.range_.Count;
                });
            }
        }

        /// <summary>
        /// As with GetEnumerator, any enumeration of the returned sequence happens after
        /// InvokeFunction has returned.
        /// </summary>
        public IEnumerable<TKey> Keys {
            get {
                return this.concurrent_.InvokeFunction(() => {
                    return this.range_.Keys;
                });
            }
        }

        public IEnumerable<TValue> Values {
            get {
                return this.concurrent_.InvokeFunction(() => {
                    return this.range_.Values;
                });
            }
        }

        #endregion
    }
}
