// Stand-in for Prism (Prism.Mvvm): BindableBase, the view-model naming convention and ViewModelLocator.AutowireViewModel.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Prism.Ioc;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            storage = value;
            // Raises the event directly, with no overridable hook; Prism's BindableBase routes it
            // through RaisePropertyChanged and the virtual OnPropertyChanged, which derived
            // classes may override.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }

    public static class ViewModelLocationProvider
    {
        private static readonly Dictionary<Type, Type> _registered = new Dictionary<Type, Type>();

        public static void Register(Type viewType, Type viewModelType)
        {
            lock (_registered)
            {
                _registered[viewType] = viewModelType;
            }
        }

        // Registered view model, else Prism's convention: Ns.Views[.Sub].XPage -> Ns.ViewModels[.Sub].XPageViewModel.
        public static Type GetViewModelType(Type viewType)
        {
            lock (_registered)
            {
                if (_registered.TryGetValue(viewType, out var registered))
                {
                    return registered;
                }
            }
            var name = viewType.FullName?.Replace(".Views.", ".ViewModels.");
            var suffix = name != null && name.EndsWith("View", StringComparison.Ordinal) ? "Model" : "ViewModel";
            return name == null ? null : viewType.Assembly.GetType(name + suffix);
        }

        public static void AutoWireViewModel(BindableObject view)
        {
            var viewModelType = GetViewModelType(view.GetType());
            if (viewModelType != null)
            {
                view.BindingContext = ContainerLocator.Container.Resolve(viewModelType);
            }
        }
    }

    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutowireViewModelProperty =
            BindableProperty.CreateAttached("AutowireViewModel", typeof(bool?), typeof(ViewModelLocator), null,
                propertyChanged: OnAutowireViewModelChanged);

        public static bool? GetAutowireViewModel(BindableObject bindable) => (bool?)bindable.GetValue(AutowireViewModelProperty);

        private static void OnAutowireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if ((bool?)newValue == true && bindable.BindingContext == null)
            {
                ViewModelLocationProvider.AutoWireViewModel(bindable);
            }
        }
    }
}
