// Issues 9 and 10: the app's own Setup (run as the launcher runs it, against the HuntServer on loopback) resolves what
// it registers, and every activity and fragment of the app inflates its layout and binds it to its view model.
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Activity = Android.App.Activity;
using Android.Runtime;
using AndroidX.Fragment.App;
using MvvmCross;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Selrerix.Hunt;
using Selrerix.Hunt.Droid;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Droid.Views.MainViews;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.Shared.Droid;
using Selrerix.Mobile.Droid.Views;
using Xunit;
using Xunit.Abstractions;

namespace Selrerix.Tests;

/// <summary>
/// xUnit builds one Fixture for the whole class before the first test and disposes it after the
/// last, so both tests share one server, one initialized Setup, one device folder and one login.
/// </summary>
public class AppAssemblyTests : IClassFixture<AppAssemblyTests.Fixture>
{
    /// <summary>The HuntServer, a fresh device folder, the app's Setup pointed at the server and a signed-in hunter; main-thread work is queued and pumped here.</summary>
    public sealed class Fixture : IDisposable
    {
        private readonly Process _server;
        /// <summary>
        /// A new, uniquely named temporary folder for each fixture, removed recursively at the end
        /// of Dispose.
        /// </summary>
        private readonly string _dataDir = Directory.CreateTempSubdirectory("selrerix-device-").FullName;
        /// <summary>
        /// Filled by OnReported, which may run on any thread, and emptied by TakeErrors; both take
        /// a lock on the list itself.
        /// </summary>
        public readonly List<string> Errors = new();
        /// <summary>
        /// Set on the main thread in the constructor, or replaced by a faulted task when starting
        /// the login throws; the screen test asserts that it has no exception.
        /// </summary>
        public Task Login;

        public Fixture()
        {
            // Set before the server and the Setup start, and cleared again in Dispose.
            Environment.SetEnvironmentVariable("SELRERIX_DEVICE_DATA", _dataDir);
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Selrerix.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            // The folder above the test binary folder names the build configuration, so a base
            // directory ending in bin/Debug/net10.0/ gives Debug and the server DLL is taken from
            // the same configuration.
            var configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent!.Name;
            // DOTNET_HOST_PATH points to the dotnet executable of the running test host; when it
            // is unset, dotnet is looked up on the PATH. Only standard output is redirected,
            // because the listening line is read from it.
            var psi = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet") { RedirectStandardOutput = true };
            // Port 0 leaves the choice of port to the system, so the address is not known in
            // advance and is read back from the server's output.
            foreach (var arg in new[] { Path.Combine(root, "stubs/HuntServer/bin", configuration, "net10.0/HuntServer.dll"), "--port", "0" }) psi.ArgumentList.Add(arg);
            _server = Process.Start(psi)!;
            string url = null;
            // Reads output lines until one matches; the capture group is the first run of
            // non-space characters after the phrase. If the output ends first, url stays null and
            // the assertion below fails the fixture.
            for (string line; url == null && (line = _server.StandardOutput.ReadLine()) != null;)
                url = Regex.Match(line, @"HuntServer listening on (\S+)") is { Success: true } m ? m.Groups[1].Value : null;
            Assert.NotNull(url);
            // Keeps reading the rest of the output in the background, so the server never blocks
            // on a full output pipe.
            _ = _server.StandardOutput.ReadToEndAsync();

            // Subscribed before initialization, so that binding reports and failed posted work
            // raised during Setup are collected too.
            MvxBindingHelpers.Reported += OnReported;
            Device.PostedError += OnPostedError;
            // Main-thread work is queued from here on and runs only when OnMain pumps it with
            // Device.RunPending.
            Device.QueueMainThread = true;
            foreach (var name in typeof(Setup).Assembly.GetReferencedAssemblies()) Assembly.Load(name);
            OnMain(() =>
            {
                // Runs inside OnMain, so awaits inside setup resume on the Application
                // synchronization context and are pumped until the queue stays quiet.
                MvxAndroidSetupSingleton.EnsureSingletonAvailable(Application.Context).EnsureInitialized();
                TestsConfiguration.EnableTestsServer(url);
            });
            // As after the app's start: the account service listens for the login and loads the current user.
            var account = Mvx.IoCProvider.Resolve<IAccountService>();
            // The done check keeps pumping past the quiet window until the login task has finished
            // and the account service has a current user. A synchronous throw from Resolve or
            // Login becomes a faulted Login, so the screen test reports it instead of the fixture
            // failing to construct.
            try { OnMain(() => Login = Mvx.IoCProvider.Resolve<IAuthenticationService>().Login("hunter@example.com", "Hunter123"), () => Login.IsCompleted && account.CurrentUser != null); }
            catch (Exception e) { Login = Task.FromException(e); }
        }

