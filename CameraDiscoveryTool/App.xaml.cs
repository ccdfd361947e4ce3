/*
 * Starts the Prism application on DryIoc and resolves MainWindow from the container to use as the
 * shell window. It registers the discovery store, the application store and the VersionInfo
 * dialog; both stores are made here, on the UI thread, so that the discovery middleware captures
 * its SynchronizationContext.
 */
using CameraDiscoveryCore.Models.Middlewares;
using CameraDiscoveryCore.Models.States;
using CameraDiscoveryTool.Interactions;
using CameraDiscoveryTool.Models.Middlewares;
using CameraDiscoveryTool.Models.States;
using CameraDiscoveryTool.ViewModels;
using CameraDiscoveryTool.Views;
using Microsoft.Xaml.Behaviors;
using Prism.DryIoc;
using Prism.Ioc;
using Redux;
using System.Windows;

namespace CameraDiscoveryTool;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : PrismApplication {
    protected override Window CreateShell() {
        return Container.Resolve<MainWindow>();
    }

    protected override void RegisterTypes(IContainerRegistry containerRegistry) {
        containerRegistry.RegisterInstance<IStore<DiscoveryState>>(new Store<DiscoveryState>(
            new CameraDiscoveryCore.Models.Reducers.Reducer().Reduce,
            new DiscoveryState(),
            new DiscoveryMiddleware().DiscoveryCamera
        ));
        containerRegistry.RegisterInstance<IStore<ApplicationState>>(new Store<ApplicationState>(
            new Models.Reducers.Reducer().Reduce,
            new ApplicationState(),
            ProcessMiddleware.StartProcess
        ));
        containerRegistry.RegisterDialog<VersionInfo, VersionInfoViewModel>("VersionInfo");
    }
}
