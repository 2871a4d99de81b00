/*
 * Fetches personal info as GetPersonalInfo does, but returns the country as a DestinationItemDto
 * instead of a name and the photo only as an ImageV2Dto, and adds a locale code.
 */
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Destinations;
using System;

namespace Selrerix.Hunt.Commands.Hunters.Hunter;

public class GetPersonalInfoV2Request : ISelrerixRequest<GetPersonalInfoV2Response>
{
    public void Extend(string userName)
    {
        UserName = userName;
    }

    public string UserName {get;private set;}
}

public class GetPersonalInfoV2Response : ISelrerixResponse
{
    public string FirstName { get; set; }

    public string LastName {get;set;}

    public string Phone {get;set;}

    public DestinationItemDto Country { get; set; }

    public DateTime? DateOfBirth {get;set;}

    public ImageV2Dto Photo { get; set; }

    public string TimezoneId { get; set; }

    public string LocaleIso2Code { get; set; }
}
