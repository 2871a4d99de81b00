/*
 * Partner quote section: title, statement and the speaker's photo URL, name and position.
 */
namespace Selrerix.Hunt.Dto.LandingPages;

public class PartnerSpeechDto
{
    public string Title { get; set; }

    public string Statement { get; set; }

    public string SpeakerPhotoUrl { get; set; }
    
    public string SpeakerName { get; set; }
    
    public string SpeakerPosition { get; set; }
}
