/*
 * Sales market entry with id, name, Currency and an IsLocal flag.
 */
namespace Selrerix.Hunt.Dto.SalesMarkets
{
    public class SalesMarketItemDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public Currency Currency { get; set; }
        public bool IsLocal { get; set; }
    }
}
