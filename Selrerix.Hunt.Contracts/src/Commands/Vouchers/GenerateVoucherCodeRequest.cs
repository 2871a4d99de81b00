/*
 * Parameterless request answered by a response that holds one generated code string.
 */
namespace Selrerix.Hunt.Commands.Vouchers;

public class GenerateVoucherCodeRequest : ISelrerixRequest<GenerateVoucherCodeResponse>
{
    public GenerateVoucherCodeRequest()
    {
    }
}
