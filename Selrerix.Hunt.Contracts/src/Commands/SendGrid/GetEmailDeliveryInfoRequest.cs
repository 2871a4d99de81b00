/*
 * Asks for email delivery records for one address, which is set only through Extend.
 */
namespace Selrerix.Hunt.Commands.SendGrid;

public class GetEmailDeliveryInfoRequest : ISelrerixRequest<GetEmailDeliveryInfoResponse>
{
    public string Email { get; private set; }

    public void Extend(string email)
    {
        Email = email;
    }
}
