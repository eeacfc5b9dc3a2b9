/*
 * Media kinds reported by Content subclasses. These labels use System.ComponentModel's
 * DescriptionAttribute, imported by the using directive, not the one in Core.Domain.Attributes.
 */
using System.ComponentModel;

namespace Core.Domain.Models
{
    public enum ContentMediaType
    {
        [Description("Video - Live")]
        LiveVideo,

        [Description("Radio")]
        LiveRadio,

        [Description("Ondemand - Video")]
        Video,

        [Description("Ondemand - Movie")]
        Movie,

        [Description("Ondemand - Tv Series")]
        TvSeries,

        [Description("Audio")]
        Audio
    }
}
