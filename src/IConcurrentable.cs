/*
 * Contract for running a function and handing back its result.
 */
using System;

namespace IXRARIO.Platform.Collections {
    public interface IConcurrentable {
        TResult InvokeFunction<TResult>(Func<TResult> function);
    }
}
