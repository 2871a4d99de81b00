/*
 * Wraps one testimonial as a carousel card. The constructor copies the trophy photo, headline,
 * liked text, booking tags and customer details into bindable properties and keeps the source DTO.
 * Values are set once, since every setter is private.
 */
using Selrerix.Hunt.Api.Models.Reviews;
using Selrerix.Hunt.Commands.Reviews;
using Selrerix.Hunt.Domain.Review;
using Humanizer;
using System.Linq;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class TestimonialCarouselItemViewModel : ItemViewModel
    {
        private string? _imageUrl;
        private string? _title;
        private string? _review;
        private string? _tagCountry;
        private string? _tagAnimal;
        private string? _customerPhotoUrl;
        private string? _customerName;
        private string? _country;

        public TestimonialCarouselItemViewModel(GetTestimonialsResponse.TestimonialDto testimonial)
        {
            ImageUrl = testimonial.TrophyPhotoUrl;
            Title = testimonial.ReviewHeadline;
            // The card's review text is taken from the liked part of the testimonial only.
            Review = testimonial.WhatILiked;
            TagCountry = testimonial.BookingCountry;
            // Only the first booked species is shown as the animal tag; a null or empty list gives
            // null.
            TagAnimal = testimonial.BookingSpecies?.FirstOrDefault();
            // A missing customer leaves both the photo and the name null instead of throwing.
            CustomerPhotoUrl = testimonial.Customer?.PhotoUrl;
            CustomerName = testimonial.Customer?.Name;
            // Country is the testimonial's own country, separate from TagCountry, which comes from
            // the booking.
            Country = testimonial.Country;
            Testimonial = testimonial;
        }

        public string? ImageUrl
        {
            get => _imageUrl;
            private set => SetProperty(ref _imageUrl, value);
        }

        public string? Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        public string? Review
        {
            get => _review;
            private set => SetProperty(ref _review, value);
        }

        public string? TagCountry
        {
            get => _tagCountry;
            private set => SetProperty(ref _tagCountry, value);
        }

        public string? TagAnimal
        {
            get => _tagAnimal;
            private set => SetProperty(ref _tagAnimal, value);
        }

        public string? CustomerPhotoUrl
        {
            get => _customerPhotoUrl;
            private set => SetProperty(ref _customerPhotoUrl, value);
        }

        public string? CustomerName
        {
            get => _customerName;
            private set => SetProperty(ref _customerName, value);
        }

        public string? Country
        {
            get => _country;
            private set => SetProperty(ref _country, value);
        }

        /// <summary>
        /// Keeps the full DTO so code in this assembly that receives the card can reach fields not
        /// copied above.
        /// </summary>
        internal GetTestimonialsResponse.TestimonialDto Testimonial { get; private set; }
    }
}
