/*
 * Records support's review of a chat lead report, made up of an optional decision, comment and
 * booking id; Extend supplies the report id and the user name.
 */
using System.ComponentModel.DataAnnotations;
using Selrerix.Hunt.Domain.Chats;

namespace Selrerix.Hunt.Commands.Chats.Support
{
	public sealed class UpdateChatLeadsReportRequest:ISelrerixRequest<VoidResponse>
	{
		public int ChatLeadReportId { get; private set; }

		public string UserName { get; private set; } = default!;

		public ChatLeadDecision? SupportDecision { get; set; }

		public string? SupportComment { get; set; }
		
		public string? BookingId { get; set; }

		public void Extend(int chatLeadReportId, string userName)
		{
			ChatLeadReportId = chatLeadReportId;
			UserName = userName;
		}
	}
}
