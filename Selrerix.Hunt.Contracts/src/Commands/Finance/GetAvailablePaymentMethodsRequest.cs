/*
 * Asks which payment methods are available for payment ids or an invoice id, with the user
 * attached only through Extend.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Finance;

public class GetAvailablePaymentMethodsRequest : ISelrerixRequest<GetAvailablePaymentMethodsResponse>
{
    public void Extend(IUserInfo user)
    {
        User = user;
    }

    public IUserInfo User { get; private set; }

    public IList<string> PaymentIds { get; set; }

    public string InvoiceId { get; set; }
}
