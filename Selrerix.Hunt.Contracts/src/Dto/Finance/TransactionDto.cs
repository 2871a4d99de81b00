/*
 * Short transaction view: public id, enum state, amount and an optional funding time.
 */
using System;
using Selrerix.Finance;
using Selrerix.Serialization;

namespace Selrerix.Hunt.Dto.Finance
{
    public class TransactionDto
    {
        public string PublicId { get; set; }
        
        public TransactionState State { get; set; }

        public decimal Amount { get; set; }

        public DateTime? FundedOn { get; set; }
    }
}
