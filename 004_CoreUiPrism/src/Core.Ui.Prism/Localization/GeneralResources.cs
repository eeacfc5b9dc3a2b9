/*
 * Holds the shared "Overview" label as a public, non-readonly static string.
 */
namespace Core.Ui.Prism.Localization
{
    public class GeneralResources
    {
        public static string Overview = "Overview";
    }
}
