/*
 * Request for the testimonial list, carrying a single IncludeNoTour flag that is false unless set.
 */
namespace Selrerix.Hunt.Commands.Reviews;

public class GetTestimonialsRequest : ISelrerixRequest<GetTestimonialsResponse>
{
    public bool IncludeNoTour { get; set; }
}
