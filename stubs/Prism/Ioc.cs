/*
 * Stand-in for Prism's container abstractions and its DryIoc container (Prism.DryIoc and DryIoc
 * are not served by the registry here). Construction is handed on to
 * Microsoft.Extensions.DependencyInjection: registered instances are returned as they are, and
 * unregistered concrete types are built with their constructor arguments resolved.
 */
using Microsoft.Extensions.DependencyInjection;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;

namespace Prism.Ioc;

public interface IContainerRegistry
{
    void RegisterInstance<TInterface>(TInterface instance) where TInterface : class;

    void RegisterDialog<TView, TViewModel>(string name) where TViewModel : IDialogAware;
}

public interface IContainerProvider
{
    object Resolve(Type type);

    T Resolve<T>() => (T)Resolve(typeof(T));
}

public class ContainerExtension : IContainerRegistry, IContainerProvider
{
    private readonly ServiceCollection _services = new();
    private ServiceProvider? _provider;

    /// <summary>
    /// The view and view model registered under each dialog name.
    /// </summary>
    internal Dictionary<string, (Type View, Type ViewModel)> Dialogs { get; } = new();

    public void RegisterInstance<TInterface>(TInterface instance) where TInterface : class
        => _services.AddSingleton(instance);

    public void RegisterDialog<TView, TViewModel>(string name) where TViewModel : IDialogAware
        => Dialogs[name] = (typeof(TView), typeof(TViewModel));

    /// <summary>
    /// The registrations are fixed by the first call.
    /// </summary>
    public object Resolve(Type type)
    {
        _provider ??= _services.BuildServiceProvider();
        return _provider.GetService(type) ?? ActivatorUtilities.CreateInstance(_provider, type);
    }
}
