/*
 * Two ad kinds, native and banner, with explicit numeric values 0 and 1.
 */
namespace Core.Ui.Prism.Business
{
    public enum ContentCollectionAdType
    {
        Native = 0,
        Banner = 1
    }
}
