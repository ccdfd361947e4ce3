/*
 * Stand-in for Prism.DryIoc's PrismApplication (not served by the registry here). On startup it
 * registers the dialog service, lets the application register its types, then creates the shell,
 * makes it the main window and shows it.
 */
using Prism.Ioc;
using Prism.Services.Dialogs;
using System.Windows;

namespace Prism.DryIoc;

public abstract class PrismApplication : Application
{
    private readonly ContainerExtension _container = new();

    public IContainerProvider Container => _container;

    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);
        _container.RegisterInstance<IDialogService>(new DialogService(_container));
        RegisterTypes(_container);
        MainWindow = CreateShell();
        MainWindow.Show();
    }

    protected abstract Window CreateShell();

    protected abstract void RegisterTypes(IContainerRegistry containerRegistry);
}
