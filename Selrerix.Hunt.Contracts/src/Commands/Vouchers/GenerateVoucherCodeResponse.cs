/*
 * Carries the single voucher code string produced for a generate-code request.
 */
namespace Selrerix.Hunt.Commands.Vouchers;

public class GenerateVoucherCodeResponse : ISelrerixResponse
{
    public string Code { get; set; }
}
