/*
 * Landing page for an animal type, adding synonym names to AutoLandingDto.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Dto.LandingPages;

public class AnimalTypeAutoLandingDto : AutoLandingDto
{
    public IList<string> Synonyms { get; set; }
}
