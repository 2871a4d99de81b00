/*
 * Fetches the personal info of the user named through Extend: names, phone, country name, birth
 * date, timezone, and the photo both as a URL and as an ImageDto.
 */
using Selrerix.Hunt.Dto;
using System;

namespace Selrerix.Hunt.Commands.Hunters.Hunter;

public class GetPersonalInfoRequest : ISelrerixRequest<GetPersonalInfoResponse>
{
    public void Extend(string userName)
    {
        UserName = userName;
    }

    public string UserName {get;private set;}
}

public class GetPersonalInfoResponse : ISelrerixResponse
{
    public string FirstName { get; set; }

    public string LastName {get;set;}

    public string Phone {get;set;}

    public string CountryName {get;set;}

    public DateTime? DateOfBirth {get;set;}
    
    public string PhotoUrl { get; set; }

    public ImageDto Photo { get; set; }
    
    public string TimezoneId { get; set; }
}