        /// <summary>
        /// Resolved again on each access from the singleton for the application context.
        /// </summary>
        public MvxAndroidSetup Setup => MvxAndroidSetupSingleton.EnsureSingletonAvailable(Application.Context).Setup;

        /// <summary>Runs the action as the main thread (awaits in it come back here), then pumps posted work until it is quiet.</summary>
        public void OnMain(Action action, Func<bool> done = null)
        {
            // The caller's context is put back in the finally block, even when the action throws.
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(Application.SynchronizationContext);
            try
            {
                action();
                var total = Stopwatch.StartNew();
                var quiet = Stopwatch.StartNew();
                // Stops after 15 seconds in any case, without throwing; callers check the state
                // afterwards. Otherwise it stops once 300 ms pass with no posted work run and
                // done, if given, returns true. A null done makes the comparison false, so only
                // the quiet window counts: with work run at 0 and 100 ms and none after, the loop
                // ends at about 400 ms.
                while (total.ElapsedMilliseconds < 15000 && (quiet.ElapsedMilliseconds < 300 || done?.Invoke() == false))
                {
                    // RunPending gives the number of queued items it ran; any work at all restarts
                    // the quiet window.
                    if (Device.RunPending() > 0) quiet.Restart();
                    Thread.Sleep(5);
                }
            }
            finally { SynchronizationContext.SetSynchronizationContext(previous); }
        }

        public List<string> TakeErrors()
        {
            // Copying and clearing under one lock means each error is handed out once, and none
            // that arrives in between is lost.
            lock (Errors) { var taken = Errors.ToList(); Errors.Clear(); return taken; }
        }

        private void OnReported(string message)
        {
            lock (Errors) Errors.Add(message);
        }

        private void OnPostedError(object sender, Exception e) => OnReported("posted work: " + e.Message);

        /// <summary>The next app of this process starts afresh, as after the Device's AppHost.Stop.</summary>
        public void Dispose()
        {
            // The device is reset on the main thread before the setup singleton, and only after
            // that are the handlers removed, the server killed and the device folder deleted.
            OnMain(Device.Reset);
            MvxAndroidSetupSingleton.Reset();
            Serilog.Log.CloseAndFlush();
            MvxBindingHelpers.Reported -= OnReported;
            Device.PostedError -= OnPostedError;
            Environment.SetEnvironmentVariable("SELRERIX_DEVICE_DATA", null);
            // Kill(true) stops the whole process tree; an InvalidOperationException, as when the
            // process is already gone, is ignored.
            try { _server.Kill(true); } catch (InvalidOperationException) { }
            Directory.Delete(_dataDir, true);
        }
    }

    private readonly Fixture _app;
    private readonly ITestOutputHelper _output;
    /// <summary>
    /// The four app assemblies that are scanned for screens and for services and view models.
    /// </summary>
    private static readonly Assembly[] AppAssemblies = { typeof(HuntApp).Assembly, typeof(Setup).Assembly, typeof(HuntSetup<>).Assembly, typeof(BindableActivity<>).Assembly };

    public AppAssemblyTests(Fixture app, ITestOutputHelper output)
    {
        _app = app;
        _output = output;
    }

