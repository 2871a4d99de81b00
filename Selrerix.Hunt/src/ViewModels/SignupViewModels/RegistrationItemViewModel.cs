/*
 * Builds the input row for one registration field. The field type picks the hint text, whether the
 * text is masked, and whether the supplied validation function is attached. Every type except
 * LastName gets the validation function. Password and ConfirmPassword also set Secured, and a type
 * with no matching case throws NotSupportedException.
 */
using System;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.SignupViewModels
{
    public class RegistrationItemViewModel : ItemViewModel
    {
        public InputViewModel Input { get; }
        public RegistrationItemType Type { get; }

		private readonly Func<string, bool> _validationPattern;

		public RegistrationItemViewModel(RegistrationItemType type, Func<string, bool> validationPattern = null)
        {
        	// This must be set before GetInput runs, because GetInput reads this field; in the
        	// other order every input would get null.
        	_validationPattern = validationPattern;
			Input = GetInput(type);
            Type = type;
        }

		private InputViewModel GetInput(RegistrationItemType type)
		{
			switch (type)
			{
				case RegistrationItemType.Email:
					return new InputViewModel(_validationPattern)
					{
						Hint = "Email"
					};

				case RegistrationItemType.FirstName:
					return new InputViewModel(_validationPattern)
					{
						Hint = "First name"
					};

				case RegistrationItemType.LastName:
					// This input is built without the validation function, so the last name input
					// carries none, whatever was passed in.
					return new InputViewModel
					{
						Hint = "Last name (optional)"
					};

				case RegistrationItemType.CompanyName:
					return new InputViewModel(_validationPattern)
					{
						Hint = "Company name"
					};

				case RegistrationItemType.ContactName:
					return new InputViewModel(_validationPattern)
					{
						Hint = "Contact person name"
					};

				case RegistrationItemType.Website:
					return new InputViewModel(_validationPattern)
					{
						Hint = "Website"
					};

				case RegistrationItemType.Comment:
					return new InputViewModel(_validationPattern)
					{
						Hint = "Comment"
					};

				case RegistrationItemType.Password:
					return new InputViewModel(_validationPattern)
					{
						Hint = "Password",
						Secured = true
					};

				case RegistrationItemType.ConfirmPassword:
					return new InputViewModel(_validationPattern)
					{
						Hint = "Confirm password",
						Secured = true
					};

				default:
					// Any enum value not listed above ends here, so constructing a row for it
					// throws.
					throw new NotSupportedException($"Registration filed type {type} is not supported");
			}
		}
	}
}
