/*
 * Supplies testimonial cards to a carousel: FetchItems loads testimonials from the hunts service,
 * keeps only those linked to a hunt, and wraps each in a TestimonialCarouselItemViewModel.
 */
using Selrerix.Hunt.Commands.Reviews;
using Selrerix.Hunt.Domain.Review;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Humanizer;
using MvvmCross.Commands;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Selrerix.Hunt.ViewModels.SharedViewModels;

public class TestimonialsCarouselViewModel : CarouselCollectionViewModel<TestimonialCarouselItemViewModel>
{
    private readonly IHuntsService _huntsService;

    public TestimonialsCarouselViewModel(PageViewModel page, string? title,
        IMvxAsyncCommand<TestimonialCarouselItemViewModel> selectTestimonialCommand, IHuntsService huntsService)
        : base(page, title, selectTestimonialCommand)
    {
        _huntsService = huntsService;
    }

    /// <summary>
    /// TotalCount uses the same HuntId filter as Items, so both agree: 5 testimonials, of which 2
    /// lack a HuntId, give 3 items and a count of 3. A null Items list gives null Items and a count
    /// of 0.
    /// </summary>
    protected override async Task<CorouselItemsFetchResult<TestimonialCarouselItemViewModel>> FetchItems()
    {
        var testimonials = await _huntsService.GetTestimonials();

        var result = new CorouselItemsFetchResult<TestimonialCarouselItemViewModel>()
        {
            Items = testimonials.Items?
                .Where(x => x.HuntId.HasValue)
                .Select(x => new TestimonialCarouselItemViewModel(x))
                .ToList(),
            TotalCount = testimonials.Items?.Count(x => x.HuntId.HasValue) ?? 0
        };

        return result;
    }
}