    [Fact]
    public void Setup_registrations_converters_and_binding_factories_resolve()
    {
        // Every failure is collected and asserted once at the end, so a single run lists them all.
        var failures = new List<string>();
        // What App.Initialize's CreatableTypes().EndingWith("Service") registers, and every interface the app's view models and services take.
        var services = typeof(HuntApp).Assembly.CreatableTypes().EndingWith("Service").SelectMany(t => t.GetInterfaces())
            .Concat(AppAssemblies.Append(typeof(Selrerix.Mobile.ViewModels.PageViewModelBase).Assembly).SelectMany(a => a.CreatableTypes())
                .Where(t => typeof(Selrerix.Mobile.ViewModels.PageViewModelBase).IsAssignableFrom(t) || t.Name.EndsWith("Service"))
                .SelectMany(t => t.GetConstructors()).SelectMany(c => c.GetParameters()).Where(p => p.ParameterType.IsInterface && !p.HasDefaultValue).Select(p => p.ParameterType))
            .Concat(new[] { typeof(IMvxLifetime), typeof(IMvxMessenger), typeof(IMvxNavigationService), typeof(IMvxViewPresenter) });
        // Distinct resolves each interface once, even when several types name it.
        foreach (var service in services.Distinct())
            try { Mvx.IoCProvider.Resolve(service); }
            catch (Exception e) { failures.Add($"resolve {service.Name}: {e.Message}"); }

        // The recording registry captures what Setup's FillValueConverters adds; each name must
        // then find, in the container's lookup, a converter of the same type.
        var converters = new RecordingRegistry();
        Invoke("FillValueConverters", converters);
        var lookup = Mvx.IoCProvider.Resolve<IMvxValueConverterLookup>();
        foreach (var (name, converter) in converters.Converters)
            if (lookup.Find(name)?.GetType() != converter.GetType()) failures.Add($"converter {name} not in the registry");
        // The converter names used in each MvxBind must be registered; a binding text that fails
        // to parse is reported once for its layout.
        foreach (var (layout, bind) in LayoutBindings())
        {
            try
            {
                foreach (var description in MvxSwissBindingParser.Parse(bind).Where(d => d.ConverterName != null && lookup.Find(d.ConverterName) == null))
                    failures.Add($"{layout}: converter {description.ConverterName} not registered");
            }
            catch (FormatException e) { failures.Add($"{layout}: {e.Message}"); }
        }

        // The same check for target binding factories: the real registry must build, for the same
        // target and name, a binding of the same type as the recorded factory.
        var factories = new RecordingRegistry();
        Invoke("FillTargetFactories", factories);
        var registry = Mvx.IoCProvider.Resolve<IMvxTargetBindingFactoryRegistry>();
        foreach (var (type, name, factory) in factories.Factories)
        {
            // IMenuItem is an interface that Activator cannot construct, so a menu item is made
            // through Menu.Add; any other target type is built with the application context as its
            // constructor argument.
            object target = type == typeof(Android.Views.IMenuItem) ? new Android.Views.Menu().Add(0, 1, 0, "item") : Activator.CreateInstance(type, Application.Context);
            if (registry.CreateBinding(target, name)?.GetType() != factory(target).GetType()) failures.Add($"binding factory {name} on {type.Name} not registered");
        }
        Assert.True(failures.Count == 0, string.Join("\n", failures));
    }

