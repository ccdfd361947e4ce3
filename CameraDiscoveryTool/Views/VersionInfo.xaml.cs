/*
 * Code-behind for the version information view; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace CameraDiscoveryTool.Views;

/// <summary>
/// VersionInfo.xaml の相互作用ロジック
/// </summary>
public partial class VersionInfo : UserControl {
    public VersionInfo() {
        InitializeComponent();
    }
}
