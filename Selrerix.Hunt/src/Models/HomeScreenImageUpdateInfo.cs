/*
 * Records when the home screen image last changed and the index of the current image.
 */
namespace Selrerix.Hunt.Models;

public class HomeScreenImageUpdateInfo
{
    public DateTime UpdateDate { get; set; }
    public int CurrentIndex { get; set; }
}
