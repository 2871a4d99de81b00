/*
 * Holds presentation flags for a data panel (reloading, refreshing, error, empty, login required)
 * plus the messages and commands shown with them. Each Set…State method turns its own flag on and
 * the other main flags off, and each Clear…State method turns off only its own flag. Presented is
 * recomputed whenever the reloading, refreshing, error, empty or login flags change.
 */
using System;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class DataStateViewModel : MvxViewModel
    {
        private bool _presented;
        private bool _reloading;
        private bool _refreshing;
        private bool _fetchingPage;
        private bool _hasError;
        private string _errorMessage;
        private string _emptyCommandTitle;
        private bool _empty;
        private string _emptyMessage;
        private bool _needLogin;
        private string _loginTitle;
        private string _loginDescription;

        /// <summary>
        /// Sets default error, empty and login texts; EmptyCommandTitle, LoginDescription and the
        /// commands start null until the owner sets them.
        /// </summary>
        public DataStateViewModel()
        {
            ErrorMessage = "Something went wrong";
            EmptyMessage = "Sorry nothing found";
            LoginTitle = "Log in to view content";
        }

        /// <summary>
        /// Presented is normally derived by UpdatePresented, but the public setter lets a caller
        /// override it until the next flag change.
        /// </summary>
        public Boolean Presented
        {
            get => _presented;
            set => SetProperty(ref _presented, value);
        }

        public Boolean Reloading
        {
            get => _reloading;
            set
            {
                SetProperty(ref _reloading, value);
                UpdatePresented();
            }
        }

        /// <summary>
        /// Refreshing calls UpdatePresented but is not one of its inputs, so a refresh on its own
        /// leaves Presented false.
        /// </summary>
        public Boolean Refreshing
        {
            get => _refreshing;
            set
            {
                SetProperty(ref _refreshing, value);
                UpdatePresented();
            }
        }

        /// <summary>
        /// FetchingPage has no effect on Presented.
        /// </summary>
        public Boolean FetchingPage
        {
            get => _fetchingPage;
            set => SetProperty(ref _fetchingPage, value);
        }

        public Boolean HasError
        {
            get => _hasError;
            set
            {
                SetProperty(ref _hasError, value);
                UpdatePresented();
            }
        }

        public String ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        public String EmptyCommandTitle
        {
            get => _emptyCommandTitle;
            set => SetProperty(ref _emptyCommandTitle, value);
        }

        public Boolean Empty
        {
            get => _empty;
            set
            {
                SetProperty(ref _empty, value);
                UpdatePresented();
            }
        }

        public String EmptyMessage
        {
            get => _emptyMessage;
            set => SetProperty(ref _emptyMessage, value);
        }

        public Boolean NeedLogin
        {
            get => _needLogin;
            set
            {
                SetProperty(ref _needLogin, value);
                UpdatePresented();
            }
        }

        public String LoginTitle
        {
            get => _loginTitle;
            set => SetProperty(ref _loginTitle, value);
        }

        public String LoginDescription
        {
            get => _loginDescription;
            set => SetProperty(ref _loginDescription, value);
        }

        public IMvxCommand EmptyCommand { get; set; }

        public IMvxCommand ErrorCommand { get; set; }

        public IMvxCommand LoginCommand { get; set; }

        /// <summary>
        /// Reads the backing fields and not the properties; for example, reloading false, error
        /// false, empty true and login false gives Presented true.
        /// </summary>
        private void UpdatePresented()
        {
            Presented = _reloading || _hasError || _empty || _needLogin;
        }

        private string GetErrorMessage(Exception error)
        {
            return "Something went wrong";
        }

        /// <summary>
        /// Turns Reloading on before clearing the other flags, so Presented stays true through
        /// every step.
        /// </summary>
        public void SetReloadingState()
        {
            Reloading = true;
            Refreshing = false;
            HasError = false;
            Empty = false;
            NeedLogin = false;
        }

        public void ClearReloadingState()
        {
            Reloading = false;
        }

        public void SetRefreshingState()
        {
            Reloading = false;
            Refreshing = true;
            HasError = false;
            Empty = false;
            NeedLogin = false;
        }

        public void ClearRefreshingState()
        {
            Refreshing = false;
        }

        /// <summary>
        /// The error message is always the fixed generic text, whatever exception is passed or if
        /// it is null.
        /// </summary>
        public void SetErrorState(Exception error = null)
        {
            Reloading = false;
            Refreshing = false;
            HasError = true;
            ErrorMessage = GetErrorMessage(error);
            Empty = false;
            NeedLogin = false;
        }

        /// <summary>
        /// Also nulls ErrorMessage, which only SetErrorState fills again.
        /// </summary>
        public void ClearErrorState()
        {
            HasError = false;
            ErrorMessage = null;
        }

        public void SetEmptyState()
        {
            Reloading = false;
            Refreshing = false;
            HasError = false;
            Empty = true;
            NeedLogin = false;
        }

        public void ClearEmptyState()
        {
            Empty = false;
        }

        public void SetLoginState()
        {
            Reloading = false;
            Refreshing = false;
            HasError = false;
            Empty = false;
            NeedLogin = true;
        }

        public void ClearLoginState()
        {
            NeedLogin = false;
        }
    }
}
