/*
 * Main window code-behind; the constructor only builds the XAML-defined window.
 */
using CameraDiscoveryTool.ViewModels;
using System.Windows;

namespace CameraDiscoveryTool.Views;

/// <summary>
/// MainWindow.xaml の相互作用ロジック
/// </summary>
public partial class MainWindow : Window {
    public MainWindow() {
        InitializeComponent();
    }
}
