/*
 * Optional destination, animal and outfitter id for choosing a video tag.
 */
namespace Selrerix.Hunt.Models
{
	public class SelectVideoTagRequest
	{
		public SelectVideoTagRequest()
		{
		}

		public string Destination { get; set; }

		public string Animal { get; set; }

		public int? OutfitterId { get; set; }
	}
}
