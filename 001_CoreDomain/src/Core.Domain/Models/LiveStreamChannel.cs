/*
 * Concrete Content kinds under an empty PlayableContent base, each differing only in the
 * ContentMediaType it returns. LiveStreamChannel reports LiveVideo, and Movie and TvSeries have no
 * subclass in this file.
 */
namespace Core.Domain.Models
{
    public abstract class PlayableContent : Content
    {
    }

    public class LiveStreamChannel : PlayableContent
    {
        public override ContentMediaType ContentMediaType => ContentMediaType.LiveVideo;
    }

    public class LiveRadio : PlayableContent
    {
        public override ContentMediaType ContentMediaType => ContentMediaType.LiveRadio;
    }

    public class OndemandVideo : PlayableContent
    {
        public override ContentMediaType ContentMediaType => ContentMediaType.Video;
    }

    public class OndemandAudio : PlayableContent
    {
        public override ContentMediaType ContentMediaType => ContentMediaType.Audio;
    }
}
