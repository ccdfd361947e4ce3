/*
 * Code-behind for this arrow user control; its constructor only calls InitializeComponent to load
 * the XAML.
 */
using System.Windows.Controls;

namespace CameraDiscoveryTool.Views {
    /// <summary>
    /// SortArrowAscendSvg.xaml の相互作用ロジック
    /// </summary>
    public partial class SortArrowAscendSvg : UserControl {
        public SortArrowAscendSvg() {
            InitializeComponent();
        }
    }
}
