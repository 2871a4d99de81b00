/*
 * Owner of a finance account: id, owner type, name and email.
 */
using Selrerix.Finance;

namespace Selrerix.Hunt.Dto.Finance
{
    public class AccountOwnerDto
    {
        public int Id { get; set; }

        public AccountOwnerType Type { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }
    }
}
