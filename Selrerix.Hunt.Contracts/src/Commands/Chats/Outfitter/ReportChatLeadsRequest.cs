/*
 * Reports one decision for each listed chat under a single leads notification id; the location and
 * agent come through Extend.
 */
using Selrerix.Hunt.Domain.Chats;
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Chats.Outfitter
{
	public sealed class ReportChatLeadsRequest : ISelrerixRequest<VoidResponse>
	{
		public GeoInformation UserLocation { get; private set; } = default!;

		public SelrerixAgent SelrerixAgent { get; private set; } = default!;

		public Guid ChatLeadsNotificationId { get; set; }

		/// <summary>
		/// This list starts as null through default!, so it stays null unless the body supplies
		/// one.
		/// </summary>
		public IList<ChatLeadDecisionDto> Decisions { get; set; } = default!;

		public void Extend(GeoInformation userLocation, SelrerixAgent selrerixAgent)
		{
			UserLocation = userLocation;
			SelrerixAgent = selrerixAgent;
		}

		/// <summary>
		/// Pairs one chat id with its decision; nothing here prevents the same chat id from
		/// appearing twice.
		/// </summary>
		public sealed class ChatLeadDecisionDto
		{
			public int ChatId { get; set; }

			public ChatLeadDecision Decision { get; set; }
		}
	}
}
