/*
 * Carries a hunter's name, phone, country, birth date, time zone and photo in one request whose
 * answer is a VoidResponse with no data.
 */
using Selrerix.Hunt.Dto;
using System;

namespace Selrerix.Hunt.Commands.Hunters.Hunter;

public class UpdatePersonalInfoRequest : ISelrerixRequest<VoidResponse>
{
    public string FirstName { get; set; }

    public string LastName { get; set; }

    public string Phone { get; set; }

    public string Country { get; set; }

    public DateTime? DateOfBirth { get; set; }

    public string TimezoneId { get; set; }

    public ImageDto Photo { get; set; }
}
