/*
 * Deletes a commission template whose id is fixed by the only constructor.
 */
namespace Selrerix.Hunt.Commands.Commission.Support
{
    public class DeleteCommissionTemplateRequest : ISelrerixRequest<VoidResponse>
    {
        public int TemplateId { get; private set; }

        public DeleteCommissionTemplateRequest(int templateId) => TemplateId = templateId;
    }
}