    [Fact]
    public void Every_screen_inflates_and_binds_its_layout()
    {
        // Concrete views whose base chain names a view model. MainActivity sorts first because its
        // key is false, then the other activities, then the fragments, each group by name. The
        // first MainActivity started becomes the host that every fragment below needs.
        var screens = AppAssemblies.SelectMany(a => a.GetTypes())
            .Where(t => !t.IsAbstract && typeof(IMvxView).IsAssignableFrom(t) && MvxViewsContainer.FindViewModelType(t) != null)
            .OrderBy(t => t != typeof(MainActivity)).ThenBy(t => typeof(Fragment).IsAssignableFrom(t)).ThenBy(t => t.Name).ToList();
        // A failed login stops the test here, instead of showing up as a failure on every screen.
        Assert.Null(_app.Login.Exception);
        var failing = new List<string>();
        var logcat = Path.Combine(Device.DataDir, "logcat.txt");
        MainActivity host = null;
        foreach (var screen in screens)
        {
            var problems = new List<string>();
            // The log's current length, so that only lines written while this screen loads are
            // read afterwards.
            var logStart = File.Exists(logcat) ? new FileInfo(logcat).Length : 0;
            // Drops errors left over from earlier screens.
            _app.TakeErrors();
            IMvxViewModel viewModel = null;
            _app.OnMain(() =>
            {
                try
                {
                    // The view model is loaded as navigation would load it and then passed as
                    // ViewModelInstance, so the view shows this instance, whose InitializeTask the
                    // pump waits on.
                    viewModel = Load(MvxViewsContainer.FindViewModelType(screen));
                    var request = new MvxViewModelRequest(viewModel.GetType()) { ViewModelInstance = viewModel };
                    if (typeof(Activity).IsAssignableFrom(screen))
                    {
                        // Activities are started from the intent the views container builds for
                        // the request; the first MainActivity is kept as host.
                        var activity = Device.StartActivity(((MvxAndroidViewsContainer)Mvx.IoCProvider.Resolve<IMvxViewsContainer>()).GetIntentFor(request), null);
                        host ??= activity as MainActivity;
                    }
                    else
                    {
                        // A fragment gets its view model set directly, then goes into the host, as
                        // a dialog or in place of frameLayout; a null View afterwards means it did
                        // not inflate.
                        var fragment = (Fragment)Activator.CreateInstance(screen)!;
                        ((IMvxView)fragment).ViewModel = viewModel;
                        if (fragment is DialogFragment dialog) dialog.Show(host!.SupportFragmentManager, screen.Name);
                        else host!.SupportFragmentManager.BeginTransaction().Replace(Selrerix.Hunt.Droid.Resource.Id.frameLayout, fragment, screen.Name).Commit();
                        if (fragment.View == null) problems.Add("no view");
                    }
                }
                catch (Exception e) { problems.Add(e.ToString()); }
            }, () => viewModel?.InitializeTask?.IsCompleted != false);
            // Reports the innermost message of a faulted Initialize.
            if (viewModel?.InitializeTask?.IsFaulted == true) problems.Add("Initialize: " + viewModel.InitializeTask.Exception!.GetBaseException().Message);
            problems.AddRange(_app.TakeErrors());
            if (File.Exists(logcat))
            {
                using var stream = new FileStream(logcat, FileMode.Open, FileAccess.Read, FileShare.ReadWrite) { Position = logStart };
                // Only layout-inflater warning lines are taken. The file is opened with
                // FileShare.ReadWrite because it may still be open for writing.
                problems.AddRange(new StreamReader(stream).ReadToEnd().Split('\n').Where(l => l.Contains(" W LayoutInflater: ")));
            }
            _app.OnMain(() =>
            {
                // Between screens, the host's dialogs are dismissed and every other activity is
                // finished, newest first; the host stays for the next fragment.
                foreach (var dialog in host?.SupportFragmentManager.Fragments.OfType<DialogFragment>() ?? Enumerable.Empty<DialogFragment>()) dialog.Dismiss();
                foreach (var activity in Device.Activities.Where(a => a != host).Reverse()) activity.Finish();
            });
            // Writes one line per screen, either ok or FAILED followed by its problems, indented.
            _output.WriteLine($"{screen.Name}: {(problems.Count == 0 ? "ok" : string.Join("\n    ", problems.Prepend("FAILED")))}");
            if (problems.Count > 0) failing.Add(screen.Name);
        }
        // Asserted only after the loop, so every screen is tried even when an earlier one fails.
        Assert.Empty(failing);
    }

