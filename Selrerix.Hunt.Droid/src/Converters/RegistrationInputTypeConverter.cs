/*
 * Chooses the Android keyboard input type for a registration form field, with the converter
 * parameter deciding whether password fields mask their text.
 */
using System.Globalization;
using Android.Text;
using Android.Widget;
using Selrerix.Hunt.Models;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class RegistrationInputTypeConverter : MvxValueConverter<RegistrationItemType, InputTypes>
    {
        protected override InputTypes Convert(RegistrationItemType value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must be a boxed bool; the cast throws for null or any other type.
            var shouldHidePassword = (bool)parameter;
            switch (value)
            {
                case RegistrationItemType.Email:
                    return InputTypes.TextVariationEmailAddress;
                case RegistrationItemType.FirstName:
                case RegistrationItemType.LastName:
                case RegistrationItemType.Country:
                    // First name, last name and country capitalize sentence starts and use the
                    // person-name variation.
                    return InputTypes.TextFlagCapSentences | InputTypes.TextVariationPersonName;
                case RegistrationItemType.Comment:
                    return InputTypes.TextFlagCapSentences | InputTypes.ClassText;
                case RegistrationItemType.Website:
                    return InputTypes.TextVariationUri;
                case RegistrationItemType.Login:
                    return InputTypes.TextVariationShortMessage;
                case RegistrationItemType.Password:
                    // True masks the characters as a password and false shows them with the
                    // visible-password variation; the confirm field uses the same rule, so both
                    // fields switch together.
                    return shouldHidePassword ? InputTypes.TextVariationPassword | InputTypes.ClassText : InputTypes.TextVariationVisiblePassword | InputTypes.ClassText;
                case RegistrationItemType.ConfirmPassword:
                    return shouldHidePassword ? InputTypes.TextVariationPassword | InputTypes.ClassText : InputTypes.TextVariationVisiblePassword | InputTypes.ClassText;
                default:
                    // Fields with no case of their own get plain text input.
                    return InputTypes.ClassText;
            }
        }
    }
}
