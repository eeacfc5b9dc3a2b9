/*
 * Ad control kinds, including NoAd, which AdItemDto uses by default, and two ad sizes.
 */
namespace Core.Ui.Prism.Views.Controls
{
    public enum AdControlType
    {
        Banner,
        Native,
        NoAd,
    }

    public enum AdSize
    {
        Banner,
        Medium
    }
}
