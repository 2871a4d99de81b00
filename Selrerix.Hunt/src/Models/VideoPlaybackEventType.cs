/*
 * Four video playback events: started, paused, ended, canceled.
 */
namespace Selrerix.Hunt.Models;

public enum VideoPlaybackEventType
{
    Started,
    Paused,
    Ended,
    Canceled
}
