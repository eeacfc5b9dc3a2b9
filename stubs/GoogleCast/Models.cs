// Stand-in for GoogleCast.Models: receiver status, media information, metadata and images.
using System.Collections.Generic;

namespace GoogleCast.Models
{
    public class Image
    {
        public string Url { get; set; }

        public int? Width { get; set; }

        public int? Height { get; set; }
    }
}

namespace GoogleCast.Models.Receiver
{
    public class Application
    {
        public string AppId { get; set; }
    }

    public class ReceiverStatus
    {
        public IEnumerable<Application> Applications { get; set; }
    }
}

namespace GoogleCast.Models.Media
{
    public class GenericMediaMetadata
    {
        public string Title { get; set; }

        public Image[] Images { get; set; }
    }

    public class MediaInformation
    {
        public string ContentId { get; set; }

        public string ContentType { get; set; }

        public GenericMediaMetadata Metadata { get; set; }
    }

    public class MediaStatus
    {
        public string PlayerState { get; set; }

        public MediaInformation Media { get; set; }
    }
}
