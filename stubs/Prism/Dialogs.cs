// Stand-in for Prism (Prism.Services, Prism.Services.Dialogs): page dialogs (alerts, action sheets) and dialog views, shown on the text screen.
using System;
using System.Linq;
using System.Threading.Tasks;
using Prism.AppModel;
using Prism.Ioc;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.Services
{
    /// <summary>
    /// Prism's interface also has overloads that take a FlowDirection, and an action sheet built
    /// from IActionSheetButton objects; this stub has neither.
    /// </summary>
    public interface IPageDialogService
    {
        Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton);

        Task DisplayAlertAsync(string title, string message, string cancelButton);

        Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons);
    }

    public class PageDialogService : IPageDialogService
    {
        public async Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton)
        {
            var answer = await TextScreen.ShowAlert(title, message, acceptButton, cancelButton);
            return answer != null && answer == acceptButton;
        }

        public async Task DisplayAlertAsync(string title, string message, string cancelButton)
        {
            await TextScreen.ShowAlert(title, message, cancelButton);
        }

        public async Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons)
        {
            var buttons = (otherButtons ?? Array.Empty<string>()).Append(destroyButton).Append(cancelButton)
                .Where(b => b != null).ToArray();
            var answer = await TextScreen.ShowAlert(title, null, buttons);
            return answer ?? cancelButton;
        }
    }
}

namespace Prism.Services.Dialogs
{
    public interface IDialogAware
    {
        bool CanCloseDialog();

        void OnDialogClosed();

        void OnDialogOpened(IDialogParameters parameters);

        event Action<IDialogParameters> RequestClose;
    }

    public interface IDialogResult
    {
        Exception Exception { get; }

        IDialogParameters Parameters { get; }
    }

    internal class DialogResult : IDialogResult
    {
        public Exception Exception { get; set; }

        public IDialogParameters Parameters { get; set; }
    }

    public interface IDialogService
    {
        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback);
    }

    public static class IDialogServiceExtensions
    {
        public static void ShowDialog(this IDialogService dialogService, string name) =>
            dialogService.ShowDialog(name, null, null);

        public static void ShowDialog(this IDialogService dialogService, string name, IDialogParameters parameters) =>
            dialogService.ShowDialog(name, parameters, null);

        public static void ShowDialog(this IDialogService dialogService, string name, Action<IDialogResult> callback) =>
            dialogService.ShowDialog(name, null, callback);
    }

    public class DialogService : IDialogService
    {
        private readonly IContainerProvider _container;

        public DialogService(IContainerProvider container)
        {
            _container = container;
        }

        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
        {
            parameters ??= new DialogParameters();
            try
            {
                var view = (View)_container.Resolve(typeof(object), name);
                if (view.BindingContext == null)
                {
                    ViewModelLocationProvider.AutoWireViewModel(view);
                }
                var dialogAware = view.BindingContext as IDialogAware
                    ?? throw new InvalidOperationException($"The view model of dialog '{name}' must implement IDialogAware");
                if (dialogAware is IAutoInitialize)
                {
                    AutoInitializer.Fill(dialogAware, parameters);
                }

                Action<IDialogParameters> requestClose = null;
                requestClose = closeParameters =>
                {
                    if (!dialogAware.CanCloseDialog())
                    {
                        return;
                    }
                    dialogAware.RequestClose -= requestClose;
                    TextScreen.CloseOverlay(view);
                    dialogAware.OnDialogClosed();
                    callback?.Invoke(new DialogResult { Parameters = closeParameters ?? new DialogParameters() });
                };
                dialogAware.RequestClose += requestClose;
                dialogAware.OnDialogOpened(parameters);
                TextScreen.ShowOverlay(view, () => requestClose(new DialogParameters()));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"Prism dialog '{name}' failed: {e}");
                callback?.Invoke(new DialogResult { Exception = e, Parameters = new DialogParameters() });
            }
        }
    }

    /// <summary>
    /// Prism's DialogLayout also defines RelativeWidthRequest, RelativeHeightRequest and Mask; this
    /// stub keeps only these three properties.
    /// </summary>
    public static class DialogLayout
    {
        public static readonly BindableProperty CloseOnBackgroundTappedProperty =
            BindableProperty.CreateAttached("CloseOnBackgroundTapped", typeof(bool?), typeof(DialogLayout), null);

        public static readonly BindableProperty UseMaskProperty =
            BindableProperty.CreateAttached("UseMask", typeof(bool?), typeof(DialogLayout), null);

        public static readonly BindableProperty LayoutBoundsProperty =
            BindableProperty.CreateAttached("LayoutBounds", typeof(Rectangle), typeof(DialogLayout), default(Rectangle));
    }
}
