/*
 * Looks up payments by an id list and an invoice id. It answers with payer details, the invoice
 * number and date, and the PaymentDto list. Its fields match the PDF request, which returns a file
 * instead.
 */
using Selrerix.Finance;
using Selrerix.Hunt.Dto.Finance;

namespace Selrerix.Hunt.Commands.Finance
{
    public class GetPaymentsRequest : ISelrerixRequest<GetPaymentsResponse>
    {
        public IList<string> PaymentIds { get; set; }
        
        public string InvoiceId { get; set; }
    }
    
    public class GetPaymentsResponse : ISelrerixResponse
    {
        public string PayerName { get; set; }
        
        public string PayerEmail { get; set; }
        
        public string PayerAddress { get; set; }
        
        public string InvoiceNumber { get; set; }
        
        public DateTime? InvoiceDate { get; set; }
        
        public IList<PaymentDto> Payments { get; set; }
    }
}
