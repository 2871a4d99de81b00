/*
 * Extends the image URLs with two crop settings, one for the banner and one for the thumbnail,
 * each held as six integers in the nested type.
 */
namespace Selrerix.Hunt.Dto
{
    public class CropableImageDto : ImageV2Dto
    {
        public CropDetailsDto BannerCropDetails { get; set; }
        public CropDetailsDto ThumbnailCropDetails { get; set; }

        public class CropDetailsDto
        {
            public int X1 { get; set; }
            public int Y1 { get; set; }
            public int X2 { get; set; }
            public int Y2 { get; set; }
            public int XUnits { get; set; }
            public int YUnits { get; set; }
        }
    }
}
