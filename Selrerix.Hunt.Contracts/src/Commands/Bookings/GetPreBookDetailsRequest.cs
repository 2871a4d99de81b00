/*
 * Reuses the new-booking parameters, unchanged, to request pre-booking details.
 */
using Selrerix.Hunt.Dto.Bookings;

namespace Selrerix.Hunt.Commands.Bookings;

public sealed class GetPreBookDetailsRequest : NewBookingParametersDto, ISelrerixRequest<GetPreBookDetailsResponse>;
