/*
 * Adapts a .NET delegate to the Play services failure-listener interface, passing the task's
 * exception to the callback; with a null callback, failures are ignored.
 */
using System;
using Android.Gms.Tasks;
using Java.Lang;

namespace Selrerix.Mobile.Droid.Infrastructure;

public class TaskFailureListener : Java.Lang.Object, IOnFailureListener
{
    private readonly Action<Java.Lang.Exception> _onFailure;
    
    public TaskFailureListener(Action<Java.Lang.Exception> onFailure)
    {
        _onFailure = onFailure;
    }
    
    public void OnFailure(Java.Lang.Exception e)
    {
        _onFailure?.Invoke(e);
    }
}
