/*
 * Declares an interface with no members for implementers to provide.
 */
namespace Core.Ui.Prism.ViewModels
{
    public interface IVodDetailViewModel
    {
    }
}
