/*
 * Outfitter request to update an animal's sizes, license fee, prices and images. Type, territory,
 * sales market and trophy class are absent, so this request cannot change them. The id and both
 * user names come only from Extend.
 */
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Animals;

namespace Selrerix.Hunt.Commands.Animals.Outfitter
{
    public class UpdateAnimalRequest : ISelrerixRequest<VoidResponse>
    {
        public int AnimalId { get; private set; }
        public string UserName { get; private set; }
        public string RealUserName { get; private set; }
        public SizeDto AverageSize { get; set; }
        public SizeDto MaximumSize { get; set; }
        public decimal? LicenseFee { get; set; }
        public List<AnimalPriceDto> Prices { get; set; }
        public List<CropableImageDto> Images { get; set; }
        /// <summary>
        /// A plain bool, so it is false when the caller omits it.
        /// </summary>
        public bool UpdateHuntPrices { get; set; }

        public void Extend(int animalId, string userName, string realUserName)
        {
            AnimalId = animalId;
            UserName = userName;
            RealUserName = realUserName;
        }
    }
}
