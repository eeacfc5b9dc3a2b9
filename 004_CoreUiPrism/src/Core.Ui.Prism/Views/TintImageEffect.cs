/*
 * Routing effect that carries a tint color and is resolved to the platform effect through its
 * string id.
 */
using Xamarin.Forms;

namespace Core.Ui.Prism.Views
{
    public class TintImageEffect : RoutingEffect
    {
        public TintImageEffect() : base("Core.Ui.Prism.TintImageEffect")
        {
        }

        public Color TintColor { get; set; }
    }
}
