using System;
using System.Linq;

namespace Selrerix.Hunt.Models
{
	public class PageCollectionResponse<TItemViewModel> : PagedResponse<TItemViewModel>
	{
		public bool IsFirstPage => PageIndex == 0;

		/// <summary>
		/// True once the pages up to PageIndex cover TotalCount, e.g. index 1, size 10, total 20
		/// gives 20 &gt;= 20.
		/// </summary>
		public bool IsLastPage => (PageIndex + 1) * PageSize >= TotalCount;

		/// <summary>
		/// Copies paging fields and maps each item; a null Items stays null rather than becoming
		/// empty.
		/// </summary>
		public static PageCollectionResponse<TItemViewModel> FromPagedResponse<TResponseModel>(
			PagedResponse<TResponseModel> response, Func<TResponseModel, TItemViewModel> convertFunc)
		{
			return new PageCollectionResponse<TItemViewModel>
			{
				PageIndex = response.PageIndex,
				PageSize = response.PageSize,
				TotalCount = response.TotalCount,
				Items = response.Items?.Select(x => convertFunc.Invoke(x)).ToList()
			};
		}
	}
}
