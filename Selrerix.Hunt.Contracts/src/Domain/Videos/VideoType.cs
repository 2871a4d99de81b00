using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Videos
{
    /// <summary>
    /// Starts at 0, so Outfitter is the default; the display name differs from the member name.
    /// </summary>
    public enum VideoType
    {
        [Display(Name = "Meet Your Guide")]
        Outfitter,

        [Display(Name = "Bush TV")]
        BushTv,

        [Display(Name = "Huntipedia")]
        Huntipedia,

        [Display(Name = "Reviews")]
        Reviews,

        // The names the app reads: the icon types are new, the last three join the types above.
        CoHunter, HuntReports, HuntingCalls, LiveBroadcast, Lifestyle, SpeciesInfo, TNC, Presentation,
        OutfitterTv = Outfitter, HuntipediaTv = Huntipedia, Review = Reviews,
    }
}
