/*
 * Carries three extra facts about a hunt, namely gun rental, whether vaccination is required and
 * its details, copied unchanged from the constructor arguments.
 */
namespace Selrerix.Hunt.ViewModels.HuntDetailsViewModels
{
    public class OtherInfoViewModel
    {
        public bool HasGunRental { get; set; }

        public bool IsVaccinationRequired { get; set; }

        public string VaccinationDetails { get; set; }

        public OtherInfoViewModel(bool hasGunRental, bool isVaccinationRequired, string vaccinationDetails)
        {
            HasGunRental = hasGunRental;
            IsVaccinationRequired = isVaccinationRequired;
            VaccinationDetails = vaccinationDetails;
        }
    }
}
