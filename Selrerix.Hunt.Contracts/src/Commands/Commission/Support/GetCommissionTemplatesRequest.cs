/*
 * Lists commission templates page by page with an optional text query, alongside a user name that
 * Extend sets. Each item carries an id, a name and schemes.
 */
using Selrerix.Hunt.Dto.Commission;

namespace Selrerix.Hunt.Commands.Commission.Support
{
    public class GetCommissionTemplatesRequest : ISelrerixRequest<GetCommissionTemplatesResponse>, IPagedRequest
    {
        public string UserName { get; private set; } = null!;

        /// <summary>
        /// PageIndex and PageSize are nullable, so a caller may omit either one.
        /// </summary>
        public int? PageIndex { get; set; }
        
        public int? PageSize { get; set; }
        
        public string? Query { get; set; }

        public void Extend(string userName) => UserName = userName;
    }

    public class GetCommissionTemplatesResponse : PagedResponse<GetCommissionTemplatesResponse.CommissionTemplateDto>
    {
        /// <summary>
        /// This nested item type is named as GetCommissionTemplatesResponse.CommissionTemplateDto
        /// in the base class argument.
        /// </summary>
        public class CommissionTemplateDto
        {
            public int Id { get; set; }
        
            public string Name { get; set; } = null!;
            
            public IList<CommissionSchemeDto> Schemes { get; set; } = null!;
        }
    }
}
