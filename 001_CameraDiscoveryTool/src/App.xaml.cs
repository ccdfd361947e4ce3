/*
 * Starts the Prism application on DryIoc and resolves MainWindow from the container to use as the
 * shell window.
 */
using CameraDiscoveryTool.Interactions;
using CameraDiscoveryTool.Views;
using Microsoft.Xaml.Behaviors;
using Prism.DryIoc;
using Prism.Ioc;
using System.Windows;

namespace CameraDiscoveryTool;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : PrismApplication {
    protected override Window CreateShell() {
        return Container.Resolve<MainWindow>();
    }
}
