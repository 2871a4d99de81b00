/*
 * Paged lookup of paid services that match Query. Both paging values are nullable and may be left
 * unset.
 */
namespace Selrerix.Hunt.Commands.Hunts
{
    public class GetPaidServicesRequest : ISelrerixRequest<GetPaidServicesResponse>, IPagedRequest
    {
        public int? PageIndex { get; set; }
        public int? PageSize { get; set; }
        public string Query { get; set; }
    }
}
