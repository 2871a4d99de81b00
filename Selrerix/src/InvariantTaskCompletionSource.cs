/*
 * Wraps a TaskCompletionSource of object together with a declared result type, so a result is set
 * without a generic parameter and read back as a typed task. SetResult and TrySetResult check the
 * value's runtime type, and GetTask checks the requested type before the result is cast;
 * exceptions and cancellation pass straight through.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Selrerix;

/// <summary>
///     Invariant version of TaskCompletionSource
/// </summary>
public class InvariantTaskCompletionSource
{
    private readonly TaskCompletionSource<object> _tsc;
    private readonly Type _type;

    public InvariantTaskCompletionSource(Type type)
    {
        _type = type;
        _tsc  = new TaskCompletionSource<object>();
    }

    public InvariantTaskCompletionSource(Type type, TaskCreationOptions creationOptions)
    {
        _type = type;
        _tsc  = new TaskCompletionSource<object>(creationOptions);
    }

    public InvariantTaskCompletionSource(Type type, object? state)
    {
        _type = type;
        _tsc  = new TaskCompletionSource<object>(state);
    }

    public InvariantTaskCompletionSource(Type type, object? state, TaskCreationOptions creationOptions)
    {
        _type = type;
        _tsc  = new TaskCompletionSource<object>(state, creationOptions);
    }

    /// <summary>
    /// A mismatched TResult faults the returned task at once, before any result arrives.
    /// </summary>
    public async Task<TResult> GetTask<TResult>()
    {
        CheckType(typeof(TResult));
        var result = await _tsc.Task;
        return (TResult)result;
    }

    public bool TrySetException(Exception exception) => _tsc.TrySetException(exception);

    public bool TrySetException(IEnumerable<Exception> exceptions) => _tsc.TrySetException(exceptions);

    public void SetException(Exception exception) => _tsc.SetException(exception);

    public void SetException(IEnumerable<Exception> exceptions) => _tsc.SetException(exceptions);

    public bool TrySetCanceled() => _tsc.TrySetCanceled();

    public bool TrySetCanceled(CancellationToken cancellationToken) => _tsc.TrySetCanceled(cancellationToken);

    public void SetCanceled() => _tsc.SetCanceled();

    public bool TrySetResult(object result)
    {
        CheckType(result);
        return _tsc.TrySetResult(result);
    }

    public void SetResult(object result)
    {
        CheckType(result);
        _tsc.SetResult(result);
    }

    /// <summary>
    /// Null skips the check, so a null result is accepted for any declared type.
    /// </summary>
    private void CheckType(object? obj)
    {
        if (obj != null)
            CheckType(obj.GetType());
    }

    private void CheckType(Type type)
    {
        // Example: with _type int?, both int? and int pass, since the underlying type of int? is
        // int; with _type int, int? fails.
        if (type != _type && Nullable.GetUnderlyingType(_type) != type)
            throw new InvalidCastException($"Can not cast {type} to {_type}.");
    }
}
