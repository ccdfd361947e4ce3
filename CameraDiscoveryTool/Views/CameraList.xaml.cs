/*
 * Code-behind for the camera list user control; its constructor only loads the XAML content.
 */
using System.Windows.Controls;

namespace CameraDiscoveryTool.Views {
    /// <summary>
    /// CameraList.xaml の相互作用ロジック
    /// </summary>
    public partial class CameraList : UserControl {
        public CameraList() {
            InitializeComponent();
        }
    }
}
