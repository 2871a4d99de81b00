/*
 * Asks for a calendar check on one territory; the user name comes through Extend.
 */
namespace Selrerix.Hunt.Commands.Calendar.Outfitter
{
	public sealed class CheckCalendarRequest : ISelrerixRequest<VoidResponse>
	{
		public string UserName { get; private set; } = default!;

		public int TerritoryId { get; set; }

		public void Extend(string userName)
		{
			UserName = userName;
		}
	}
}
