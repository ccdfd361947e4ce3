/*
 * User control code-behind that calls InitializeComponent to build its XAML content and does
 * nothing else.
 */
using System.Windows.Controls;

namespace CameraDiscoveryTool.Views {
    /// <summary>
    /// ScrollUpSvg.xaml の相互作用ロジック
    /// </summary>
    public partial class ScrollUpSvg : UserControl {
        public ScrollUpSvg() {
            InitializeComponent();
        }
    }
}
