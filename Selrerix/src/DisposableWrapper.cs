/*
 * Turns any action into an IDisposable, running it on every Dispose call.
 */
using System;

namespace Selrerix;

public class DisposableWrapper(Action disposeMethod) : IDisposable
{
    public void Dispose()
    {
        disposeMethod();
    }
}
