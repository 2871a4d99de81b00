/*
 * Adds nothing to PolicyBaseRequest; it only binds that payload to RatePolicyResponse.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Travelex;

public class RatePolicyRequest : PolicyBaseRequest, ISelrerixRequest<RatePolicyResponse>
{
}
