/*
 * Converts hunt search filters between the API model and the DTO in both directions, turns a v2
 * image DTO into the v1 shape, and compares two debt dictionaries. Each method is a stateless
 * extension that reads only its arguments and builds or returns a fresh result, so the methods can
 * be called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.SearchFilters;

namespace Selrerix.Hunt.Infrastructure
{
	public static class ApiModelsExtensions
	{
		#region Filters Convert Extensions

		/// <summary>
		/// Field names differ: Destination maps to Country, Species to Animals, NewHuntsOnly to
		/// NewToursOnly.
		/// </summary>
		public static SearchFilterDto ConvertToSearchFilterDto(this HuntSearchFilter filter)
		{
			// Calling this on a null filter throws NullReferenceException at the first property
			// read. Apart from the renamed fields, every value copies straight across, so a new
			// filter field must be added here and in the reverse method.
			return new SearchFilterDto
			{
				Currency = filter.Currency,
				Country = filter.Destination,
				Animals = filter.Species,
				ComboHunt = filter.ComboHunt,
				From = filter.From,
				To = filter.To,
				HuntersCount = filter.HuntersCount,
				GuestsCount = filter.GuestsCount,
				TourTypes = filter.TourTypes,
				TourDifficulties = filter.TourDifficulties,
				FenceTypes = filter.FenceTypes,
				Languages = filter.Languages,
				GuidanceTypes = filter.GuidanceTypes,
				GameClassifications = filter.GameClassifications,
				DurationMin = filter.DurationMin,
				DurationMax = filter.DurationMax,
				GunRental = filter.GunRental,
				TransferFromAirport = filter.TransferFromAirport,
				NewToursOnly = filter.NewHuntsOnly,
				LocalHuntsOnly = filter.LocalHuntsOnly,
				Discounted = filter.Discounted,
				PackageTour = filter.PackageTour,
				CancellationHunt = filter.CancellationHunt,
				PremiumHunt = filter.PremiumHunt,
				MinPrice = filter.MinPrice,
				MaxPrice = filter.MaxPrice,
				Outfitter = filter.Outfitter,
				DisabledFriendly = filter.DisabledFriendly,
				FamilyFriendly = filter.FamilyFriendly,
				Fishing = filter.Fishing,
				HorseRiding = filter.HorseRiding,
				Excursions = filter.Excursions,
				OtcTagAvailable = filter.OtcTagAvailable,
				TerritoryId = filter.TerritoryId,
				OutfitterId = filter.OutfitterId,
				OutfitterPid = filter.OutfitterPid,
				Tag = filter.Tag,
				AssociationId = filter.AssociationId
			};
		}

		/// <summary>
		/// The reverse mapping; a missing currency falls back to USD.
		/// </summary>
		public static HuntSearchFilter ConvertToHuntsSearchFilter(this SearchFilterDto filter)
		{
			// Because a null currency becomes UsDollar, a DTO with no currency that is converted
			// to the API model and back returns with UsDollar set.
			return new HuntSearchFilter
			{
				Currency = filter.Currency ?? Currency.UsDollar,
				Destination = filter.Country,
				Species = filter.Animals,
				ComboHunt = filter.ComboHunt,
				From = filter.From,
				To = filter.To,
				HuntersCount = filter.HuntersCount,
				GuestsCount = filter.GuestsCount,
				TourTypes = filter.TourTypes,
				TourDifficulties = filter.TourDifficulties,
				FenceTypes = filter.FenceTypes,
				Languages = filter.Languages,
				GuidanceTypes = filter.GuidanceTypes,
				GameClassifications = filter.GameClassifications,
				DurationMin = filter.DurationMin,
				DurationMax = filter.DurationMax,
				GunRental = filter.GunRental,
				TransferFromAirport = filter.TransferFromAirport,
				NewHuntsOnly = filter.NewToursOnly,
				LocalHuntsOnly = filter.LocalHuntsOnly,
				Discounted = filter.Discounted,
				PackageTour = filter.PackageTour,
				CancellationHunt = filter.CancellationHunt,
				PremiumHunt = filter.PremiumHunt,
				MinPrice = filter.MinPrice,
				MaxPrice = filter.MaxPrice,
				Outfitter = filter.Outfitter,
				DisabledFriendly = filter.DisabledFriendly,
				FamilyFriendly = filter.FamilyFriendly,
				Fishing = filter.Fishing,
				HorseRiding = filter.HorseRiding,
				Excursions = filter.Excursions,
				OtcTagAvailable = filter.OtcTagAvailable,
				TerritoryId = filter.TerritoryId,
				OutfitterId = filter.OutfitterId,
				OutfitterPid = filter.OutfitterPid,
				Tag = filter.Tag,
				AssociationId = filter.AssociationId
			};
		}
		#endregion
		#region Image v2 Convert Extensions

		/// <summary>
		/// Maps the v2 image URLs onto the v1 URI fields one for one.
		/// </summary>
		public static ImageDto ConvertToV1(this ImageV2Dto imageV2)
		{
			// No null check is made, so a null imageV2 throws NullReferenceException.
			return new ImageDto
			{
				OriginalUri = imageV2.OriginalUrl,
				ImageUri = imageV2.ImageUrl,
				ThumbnailUri = imageV2.ThumbnailUrl,
				BannerUri = imageV2.BannerUrl
			};
		}
		#endregion

		/// <summary>
		/// Compares in enumeration order, so equal contents enumerated differently compare unequal.
		/// </summary>
		public static bool EqualToDebts(this IDictionary<string, decimal> debts, IDictionary<string, decimal> otherDebts)
		{
			// Keys are compared first and by position, so {a:1, b:2} against {b:2, a:1} returns
			// false here. A null dictionary on either side throws NullReferenceException when
			// .Keys is read.
			if (!debts.Keys.SequenceEqual(otherDebts.Keys))
				return false;

			// Values are compared by position with decimal equality, which ignores trailing zeros:
			// 1.0m equals 1.00m.
			if (!debts.Values.SequenceEqual(otherDebts.Values))
				return false;

			return true;
		}
	}
}
