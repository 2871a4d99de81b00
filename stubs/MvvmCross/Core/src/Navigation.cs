// Stand-in for MvvmCross (not served by NuGet here): navigation service, presenter contract, close hint and the view/view-model type map.
using MvvmCross.Navigation.EventArguments;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation.EventArguments
{
    public interface IMvxNavigateEventArgs
    {
        IMvxViewModel ViewModel { get; }
    }

    public class MvxNavigateEventArgs : EventArgs, IMvxNavigateEventArgs
    {
        public MvxNavigateEventArgs(IMvxViewModel viewModel) => ViewModel = viewModel;
        public IMvxViewModel ViewModel { get; }
    }
}

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationService
    {
        event EventHandler<IMvxNavigateEventArgs> DidClose;

        Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel;

        Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>;

        Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default);

        Task<bool> ChangePresentation(MvxPresentationHint hint, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Loads the view model (container construction, Prepare, Prepare(param), Initialize started), hands the
    /// request with the instance to the registered IMvxViewPresenter (if any), then awaits Initialize.
    /// </summary>
    public class MvxNavigationService : IMvxNavigationService
    {
        public event EventHandler<IMvxNavigateEventArgs> DidClose;

        private static IMvxViewPresenter Presenter
            => Mvx.IoCProvider.TryResolve(out IMvxViewPresenter presenter) ? presenter : null;

        private static IMvxViewModelLoader Loader
            => Mvx.IoCProvider.TryResolve(out IMvxViewModelLoader loader) ? loader : new MvxViewModelLoader();

        public Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel
        {
            var request = new MvxViewModelRequest(typeof(TViewModel), null, presentationBundle);
            return Show(request, Loader.LoadViewModel(request, null));
        }

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>
        {
            var request = new MvxViewModelRequest(typeof(TViewModel), null, presentationBundle);
            return Show(request, Loader.LoadViewModel(request, param, null));
        }

        private static async Task<bool> Show(MvxViewModelRequest request, IMvxViewModel viewModel)
        {
            request.ViewModelInstance = viewModel;
            var presenter = Presenter;
            var shown = presenter == null || await presenter.Show(request);
            if (viewModel.InitializeTask != null)
                await viewModel.InitializeTask;
            return shown;
        }

        public async Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default)
        {
            var presenter = Presenter;
            var closed = presenter == null || await presenter.Close(viewModel);
            DidClose?.Invoke(this, new MvxNavigateEventArgs(viewModel));
            return closed;
        }

        public async Task<bool> ChangePresentation(MvxPresentationHint hint, CancellationToken cancellationToken = default)
        {
            var presenter = Presenter;
            return presenter != null && await presenter.ChangePresentation(hint);
        }
    }
}

namespace MvvmCross.Presenters.Hints
{
    public class MvxClosePresentationHint : MvxPresentationHint
    {
        public MvxClosePresentationHint(IMvxViewModel viewModelToClose) => ViewModelToClose = viewModelToClose;
        public IMvxViewModel ViewModelToClose { get; }
    }
}

namespace MvvmCross.Presenters
{
    /// <summary>What the platform implements and registers in the container to show and close views.</summary>
    public interface IMvxViewPresenter
    {
        Task<bool> Show(MvxViewModelRequest request);
        Task<bool> ChangePresentation(MvxPresentationHint hint);
        Task<bool> Close(IMvxViewModel viewModel);
        void AddPresentationHintHandler<THint>(Func<THint, Task<bool>> action) where THint : MvxPresentationHint;
    }

    /// <summary>Base presenter: hint handlers by hint type (most derived first); MvxClosePresentationHint goes to Close.</summary>
    public abstract class MvxViewPresenter : IMvxViewPresenter
    {
        private readonly Dictionary<Type, Func<MvxPresentationHint, Task<bool>>> _hintHandlers = new();

        public abstract Task<bool> Show(MvxViewModelRequest request);

        public abstract Task<bool> Close(IMvxViewModel viewModel);

        public void AddPresentationHintHandler<THint>(Func<THint, Task<bool>> action) where THint : MvxPresentationHint
            => _hintHandlers[typeof(THint)] = hint => action((THint)hint);

        public virtual Task<bool> ChangePresentation(MvxPresentationHint hint)
        {
            if (hint is MvxClosePresentationHint close)
                return Close(close.ViewModelToClose);
            for (var type = hint.GetType(); type != null; type = type.BaseType)
                if (_hintHandlers.TryGetValue(type, out var handler))
                    return handler(hint);
            return Task.FromResult(false);
        }
    }
}

namespace MvvmCross.Views
{
    public interface IMvxView
    {
        IMvxViewModel ViewModel { get; set; }
    }

    public interface IMvxViewsContainer
    {
        void Add(Type viewType, Type viewModelType);
        Type GetViewType(Type viewModelType);
        Type GetViewModelType(Type viewType);
    }

    /// <summary>Map between view types and view model types; a view's view model type defaults to the first IMvxViewModel generic argument on its base chain.</summary>
    public class MvxViewsContainer : IMvxViewsContainer
    {
        private readonly Dictionary<Type, Type> _viewByViewModel = new();
        private readonly Dictionary<Type, Type> _viewModelByView = new();

        public void Add(Type viewType, Type viewModelType)
        {
            lock (_viewByViewModel)
            {
                _viewByViewModel[viewModelType] = viewType;
                _viewModelByView[viewType] = viewModelType;
            }
        }

        public Type GetViewType(Type viewModelType)
        {
            // A view model type with no registered view, or a null type, gives null in this stub,
            // while MvvmCross throws when it finds no view for the view model.
            lock (_viewByViewModel) return viewModelType != null && _viewByViewModel.TryGetValue(viewModelType, out var v) ? v : null;
        }

        public Type GetViewModelType(Type viewType)
        {
            lock (_viewByViewModel)
                if (_viewModelByView.TryGetValue(viewType, out var vm)) return vm;
            return FindViewModelType(viewType);
        }

        public static Type FindViewModelType(Type viewType)
        {
            for (var type = viewType; type != null; type = type.BaseType)
                if (type.IsGenericType)
                    foreach (var argument in type.GetGenericArguments())
                        if (typeof(IMvxViewModel).IsAssignableFrom(argument) && !argument.IsGenericParameter)
                            return argument;
            return null;
        }
    }
}
