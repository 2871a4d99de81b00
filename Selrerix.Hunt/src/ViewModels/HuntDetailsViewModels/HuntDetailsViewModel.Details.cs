using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Humanizer;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace Selrerix.Hunt.ViewModels.HuntDetailsViewModels;

	public partial class HuntDetailsViewModel
	{
		private const string MoreHuntsTitle = "More hunts from this outfitter";

		/// <summary>
		/// Fills every bound field from the full details, then shows them. Called with the details
		/// from the request, after the fetch, and again after a reload. The "more hunts" carousel
		/// is made once and reloaded each time.
		/// </summary>
		private void UpdateHuntDetails(HuntDetails huntDetails)
		{
			if (huntDetails == null)
				return;

			// Header and price, as UpdateHunt fills them from a search result.
			HuntName = huntDetails.HuntName;
			PackageTour = huntDetails.PackageTour;
			SoldOut = huntDetails.IsSoldOut;
			TerritoryLocation = new LocationViewModel(huntDetails.TerritoryCountry, huntDetails.TerritoryRegion);
			PriceTitle = huntDetails.TourPriceType.Humanize();
			Price = new PriceViewModel(huntDetails.Currency, huntDetails.PriceFrom, huntDetails.PriceFromWithoutDiscount, false);
			PriceDetails = new MinPriceDetailsViewModel(huntDetails.Duration, huntDetails.HuntersCount, huntDetails.GuestsCount, huntDetails.SpeciesIncluded?.Intersect(Filter?.Species ?? new List<string>()).ToList() ?? new List<string>());
			InstantBooking = huntDetails.InstantlyBookable;
			RecentlyBooked = huntDetails.RecentlyBooked;
			OnlinePayment = huntDetails.OnlinePaymentsEnabled;
			// The second sticker is the meat hunt one (HuntStickersViewModel's meatHunt).
			Stickers = new HuntStickersViewModel(huntDetails.PremiumHunt, huntDetails.TourTypes.HasFlag(HuntingMethods.MeatHunt), huntDetails.CancellationHunt, huntDetails.HasTourPriceDiscount, huntDetails.HasDailyRateDiscount, huntDetails.HasTrophyFeeDiscount, huntDetails.IsSeasonSpecial);

			// Videos first, then the images in GetAllImages order, each image once. Missing lists
			// count as empty.
			var images = (huntDetails.HuntImages ?? new List<string>())
				.Concat(huntDetails.TerritoryImages ?? new List<string>())
				.Concat(huntDetails.Accommodation?.SelectMany(x => x.Images ?? new List<string>()) ?? new List<string>())
				.Concat(huntDetails.SpeciesImages ?? new List<string>())
				.Distinct();
			Media = new MvxObservableCollection<MediaItemViewModel>(
				(huntDetails.Videos?.Select(x => (MediaItemViewModel)new VideoItemViewModel(x)) ?? Enumerable.Empty<MediaItemViewModel>())
				.Concat(images.Select(x => new ImageItemViewModel(x))));

			// Outfitter
			StaffMemberPhoto = huntDetails.StaffMemberPhotoUrl;
			OutfitterName = huntDetails.OutfitterName;
			StaffMemberDetails = huntDetails.StaffMemberDetails;
			OutfitterSpeech = huntDetails.DirectSpeech;
			OutfitterLocation = new LocationViewModel(huntDetails.OutfitterCountry);
			OutfitterDetails = new CompanyDetailsViewModel(huntDetails.FoundationYear, huntDetails.TerritoriesCount);
			AverageHuntersRating = huntDetails.AverageHuntersRating;
			HunterReviewsCount = huntDetails.HunterReviewsCount;

			// Hunt and territory
			Description = huntDetails.Description;
			TerritoryDetails = huntDetails.AdditionalTerritoryDetails;
			HuntPeriod = new DatePeriodViewModel(huntDetails.HuntPeriodStartDate, huntDetails.HuntPeriodEndDate);
			// The best period shows only when both of its dates are given.
			BestPeriod = huntDetails.BestPeriodStartDate.HasValue && huntDetails.BestPeriodEndDate.HasValue
				? new DatePeriodViewModel(huntDetails.BestPeriodStartDate.Value, huntDetails.BestPeriodEndDate.Value)
				: null;
			TerritoryAttributes = new TerritoryAttributesViewModel(huntDetails.FenceType, huntDetails.FencedArea, huntDetails.TerritorySize, huntDetails.LanguagesSpokenByStaff, huntDetails.YearOperatingSince);
			TerritoryServices = huntDetails.TerritoryServices;
			// A fixed deposit is an amount in the hunt's own currency.
			TermsOfPayment = new TermsOfPaymentViewModel(huntDetails.HuntCurrency, huntDetails.DepositType, huntDetails.DepositAmount,
				huntDetails.DepositDeadlineInDaysAfterBooking, huntDetails.FinalPaymentPeriod, huntDetails.FinalPaymentDeadlineInDays,
				huntDetails.OnlinePaymentsEnabled, huntDetails.DepositPaymentMethods, huntDetails.FinalPaymentMethods);

			// The first accommodation is shown, as the price calculator preselects it.
			var accommodation = huntDetails.Accommodation?.FirstOrDefault();
			Accommodation = accommodation != null
				? new AccomodationViewModel(accommodation, accommodation.Name, accommodation.Description, accommodation.NotOnTerritory, accommodation.DistanceFromTerritory, accommodation.Facilities)
				: null;
			AccommodationSuggestion = huntDetails.AccommodationSuggestion;
			NavigationGuidelines = huntDetails.NavigationGuidelines;
			Navigation = new NavigationViewModel(huntDetails.NearestAirport, huntDetails.DistanceFromAirport, huntDetails.HasTransferFromAirport,
				huntDetails.DistanceFromRailway, huntDetails.HasTransferFromRailway);
			OtherInfo = new OtherInfoViewModel(huntDetails.HasGunRental, huntDetails.IsVaccinationRequired, huntDetails.VaccinationDetails);
			ServicesIncludedInPrice = huntDetails.ServicesIncludedInPrice;
			ServicesNotIncludedInPrice = huntDetails.ServicesNotIncludedInPrice;
			Wounding = huntDetails.Wounding;
			Cancellation = huntDetails.Cancellation;

			// Up to three reviews are shown in place; the rest are behind ShowReviewsCommand.
			var reviews = huntDetails.Reviews ?? [];
			HasReviews = reviews.Count > 0;
			Review1 = reviews.Count > 0 ? new ReviewItemViewModel(reviews[0], ViewReviewBigImageCommand) : null;
			Review2 = reviews.Count > 1 ? new ReviewItemViewModel(reviews[1], ViewReviewBigImageCommand) : null;
			Review3 = reviews.Count > 2 ? new ReviewItemViewModel(reviews[2], ViewReviewBigImageCommand) : null;

			// No coordinates means no map marker.
			GeoLocation = huntDetails.Latitude != 0 || huntDetails.Longitude != 0
				? new GeoLocationViewModel((double)huntDetails.Latitude, (double)huntDetails.Longitude)
				: null;

			// The outfitter's other hunts, without this one.
			if (MoreHunts == null)
			{
				MoreHunts = new HuntsCarouselViewModel(this, SelectHuntCommand, _huntsService, CreateMoreHuntsFilter(), SortCategory.Popular, x => x.Id != HuntId)
				{
					Title = MoreHuntsTitle
				};
			}
			MoreHunts.UpdateItemsCommand.Execute();

			// Both commands read HuntDetails, so they are enabled only now. Price needs a hunt that
			// is not sold out.
			CalculatePriceCommandEnabled = !huntDetails.IsSoldOut;
			AskQuestionCommandEnabled = true;

			DetailsVisible = true;
		}
	}
