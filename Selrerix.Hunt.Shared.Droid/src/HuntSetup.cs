/*
 * Adapts the MvvmCross Android setup for any application type by adding two things. It attaches an
 * observer to the whole process's AndroidX lifecycle and registers it as the IMvxLifetime
 * singleton. It also makes Serilog the provider and factory behind Microsoft.Extensions.Logging.
 * The observer is registered only after the base lifetime setup has run.
 */
using AndroidX.Lifecycle;
using Selrerix.Hunt.Shared.Droid.Infrastructure;
using Microsoft.Extensions.Logging;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Core;
using Serilog.Extensions.Logging;

namespace Selrerix.Hunt.Shared.Droid;

public abstract class HuntSetup<TApplication> : MvxAndroidSetup<TApplication>
    where TApplication : class, MvvmCross.ViewModels.IMvxApplication, new()
{
    protected override void InitializeLifetimeMonitor(IMvxIoCProvider iocProvider)
    {
        base.InitializeLifetimeMonitor(iocProvider);
        var observer = new LifecycleEventObserver();
        ProcessLifecycleOwner.Get().Lifecycle.AddObserver(observer);
        iocProvider.RegisterSingleton<IMvxLifetime>(observer);
    }

    protected override ILoggerProvider CreateLogProvider()
    {
        return new SerilogLoggerProvider();
    }

    protected override Microsoft.Extensions.Logging.ILoggerFactory CreateLogFactory()
    {
        return new SerilogLoggerFactory();
    }
}
