/*
 * Outfitter request to create an animal for a territory, answered with its new Id. It carries the
 * animal type, territory, optional sales market, trophy class, average and maximum SizeDto,
 * optional license fee, prices and images. Both user names come only from Extend.
 */
using Selrerix.Hunt.Domain.Animals;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Animals;

namespace Selrerix.Hunt.Commands.Animals.Outfitter
{
    public class CreateAnimalRequest : ISelrerixRequest<CreateAnimalResponse>
    {
        public string UserName { get; private set; }
        public string RealUserName { get; private set; }
        public int AnimalTypeId { get; set; }
        public int TerritoryId { get; set; }
        public int? SalesMarketId { get; set; }
        public TrophyClassification? TrophyClassification { get; set; }
        public SizeDto AverageSize { get; set; }
        public SizeDto MaximumSize { get; set; }
        public decimal? LicenseFee { get; set; }
        public List<AnimalPriceDto> Prices { get; set; }
        public List<CropableImageDto> Images { get; set; }

        public void Extend(string userName, string realUserName)
        {
            UserName = userName;
            RealUserName = realUserName;
        }
    }
}
