// Stand-in for MvvmCross's Android view presenter (not served by NuGet here): shows activities, fragments and dialog fragments for navigation requests and closes them.
using System.Reflection;
using Android.App;
using Android.Content;
using AndroidX.Fragment.App;
using MvvmCross.Exceptions;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public abstract class MvxBasePresentationAttribute : Attribute
    {
    }

    /// <summary>The default for activities: started with an intent carrying the request.</summary>
    public class MvxActivityPresentationAttribute : MvxBasePresentationAttribute
    {
    }

    /// <summary>A fragment put into FragmentContentId (default: the content frame) of its host activity, the current one (it must show ActivityHostViewModelType when that is set).</summary>
    public class MvxFragmentPresentationAttribute : MvxBasePresentationAttribute
    {
        public Type ActivityHostViewModelType { get; set; }
        public int FragmentContentId { get; set; } = global::Android.Resource.Id.Content;
        public bool AddToBackStack { get; set; }
    }

    /// <summary>The default for dialog fragments (incl. bottom sheets): shown over the current activity.</summary>
    public class MvxDialogFragmentPresentationAttribute : MvxFragmentPresentationAttribute
    {
        public bool Cancelable { get; set; } = true;
    }
}

namespace MvvmCross.Platforms.Android.Presenters
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }

    /// <summary>
    /// Shows a request's view (found in the views container) by its presentation attribute, or by its kind when it
    /// has none: an activity is started with an intent carrying the request (or handed to the launcher activity
    /// waiting for it), a fragment goes into its host activity, a dialog fragment is shown over the current activity.
    /// Close finishes the activity, dismisses the dialog or removes the fragment that shows the view model.
    /// </summary>
    public class MvxAndroidViewPresenter : MvxViewPresenter, IMvxAndroidViewPresenter
    {
        public MvxAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            if (androidViewAssemblies != null)
                (ViewsContainer as MvxAndroidViewsContainer)?.AddViews(androidViewAssemblies);
            if (Mvx.IoCProvider.TryResolve(out IMvxAndroidActivityLifetimeListener listener))
                listener.ActivityChanged += (sender, e) => ActivityLifetimeListenerOnActivityChanged(sender, e);
        }

        protected virtual Activity CurrentActivity => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        protected IMvxViewsContainer ViewsContainer => Mvx.IoCProvider.TryResolve(out IMvxViewsContainer views) ? views : null;

        public override Task<bool> Show(MvxViewModelRequest request)
        {
            var view = ViewsContainer?.GetViewType(request.ViewModelType) ?? throw new MvxException($"No view for {request.ViewModelType?.FullName}");
            return view.GetCustomAttributes<MvxBasePresentationAttribute>(true).FirstOrDefault() switch
            {
                MvxDialogFragmentPresentationAttribute dialog => ShowDialogFragment(view, dialog, request),
                MvxFragmentPresentationAttribute fragment => ShowFragment(view, fragment, request),
                MvxActivityPresentationAttribute activity => ShowActivity(view, activity, request),
                _ when typeof(DialogFragment).IsAssignableFrom(view) => ShowDialogFragment(view, new MvxDialogFragmentPresentationAttribute(), request),
                _ when typeof(Fragment).IsAssignableFrom(view) => ShowFragment(view, new MvxFragmentPresentationAttribute(), request),
                _ => ShowActivity(view, new MvxActivityPresentationAttribute(), request)
            };
        }

        protected virtual Task<bool> ShowActivity(Type view, MvxActivityPresentationAttribute attribute, MvxViewModelRequest request)
        {
            if (MvxAndroidViewsContainer.HandToLaunchingActivity(request)) return Task.FromResult(true);
            var intent = CreateIntentForRequest(request);
            var activity = CurrentActivity;
            if (activity == null || activity.IsFinishing)
                Application.Context.StartActivity(intent.AddFlags(ActivityFlags.NewTask));
            else
                activity.StartActivity(intent);
            return Task.FromResult(true);
        }

        protected virtual Task<bool> ShowFragment(Type view, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var host = HostActivity(attribute);
            var fragment = CreateFragment(view, request);
            var transaction = host.SupportFragmentManager.BeginTransaction().Replace(attribute.FragmentContentId, fragment, view.Name);
            if (attribute.AddToBackStack) transaction.AddToBackStack(view.Name);
            transaction.Commit();
            return Task.FromResult(true);
        }

        protected virtual Task<bool> ShowDialogFragment(Type view, MvxDialogFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var host = HostActivity(attribute);
            var dialog = (DialogFragment)CreateFragment(view, request);
            dialog.Cancelable = attribute.Cancelable;
            dialog.Show(host.SupportFragmentManager, view.Name);
            return Task.FromResult(true);
        }

        private FragmentActivity HostActivity(MvxFragmentPresentationAttribute attribute)
        {
            var host = CurrentActivity as FragmentActivity ?? throw new MvxException("No FragmentActivity on top to show a fragment in");
            if (attribute.ActivityHostViewModelType != null && (host as IMvxView)?.ViewModel?.GetType() != attribute.ActivityHostViewModelType)
                throw new MvxException($"The activity on top does not show {attribute.ActivityHostViewModelType.FullName}");
            return host;
        }

        private static Fragment CreateFragment(Type view, MvxViewModelRequest request)
        {
            var fragment = (Fragment)Activator.CreateInstance(view);
            if (fragment is IMvxView mvxView)
                mvxView.ViewModel = request.ViewModelInstance ?? Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
            return fragment;
        }

        public override Task<bool> Close(IMvxViewModel viewModel)
        {
            var activities = (Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>() as MvxAndroidLifetimeMonitor)?.Activities ?? Array.Empty<Activity>();
            foreach (var activity in activities.Reverse())
            {
                var fragment = (activity as FragmentActivity)?.SupportFragmentManager.Fragments
                    .LastOrDefault(f => (f as IMvxView)?.ViewModel == viewModel);
                if (fragment is DialogFragment dialog)
                    dialog.Dismiss();
                else if (fragment != null)
                    fragment.ParentFragmentManager.BeginTransaction().Remove(fragment).Commit();
                else if ((activity as IMvxView)?.ViewModel == viewModel)
                    activity.Finish();
                else
                    continue;
                return Task.FromResult(true);
            }
            return Task.FromResult(false);
        }

        /// <summary>An intent that starts the request's activity; the activity takes the request (and its view model) from it.</summary>
        public Intent CreateIntentForRequest(MvxViewModelRequest request)
            => (ViewsContainer as MvxAndroidViewsContainer ?? throw new MvxException("No Android views container")).GetIntentFor(request);

        protected virtual void ActivityLifetimeListenerOnActivityChanged(object sender, MvxActivityEventArgs e)
        {
        }
    }
}
