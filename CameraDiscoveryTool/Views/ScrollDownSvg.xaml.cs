/*
 * Code-behind for this icon user control; construction just loads the XAML markup, with no logic.
 */
using System.Windows.Controls;

namespace CameraDiscoveryTool.Views {
    /// <summary>
    /// ScrollDownSvg.xaml の相互作用ロジック
    /// </summary>
    public partial class ScrollDownSvg : UserControl {
        public ScrollDownSvg() {
            InitializeComponent();
        }
    }
}
