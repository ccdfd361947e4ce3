/*
 * Stand-in for Prism's MVVM parts (Prism.Core and Prism.Wpf are not served by the registry here):
 * BindableBase, and ViewModelLocator.AutoWireViewModel, which sets a view's DataContext to the
 * container-built view model named by convention (….Views.X -> ….ViewModels.XViewModel).
 */
using Prism.DryIoc;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Mvvm")]
[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.DryIoc")]

namespace Prism.Mvvm;

public abstract class BindableBase : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Stores the value and raises PropertyChanged only when it differs from the stored one.
    /// </summary>
    protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string? propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(storage, value))
        {
            return false;
        }
        storage = value;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        return true;
    }
}

public static class ViewModelLocator
{
    public static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached(
        "AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), new PropertyMetadata(false, OnAutoWireViewModelChanged));

    public static void SetAutoWireViewModel(DependencyObject obj, bool value) => obj.SetValue(AutoWireViewModelProperty, value);

    private static void OnAutoWireViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if ((bool)e.NewValue && d is FrameworkElement view)
        {
            var viewType = view.GetType();
            var viewModelType = viewType.Assembly.GetType(viewType.FullName!.Replace(".Views.", ".ViewModels.") + "ViewModel", true)!;
            view.DataContext = ((PrismApplication)Application.Current).Container.Resolve(viewModelType);
        }
    }
}