    /// <summary>The view model as the navigation service makes it: through the container, with Prepare(parameter) for those taking one.</summary>
    private static IMvxViewModel Load(Type viewModelType)
    {
        var loader = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>();
        var request = new MvxViewModelRequest(viewModelType);
        // The parameter type is the argument of the first IMvxViewModel<T> the view model
        // implements; with none, the plain load is used.
        var parameterType = viewModelType.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IMvxViewModel<>))?.GetGenericArguments()[0];
        if (parameterType == null) return loader.LoadViewModel(request, null);
        // The loader interface has exactly one generic method, the parameter overload, which is
        // closed over the parameter type here.
        var load = typeof(IMvxViewModelLoader).GetMethods().Single(m => m.IsGenericMethod).MakeGenericMethod(parameterType);
        // Unwraps the reflection wrapper and rethrows the loader's own exception with its stack
        // trace, so a screen's problems show the real cause.
        try { return (IMvxViewModel)load.Invoke(loader, new[] { request, Sample(parameterType, 0), null, null })!; }
        catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException!); throw; }
    }

    /// <summary>A simple parameter in the seeded data's shapes: ids of the seeded hunter's booking, hunt and outfitter, empty lists, nested objects filled likewise.</summary>
    private static object Sample(Type type, int depth, string name = "")
    {
        // Nullable types are unwrapped, so an int? is filled like an int.
        type = Nullable.GetUnderlyingType(type) ?? type;
        // Strings come from the member name: BookingId, Key and Email get the seeded values, and
        // any other name gets itself, so a Title property becomes Title. A top-level parameter has
        // an empty name and gets an empty string.
        if (type == typeof(string)) return name switch { "BookingId" => "BK1", "Key" => "key-bk1", "Email" => "hunter@example.com", _ => name };
        // Names ending in Id get 1, and all other numbers get 0, so HuntId is 1 and Count is 0.
        if (type == typeof(int) || type == typeof(long)) return Convert.ChangeType(name.EndsWith("Id") ? 1 : 0, type);
        if (type == typeof(DateTime)) return DateTime.Today.AddMonths(1);
        if (type.IsValueType) return Activator.CreateInstance(type);
        // Any one-argument generic type that a List<T> fits, such as IList<T>, IEnumerable<T> or
        // List<T>, gets an empty list.
        if (type.IsGenericType && type.GetGenericArguments().Length == 1 && type.IsAssignableFrom(typeof(List<>).MakeGenericType(type.GetGenericArguments())))
            return Activator.CreateInstance(typeof(List<>).MakeGenericType(type.GetGenericArguments()));
        var ctor = type.GetConstructors().OrderBy(c => c.GetParameters().Length).FirstOrDefault();
        // From depth 3 on, and for abstract types or types without a public constructor, objects
        // are null; strings, numbers and dates are still filled, since they are handled above.
        if (depth > 2 || type.IsAbstract || ctor == null) return null;
        // Uses the constructor with the fewest parameters and fills each argument by its parameter
        // name, one level deeper.
        var value = ctor.Invoke(ctor.GetParameters().Select(p => Sample(p.ParameterType, depth + 1, p.Name)).ToArray());
        // Only writable, non-indexed properties still at their default after construction are
        // filled, so values the constructor set are kept.
        foreach (var property in type.GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0
            && Equals(p.GetValue(value), p.PropertyType.IsValueType ? Activator.CreateInstance(p.PropertyType) : null)))
            property.SetValue(value, Sample(property.PropertyType, depth + 1, property.Name));
        return value;
    }

    /// <summary>
    /// Calls the Setup's non-public instance method of that name on the live Setup, which fills the
    /// given registry instead of the container's own.
    /// </summary>
    private void Invoke(string method, object registry)
        => _app.Setup.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(_app.Setup, new[] { registry });

    /// <summary>Every MvxBind attribute in the app's layouts.</summary>
    private static IEnumerable<(string Layout, string Bind)> LayoutBindings()
        => ResourceIdManager.ResourceDirs.Select(d => Path.Combine(d, "layout")).Where(Directory.Exists).SelectMany(d => Directory.GetFiles(d, "*.xml"))
            .SelectMany(f => XDocument.Load(f).Descendants().SelectMany(e => e.Attributes()).Where(a => a.Name.LocalName == "MvxBind").Select(a => (Path.GetFileName(f), a.Value)));

    /// <summary>
    /// Records every registration for the comparisons above; CreateBinding returns null, so it
    /// never builds a binding itself.
    /// </summary>
    private sealed class RecordingRegistry : IMvxValueConverterRegistry, IMvxTargetBindingFactoryRegistry
    {
        public readonly List<(string, IMvxValueConverter)> Converters = new();
        public readonly List<(Type, string, Func<object, IMvxTargetBinding>)> Factories = new();
        public void AddOrOverwrite(string converterName, IMvxValueConverter converter) => Converters.Add((converterName, converter));
        public void RegisterFactory(Type targetType, string targetName, Func<object, IMvxTargetBinding> factory) => Factories.Add((targetType, targetName, factory));
        public IMvxTargetBinding CreateBinding(object target, string targetName) => null;
    }
}
