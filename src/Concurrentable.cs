using System;

namespace IXRARIO.Platform.Collections {
    public class Concurrentable : IConcurrentable {
        // members

        private object lock_;

        // constructions

        /// <summary>
        /// Given null, the guard locks on a new object of its own.
        /// </summary>
        public Concurrentable(object lockObject) {
            this.lock_ = lockObject ?? new object();
        }

        // implements

        #region IConcurrentable

        public TResult InvokeFunction<TResult>(Func<TResult> function) {
            lock (this.lock_) {
                return function();
            }
        }

        #endregion
    }
}
