/*
 * Adapts a .NET delegate to the Play services success-listener interface, passing the task's
 * result object to the callback; with a null callback, results are ignored.
 */
using System;
using Android.Gms.Tasks;
using Java.Lang;

namespace Selrerix.Mobile.Droid.Infrastructure;

public class TaskSuccessListener : Java.Lang.Object, IOnSuccessListener
{
    private readonly Action<Java.Lang.Object> _onSuccess;
    
    public TaskSuccessListener(Action<Java.Lang.Object> onSuccess)
    {
        _onSuccess = onSuccess;
    }
    
    public void OnSuccess(Java.Lang.Object result)
    {
        _onSuccess?.Invoke(result);
    }
}
