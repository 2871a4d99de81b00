/*
 * Reads one commission template by an id set through Extend. The response returns the id, name and
 * scheme list, which is the create payload plus the id.
 */
using Selrerix.Hunt.Dto.Commission;

namespace Selrerix.Hunt.Commands.Commission.Support
{
    public class GetCommissionTemplateRequest : ISelrerixRequest<GetCommissionTemplateResponse>
    {
        public int TemplateId { get; private set; }

        public void Extend(int templateId) => TemplateId = templateId;
    }
    
    public class GetCommissionTemplateResponse : ISelrerixResponse
    {
        public int Id { get; set; }
        
        public string Name { get; set; } = null!;
        
        public IList<CommissionSchemeDto> Schemes { get; set; } = null!;
    }
}
