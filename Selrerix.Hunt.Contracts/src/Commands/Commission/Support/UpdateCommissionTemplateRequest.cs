/*
 * Replaces a commission template's name and schemes and returns nothing. The template id has a
 * private setter and is set only through Extend.
 */
using Selrerix.Hunt.Dto.Commission;

namespace Selrerix.Hunt.Commands.Commission.Support
{
    public class UpdateCommissionTemplateRequest : ISelrerixRequest<VoidResponse>
    {
        public int TemplateId { get; private set; }
        
        public string Name { get; set; } = null!;
        
        public IList<CommissionSchemeDto> Schemes { get; set; } = null!;

        public void Extend(int templateId) => TemplateId = templateId;
    }
}
