/*
 * Creates a named commission template from a list of CommissionSchemeDto entries, and answers with
 * the new template's integer id.
 */
using Selrerix.Hunt.Dto.Commission;

namespace Selrerix.Hunt.Commands.Commission.Support
{
    public class CreateCommissionTemplateRequest : ISelrerixRequest<CreateCommissionTemplateResponse>
    {
        public string Name { get; set; } = null!;
        
        public IList<CommissionSchemeDto> Schemes { get; set; } = null!;
    }
    
    public class CreateCommissionTemplateResponse : ISelrerixResponse
    {
        public int Id { get; set; }
    }
}
