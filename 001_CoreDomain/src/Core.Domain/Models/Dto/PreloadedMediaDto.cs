/*
 * Defines the data shapes for resolving media content. A response is either a protocol response
 * carrying HTTP requests for the client to make, or a play-media response carrying the playable
 * URL, headers and cast details. The client answers a protocol response with
 * ProtocolMediaClientPayloadDto, whose ProtoResponseDto entries carry the same Url and
 * CorrelationData fields that ProtoRequestDto has.
 */
using System.Collections.Generic;
using Core.Domain.Attributes;

namespace Core.Domain.Models.Dto
{
    [Preserve(AllMembers = true)]
    class ThirdPartyResponseDto
    {
        public string url { get; set; }
        public string contentId { get; set; }
        public string response { get; set; }
        public string correlationData { get; set; }
    }

    public class BaseMediaResponseDto
    {
        public string ContentId { get; set; }
        public string Type { get; set; }
    }

    public class ProtocolMediaResponseDto : BaseMediaResponseDto
    {
        /// <summary>
        /// Fixes the Type discriminator to "protocol". It stays settable, so a deserializer using
        /// this constructor would overwrite it with the incoming value.
        /// </summary>
        public ProtocolMediaResponseDto()
        {
            Type = "protocol";
        }

        public string Source { get; set; }
        public IEnumerable<ProtoRequestDto> HttpRequests { get; set; }
    }

    public class PlayMediaResponseDto : BaseMediaResponseDto
    {
        /// <summary>
        /// Sets the Type discriminator to "play_media", following the same pattern as the protocol
        /// response.
        /// </summary>
        public PlayMediaResponseDto()
        {
            Type = "play_media";
        }

        public long Exp { get; set; }

        public string PlayerUserAgent { get; set; }
        /// <summary>
        /// Null unless assigned, so readers must check before enumerating.
        /// </summary>
        public IDictionary<string, string> RequestHeaders { get; set; }
        public string MediaUrl { get; set; }
        public string MimeType { get; set; }
        public string CastMediaUrl { get; set; }
        public string AdTag { get; set; }
        public bool CastSupported { get; set; }
        public bool Monetize { get; set; }
        public string WebUrl { get; set; }
    }

    public class ProtocolMediaClientPayloadDto
    {
        public string Source { get; set; }
        public IEnumerable<ProtoResponseDto> HttpResponses { get; set; }
    }

    public class ProtoRequestDto
    {
        public string Url { get; set; }
        public string Method { get; set; }
        public string ClientCert { get; set; }
        /// <summary>
        /// Form and Req are ordered key/value pair lists, so duplicate keys are allowed, which a
        /// dictionary would not permit.
        /// </summary>
        public IEnumerable<KeyValueDto> Form { get; set; }
        public IEnumerable<KeyValueDto> Req { get; set; }
        public string CorrelationData { get; set; }
        public long Exp { get; set; }
        public bool IsPlayMedia { get; set; }
    }

    public class ProtoResponseDto
    {
        public string Url { get; set; }
        public string Payload { get; set; }
        public string CorrelationData { get; set; }
    }

    public class KeyValueDto
    {
        public string K { get; set; }
        public string V { get; set; }
    }
}
