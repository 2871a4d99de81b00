/*
 * Translates AndroidX lifecycle events into MvvmCross lifetime events. OnStateChanged turns
 * Create, Resume, Pause and Destroy into Launching, ActivatedFromMemory, Deactivated and Closing,
 * and raises LifetimeChanged with the matching value. It derives from Java.Lang.Object so Android
 * can hold it as a lifecycle observer.
 */
using System;
using AndroidX.Lifecycle;
using MvvmCross.Core;

namespace Selrerix.Hunt.Shared.Droid.Infrastructure;

public class LifecycleEventObserver
    : Java.Lang.Object
        , ILifecycleEventObserver
        , IMvxLifetime
{
    public event EventHandler<MvxLifetimeEventArgs> LifetimeChanged;

    public void OnStateChanged(ILifecycleOwner source, Lifecycle.Event e)
    {
        // Start, Stop and any other lifecycle event fall through every branch and raise nothing.
        if (e == Lifecycle.Event.OnCreate)
            FireLifetimeChange(MvxLifetimeEvent.Launching);
        else if (e == Lifecycle.Event.OnResume)
            FireLifetimeChange(MvxLifetimeEvent.ActivatedFromMemory);
        else if (e == Lifecycle.Event.OnPause)
            FireLifetimeChange(MvxLifetimeEvent.Deactivated);
        else if (e == Lifecycle.Event.OnDestroy)
            FireLifetimeChange(MvxLifetimeEvent.Closing);
    }

    private void FireLifetimeChange(MvxLifetimeEvent which)
    {
        // With no subscribers the event is dropped rather than throwing.
        LifetimeChanged?.Invoke(this, new MvxLifetimeEventArgs(which));
    }
}
