/*
 * Response listing payment methods. Each method has a title, a fee description and groups of
 * titled key/value detail pairs.
 */
using Selrerix.Finance;

namespace Selrerix.Hunt.Commands.Finance
{
    public class GetAvailablePaymentMethodsResponse : ISelrerixResponse
    {
        public IList<PaymentMethodDto> PaymentMethods { get; set; }

        public class PaymentMethodDto
        {
            public PaymentMethod PaymentMethod { get; set; }

            public string Title { get; set; }

            public FeeDto Fee { get; set; }

            public IList<PaymentMethodDetailsDto> Details { get; set; }
        }

        public class PaymentMethodDetailsDto
        {
            public string Title { get; set; }

            /// <summary>
            /// A list of pairs rather than a dictionary, so keys may repeat and insertion order is
            /// kept.
            /// </summary>
            public IList<KeyValuePair<string, string>> Details { get; set; }
        }

        /// <summary>
        /// Every fee bound is nullable, so a method may state a percentage, a fixed fee, amount
        /// limits or any mix of them.
        /// </summary>
        public class FeeDto
        {
            public decimal? PercentFee { get; set; }
            
            public decimal? FixedFee { get; set; } 
            
            public decimal? MinAmount { get; set; }
            
            public decimal? MaxAmount { get; set; }
        }
    }
}
