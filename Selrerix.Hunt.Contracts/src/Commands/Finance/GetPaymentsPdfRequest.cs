/*
 * Requests a PDF for a list of payment ids and an invoice id, returned as a FileResponse.
 */
namespace Selrerix.Hunt.Commands.Finance;

public class GetPaymentsPdfRequest : ISelrerixRequest<GetPaymentsPdfResponse>
{
    public IList<string> PaymentIds { get; set; }
    
    public string InvoiceId { get; set; }
}

public class GetPaymentsPdfResponse : FileResponse;
