/*
 * Advertising networks, each labelled with a short code through Core.Domain's Description that
 * GetDescription returns; for example, Dfp gives "dfp".
 */
using Core.Domain.Attributes;

namespace Core.Domain.Models
{
    public enum AdSource
    {
        [Description("fb")]
        Facebook,
        [Description("adf")]
        AdFalcon,
        [Description("smaato")]
        Smaato,
        [Description("admob")]
        Admob,
        [Description("revmob")]
        Revmob,
        [Description("dfp")]
        Dfp
    }
}
