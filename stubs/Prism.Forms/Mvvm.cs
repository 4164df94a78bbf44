// Stand-in for Prism.Forms (not served by this registry): Prism.Mvvm, the view model base and the
// autowiring of a view to its view model.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutowireViewModelProperty =
            BindableProperty.CreateAttached("AutowireViewModel", typeof(bool), typeof(ViewModelLocator), false,
                propertyChanged: (view, oldValue, newValue) =>
                {
                    if ((bool)newValue)
                        ViewModelLocationProvider.AutoWireViewModelChanged(view, (v, viewModel) => ((BindableObject)v).BindingContext = viewModel);
                });

        /// <summary>XAML sets an attached property through its getter and setter pair.</summary>
        public static bool GetAutowireViewModel(BindableObject view) => (bool)view.GetValue(AutowireViewModelProperty);

        public static void SetAutowireViewModel(BindableObject view, bool value) => view.SetValue(AutowireViewModelProperty, value);
    }

    /// <summary>
    /// Finds the view model of a view: the registered mapping, else X.Views.Y.Page gives
    /// X.ViewModels.Y.PageViewModel. The factory (set by the application) builds it.
    /// </summary>
    public static class ViewModelLocationProvider
    {
        private static readonly Dictionary<Type, Type> Mappings = new Dictionary<Type, Type>();
        private static Func<object, Type, object> _defaultViewModelFactory = (view, type) => Activator.CreateInstance(type);

        public static void SetDefaultViewModelFactory(Func<object, Type, object> factory) => _defaultViewModelFactory = factory;

        public static void Register(Type viewType, Type viewModelType) => Mappings[viewType] = viewModelType;

        public static void AutoWireViewModelChanged(object view, Action<object, object> setDataContextCallback)
        {
            if (!Mappings.TryGetValue(view.GetType(), out Type viewModelType))
                viewModelType = view.GetType().Assembly.GetType(view.GetType().FullName.Replace(".Views.", ".ViewModels.") + "ViewModel");
            if (viewModelType != null)
                setDataContextCallback(view, _defaultViewModelFactory(view, viewModelType));
        }
    }
}
