/*
 * Covers a data screen with four sections: loading, empty, error and login. Each section is shown
 * or hidden through a bool property that maps true to Visible and false to Gone. Text properties
 * read and write the section's views directly, and each section button runs its ICommand only when
 * one is set and CanExecute(null) allows it. MvxDataPanelView adds an MvvmCross binding context
 * and ties every property to a DataStateViewModel, so the view model decides which sections
 * appear. The sections are independent, so several can be visible at once if the bound flags say
 * so.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Windows.Input;
using MvvmCross.Platforms.Android.Binding.Views;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;

namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    public class DataPanelView : FrameLayout
    {
        //loading

        private LinearLayout _loadingView;
        private ShimmerRecyclerView _loadingRecyclerView;

        //empty
        private LinearLayout _emptyView;
        private TextView _emptyText;
        private Button _emptyButton;

        //error
        private LinearLayout _errorView;
        private TextView _errorText;
        private Button _errorButton;

        //login
        private LinearLayout _loginView;
        private TextView _loginText;
        private TextView _loginDesc;
        private Button _loginButton;


        /// <summary>
        /// Only the context-and-attributes constructor is provided, and it builds and wires all
        /// child views at once.
        /// </summary>
        public DataPanelView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public bool LoadingVisible
        {
            // The visibility getters report true only for Visible, so a section set to Invisible
            // also reads false.
            get { return _loadingView.Visibility == ViewStates.Visible; }
            set
            {
                _loadingView.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                // The shimmer list receives the same flag, so it is switched together with the
                // loading section.
                _loadingRecyclerView.Shimmering = value;
            }
        }

        public int? LoadingItemLayoutId
        {
            get { return _loadingRecyclerView.ItemLayoutId; }
            set
            {
                // After the row layout changes, the adapter is told that all data changed, so
                // existing rows are rebound.
                _loadingRecyclerView.ItemLayoutId = value;
                _loadingRecyclerView.GetAdapter().NotifyDataSetChanged();
            }
        }

        public bool EmptyVisible
        {
            get { return _emptyView.Visibility == ViewStates.Visible; }
            set
            {
                _emptyView.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public string EmptyText
        {
            get { return _emptyText.Text; }
            set
            {
                _emptyText.Text = value;
            }
        }

        public string EmptyButtonText
        {
            get { return _emptyButton.Text; }
            set
            {
                _emptyButton.Text = value;
            }
        }

        public bool EmptyButtonVisible
        {
            get { return _emptyButton.Visibility == ViewStates.Visible; }
            set
            {
                _emptyButton.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// Runs with a null parameter once CanExecute(null) passes. While it is null, tapping the
        /// empty button does nothing.
        /// </summary>
        public ICommand EmptyCommand { get; set; }

        public bool ErrorVisible
        {
            get { return _errorView.Visibility == ViewStates.Visible; }
            set
            {
                _errorView.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public string ErrorText
        {
            get { return _errorText.Text; }
            set
            {
                _errorText.Text = value;
            }
        }

        public ICommand ErrorCommand { get; set; }

        public bool LoginVisible
        {
            get { return _loginView.Visibility == ViewStates.Visible; }
            set
            {
                _loginView.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public string LoginText
        {
            get { return _loginText.Text; }
            set
            {
                _loginText.Text = value;
            }
        }

        public string LoginDesc
        {
            get { return _loginDesc.Text; }
            set
            {
                _loginDesc.Text = value;
            }
        }

        public ICommand LoginCommand { get; set; }

        /// <summary>
        /// Detaches the three click handlers that Initialize attached.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                _emptyButton.Click -= EmptyButtonClick;
                _errorButton.Click -= ErrorButtonClick;
                _loginButton.Click -= LoginButtonClick;
            }
        }

        private void Initialize()
        {
            // The layout is inflated without a parent, and its views are found and wired. Only
            // then is it added as this view's child.
            View root = Inflate(Context, Resource.Layout.view_data_panel, null);

            _loadingView = root.FindViewById<LinearLayout>(Resource.Id.progress_view);
            _loadingRecyclerView = root.FindViewById<ShimmerRecyclerView>(Resource.Id.shimmer_recycler_view);
            
            _emptyView = root.FindViewById<LinearLayout>(Resource.Id.empty_view);
            _emptyText = root.FindViewById<TextView>(Resource.Id.empty_text);
            _emptyButton = root.FindViewById<Button>(Resource.Id.empty_button);

            _emptyButton.Click += EmptyButtonClick;

            _errorView = root.FindViewById<LinearLayout>(Resource.Id.error_view);
            _errorText = root.FindViewById<TextView>(Resource.Id.error_text);
            _errorButton = root.FindViewById<Button>(Resource.Id.error_button);
            
            _errorButton.Click += ErrorButtonClick;

            _loginView = root.FindViewById<LinearLayout>(Resource.Id.login_view);
            _loginText = root.FindViewById<TextView>(Resource.Id.login_text);
            _loginDesc = root.FindViewById<TextView>(Resource.Id.login_desc);
            _loginButton = root.FindViewById<Button>(Resource.Id.login_button);

            _loginButton.Click += LoginButtonClick;

            this.AddView(root);
        }

        private void EmptyButtonClick(object sender, EventArgs e)
        {
            // Both checks must pass, so a command whose CanExecute returns false leaves the tap
            // with no effect.
            if (EmptyCommand != null && EmptyCommand.CanExecute(null))
            {
                EmptyCommand?.Execute(null);
            } 
        }

        private void ErrorButtonClick(object sender, EventArgs e)
        {
            if (ErrorCommand != null && ErrorCommand.CanExecute(null))
            {
                ErrorCommand?.Execute(null);
            }
        }

        private void LoginButtonClick(object sender, EventArgs e)
        {
            if (LoginCommand != null && LoginCommand.CanExecute(null))
            {
                LoginCommand?.Execute(null);
            }
        }
    }

    /// <summary>
    /// Binding-aware version of the panel. It owns its binding context and binds every panel
    /// property once a data context arrives.
    /// </summary>
    public class MvxDataPanelView : DataPanelView, IMvxBindingContextOwner
    {
        public MvxDataPanelView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // The context must exist before DelayBind runs and before DataContext is read or
            // written, since both go through BindingContext.
            this.CreateBindingContext();

            // DelayBind holds these bindings until a data context is set, and the set is then
            // built against DataStateViewModel.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<MvxDataPanelView, DataStateViewModel>();
                // The whole panel's visibility follows Presented through the converter registered
                // as Visibility.
                set.Bind(this).For(nameof(Visibility)).To(vm => vm.Presented).WithConversion("Visibility", null);
                set.Bind(this).For(v => v.LoadingVisible).To(vm => vm.Reloading);
                set.Bind(this).For(v => v.EmptyVisible).To(vm => vm.Empty);
                set.Bind(this).For(v => v.EmptyText).To(vm => vm.EmptyMessage);
                set.Bind(this).For(v => v.EmptyButtonText).To(vm => vm.EmptyCommandTitle);
                // The empty button shows only when the view model exposes a non-null EmptyCommand.
                set.Bind(this).For(v => v.EmptyButtonVisible).To(vm => vm.EmptyCommand).WithConversion(new Selrerix.Hunt.Infrastructure.LambdaValueConverter<MvvmCross.Commands.IMvxCommand, bool>(command => command != null));
                set.Bind(this).For(v => v.EmptyCommand).To(vm => vm.EmptyCommand);
                // The error and login sections follow HasError and NeedLogin, independently of the
                // empty and loading flags.
                set.Bind(this).For(v => v.ErrorVisible).To(vm => vm.HasError);
                set.Bind(this).For(v => v.ErrorText).To(vm => vm.ErrorMessage);
                set.Bind(this).For(v => v.ErrorCommand).To(vm => vm.ErrorCommand);
                set.Bind(this).For(v => v.LoginVisible).To(vm => vm.NeedLogin);
                set.Bind(this).For(v => v.LoginText).To(vm => vm.LoginTitle);
                set.Bind(this).For(v => v.LoginDesc).To(vm => vm.LoginDescription);
                set.Bind(this).For(v => v.LoginCommand).To(vm => vm.LoginCommand);
                set.Apply();
            });
        }

        public IMvxBindingContext BindingContext { get; set; }

        [MvxSetToNullAfterBinding] 
        public object DataContext
        {
            // DataContext is stored in the binding context, which then drives the bindings above.
            get { return BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }

        protected override void Dispose(bool disposing)
        {
            // Bindings are cleared before base disposal, so no view model update reaches the panel
            // while it is being torn down.
            if (disposing)
            {
                BindingContext.ClearAllBindings();
            }
            
            base.Dispose(disposing);
        }
    }
}
