/*
 * Reuses the new-booking parameters, unchanged, to request hunt booking details.
 */
using Selrerix.Hunt.Dto.Bookings;

namespace Selrerix.Hunt.Commands.Bookings;

public sealed class GetHuntBookDetailsRequest:NewBookingParametersDto,ISelrerixRequest<GetHuntBookDetailsResponse>;
