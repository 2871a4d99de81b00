/*
 * Drives the sign-up form for a hunter or an outfitter. Prepare reads the role and registration
 * mode, Initialize builds the field items for that role, and Submit checks the fields, sends the
 * data to the account service and navigates onward. Each field can carry a validation function.
 * The password toggle switches both password inputs between masked and plain.
 */
using System.Text.RegularExpressions;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.SignupViewModels
{
	public class RegistrationViewModel : PageViewModel<RegistrationViewRequest>
	{
		/// <summary>
		/// True only for hunters signing up by email alone; in that case no password fields are
		/// created.
		/// </summary>
		private bool _emailRegistration;
		private UserRole _userRole;

		private bool _showPassword;
		/// <summary>
		/// True for a hunter sign-up that uses a password, which is the case where password fields
		/// exist.
		/// </summary>
		private bool _showPasswordExists;

		public MvxObservableCollection<RegistrationItemViewModel> Items { get; } = new MvxObservableCollection<RegistrationItemViewModel>();

		public RegistrationViewModel()
        {
            SubmitCommand = CreateLongOperationCommand(Submit, "Please wait...");
		}

        public UserRole UserRole 
        {
            get => _userRole;
            private set => SetProperty(ref _userRole, value);
        }

        /// <summary>
        /// The inputs are updated even when the value is unchanged, because the result of
        /// SetProperty is ignored.
        /// </summary>
        public bool ShowPassword
        {
            get => _showPassword;
            set
            {
                SetProperty(ref _showPassword, value);

                // Password and Confirm password fields handling
                UpdatePasswordsInputs();
            }
        }

        public bool ShowPasswordExists { get => _showPasswordExists;
			private set => SetProperty(ref _showPasswordExists, value); }

        public override void Prepare(RegistrationViewRequest parameter)
        {
            base.Prepare(parameter);

            // The backing fields are set directly, so no change is raised. Initialize reads these
            // flags afterwards to pick the fields. An outfitter request with EmailRegistration
            // true still leaves both flags false.
            _userRole = parameter.Role;
            _emailRegistration = parameter.Role == UserRole.Hunter && parameter.EmailRegistration;
            _showPasswordExists = parameter.Role == UserRole.Hunter && !parameter.EmailRegistration;
        }

        public override Task Initialize()
        {
            InitializeItems();
            
            return base.Initialize();
        }

        public IMvxCommand SubmitCommand { get; private set; }
        private async Task Submit()
        {
            // Check if all fields are filled in correctly
            var incorrectFieldExists = Items.Any(x => x.Input.Validated == true && x.Input.Valid == false);
            // Only fields that have been validated and failed block submission. A field that has
            // never been validated passes this check.
            if (incorrectFieldExists)
            {
                UserInteraction.ShowError("Please make sure that all fields are filled in correctly and try again");
                return;
            }

            // For an email-only sign-up there is no password field, so Password is sent as null.
            if (_userRole == UserRole.Hunter)
            {
                var hunterInfo = new HunterRegistrationInfo
                {
                    Email = Items.First(x => x.Type == RegistrationItemType.Email).Input.Text,
                    FirstName = Items.First(x => x.Type == RegistrationItemType.FirstName).Input.Text,
                    LastName = Items.First(x => x.Type == RegistrationItemType.LastName).Input.Text,
                    Password = Items.FirstOrDefault(x => x.Type == RegistrationItemType.Password)?.Input?.Text
                };

                var shouldConfirm = await AccountService.RegisterHunter(hunterInfo);
                // A true result opens a PIN page to confirm the registration with the same hunter
                // data. A false result goes straight to the success page, greeting the first name.
                if (shouldConfirm)
                {
                    var request = new PincodeViewRequest(PincodeViewType.ConfirmHunterRegistration, hunterInfo);
                    await NavigationService.Navigate<SharedViewModels.PincodeViewModel, PincodeViewRequest>(request);
                }
                else
                {
                    var request = new SuccessViewRequest(SuccessViewType.HunterRegistration, hunterInfo.FirstName);
                    await NavigationService.Navigate<SharedViewModels.SuccessViewModel, SuccessViewRequest>(request);
                }
            }
            else
            {
                // Outfitters get no confirmation step. The unvalidated comment is sent too, and
                // the success page is addressed to the contact person.
                var outfitterInfo = new OutfitterRegistrationInfo
                {
                    Email = Items.First(x => x.Type == RegistrationItemType.Email).Input.Text,
                    CompanyName = Items.First(x => x.Type == RegistrationItemType.CompanyName).Input.Text,
                    ContactPerson = Items.First(x => x.Type == RegistrationItemType.ContactName).Input.Text,
                    WebSite = Items.First(x => x.Type == RegistrationItemType.Website).Input.Text,
                    Comment = Items.First(x => x.Type == RegistrationItemType.Comment).Input.Text,
                };

                await AccountService.RegisterOutfitter(outfitterInfo);

                var request = new SuccessViewRequest(SuccessViewType.OutfitterRegistration, outfitterInfo.ContactPerson);
                await NavigationService.Navigate<SharedViewModels.SuccessViewModel, SuccessViewRequest>(request);
            }
        }

        private void InitializeItems()
        {
            // The iterator runs once here, so the field list is fixed for the role known at this
            // point.
            Items.ReplaceWith(CreateRegistrationFields());
        }

        /// <summary>
        /// Yields the fields in display order, with email first. Last name and comment are created
        /// without a validator.
        /// </summary>
        private IEnumerable<RegistrationItemViewModel> CreateRegistrationFields()
        {
            // Email
            yield return new RegistrationItemViewModel(RegistrationItemType.Email, ValidateEmail);

            if (_userRole == UserRole.Hunter)
            {
                yield return new RegistrationItemViewModel(RegistrationItemType.FirstName, ValidateEmpty);
                yield return new RegistrationItemViewModel(RegistrationItemType.LastName);

                if (!_emailRegistration)
                {
                    yield return new RegistrationItemViewModel(RegistrationItemType.Password, ValidateEmpty);
                    yield return new RegistrationItemViewModel(RegistrationItemType.ConfirmPassword, ValidatePassword);
                }
            }
            else
            {
                yield return new RegistrationItemViewModel(RegistrationItemType.CompanyName, ValidateEmpty);
                yield return new RegistrationItemViewModel(RegistrationItemType.ContactName, ValidateEmpty);
                yield return new RegistrationItemViewModel(RegistrationItemType.Website, ValidateWebUrl);
                yield return new RegistrationItemViewModel(RegistrationItemType.Comment);
            }
        }

        private bool ValidateEmpty(string text)
        {
            return !text.IsEmpty();
        }

        /// <summary>
        /// The confirmation must equal the password field's current text exactly, including case.
        /// </summary>
        private bool ValidatePassword(string text)
        {
            var passwordItem = Items.First(x => x.Type == RegistrationItemType.Password);
            return passwordItem.Input.Text == text;
        }

        private bool ValidateEmail(string text)
        {
            // Requires a local part of word characters, dots, hyphens or plus signs, then an @, a
            // domain label, and one or more dot-separated suffixes of at least two word characters
            // each. A one-letter final suffix fails.
            var regex = new Regex("^([\\w\\.\\-\\+]+)@([\\w\\-]+)((\\.(\\w){2,})+)$");
            return !text.IsEmpty() && regex.IsMatch(text);
        }

        private bool ValidateWebUrl(string text)
        {
            // The scheme is optional. The host needs a dot followed by more characters, so
            // "abc.de" matches as "abc", ".d" and "e", while a host with no dot fails.
            var regex = new Regex(@"^(?:http(s)?:\/\/)?[\w.-]+(?:\.[\w\.-]+)+[\w\-\._~:/?#[\]@!\$&'\(\)\*\+,;=.]+$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            return regex.IsMatch(text);
        }

        private void UpdatePasswordsInputs()
        {
            var passwordItem = Items.First(x => x.Type == RegistrationItemType.Password);
            var confirmPassword = Items.First(x => x.Type == RegistrationItemType.ConfirmPassword);

            // Secured is the inverse of the toggle, so showing the password unmasks both inputs.
            passwordItem.Input.Secured = !_showPassword;
            confirmPassword.Input.Secured = !_showPassword;
        }
    }
}
