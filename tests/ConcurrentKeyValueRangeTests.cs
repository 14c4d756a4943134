/*
 * Checks that ConcurrentKeyValueRange answers lookups, counts and enumeration like the range it
 * wraps, and that reads block while another thread holds the lock object given to its
 * Concurrentable.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

namespace IXRARIO.Platform.Collections.Tests {
    public class ConcurrentKeyValueRangeTests {
        /// <summary>
        /// Dictionary's own Keys and Values return concrete collection types, so the interface
        /// properties are implemented explicitly to return them as IEnumerable.
        /// </summary>
        private class Range : Dictionary<string, int>, IKeyValueRange<string, int> {
            IEnumerable<string> IKeyValueRange<string, int>.Keys {
                get { return this.Keys; }
            }

            IEnumerable<int> IKeyValueRange<string, int>.Values {
                get { return this.Values; }
            }
        }

        private static Range NewRange() {
            return new Range { { "a", 1 }, { "b", 2 } };
        }

        [Fact]
        public void LooksUpPresentAndMissingKeys() {
            var range = new ConcurrentKeyValueRange<string, int>(NewRange());
            Assert.True(range.TryGetValue("b", out int found));
            Assert.Equal(2, found);
            // A miss yields false and leaves the out value at its default, 0 for int.
            Assert.False(range.TryGetValue("z", out int missing));
            Assert.Equal(0, missing);
            Assert.Equal(1, range["a"]);
            Assert.Throws<KeyNotFoundException>(() => range["z"]);
        }

        [Fact]
        public void CountsAndListsPairs() {
            var range = new ConcurrentKeyValueRange<string, int>(NewRange());
            Assert.Equal(2, range.Count);
            // Sorting first keeps the test independent of enumeration order.
            Assert.Equal(new[] { "a", "b" }, range.Keys.OrderBy(k => k));
            Assert.Equal(new[] { 1, 2 }, range.Values.OrderBy(v => v));
            Assert.Equal(new[] { "a=1", "b=2" }, range.Select(p => p.Key + "=" + p.Value).OrderBy(s => s));
            // Casting to the non-generic IEnumerable covers the other enumerator path.
            Assert.Equal(2, ((System.Collections.IEnumerable)range).Cast<object>().Count());
        }

        [Fact]
        public void ReadWaitsForCallersLock() {
            var lockObject = new object();
            var range = new ConcurrentKeyValueRange<string, int>(NewRange(), new Concurrentable(lockObject));
            int value = 0;
            var reader = new Thread(() => value = range["b"]);
            lock (lockObject) {
                reader.Start();
                // While this thread holds the lock the reader stays blocked, so Join times out
                // after 200 ms and returns false.
                Assert.False(reader.Join(200));
            }
            reader.Join();
            Assert.Equal(2, value);
        }
    }
}
