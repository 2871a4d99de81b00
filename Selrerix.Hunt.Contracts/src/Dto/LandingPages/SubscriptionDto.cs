/*
 * Subscription prompt section: name, title, text, image URL and button text.
 */
namespace Selrerix.Hunt.Dto.LandingPages;

public class SubscriptionDto
{
    public string Name { get; set; }

    public string Title { get; set; }

    public string Text { get; set; }

    public string ImageUrl { get; set; }

    public string ButtonText { get; set; }
}
