/*
 * Carries a request to create an invoice for a list of payment ids, and the response with the new
 * invoice's id and URL.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Finance;

public class CreateInvoiceRequest : ISelrerixRequest<CreateInvoiceResponse>
{
    public void Extend(string userName)
    {
        UserName = userName;
    }
    
    public string UserName {get;private set;}
    
    public IList<string> PaymentIds { get; set; }
}

public class CreateInvoiceResponse : ISelrerixResponse
{
    public string InvoiceId { get; set; }
    
    public string InvoiceUrl { get; set; }
}
