/*
 * Code-behind whose constructor loads this user control's XAML through InitializeComponent and
 * adds no other logic.
 */
using System.Windows.Controls;

namespace CameraDiscoveryTool.Views {
    /// <summary>
    /// IpSettingSvg.xaml の相互作用ロジック
    /// </summary>
    public partial class IpSettingSvg : UserControl {
        public IpSettingSvg() {
            InitializeComponent();
        }
    }
}
