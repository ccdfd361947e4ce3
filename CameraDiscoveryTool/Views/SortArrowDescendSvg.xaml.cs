/*
 * User control code-behind with no logic of its own; the constructor loads the XAML content
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace CameraDiscoveryTool.Views {
    /// <summary>
    /// SortArrowDescendSvg.xaml の相互作用ロジック
    /// </summary>
    public partial class SortArrowDescendSvg : UserControl {
        public SortArrowDescendSvg() {
            InitializeComponent();
        }
    }
}
