/*
 * Lists a territory's extra activities as four flags, with free text in Other.
 */
namespace Selrerix.Hunt.Dto.Territories
{
    public class EntertainmentServicesDto
    {
        public bool Fishing { get; set; }
        public bool ClayShooting { get; set; }
        public bool ShootingRange { get; set; }
        public bool Excursions { get; set; }
        public string Other { get; set; }
    }
}
