using Microsoft.Xaml.Behaviors;

using System.Windows;

namespace CameraDiscoveryTool.Interactions;

/// <summary>
/// 実行させるとウィンドウを閉じるビヘイビア
/// </summary>
public class CloseWindowAction : TriggerAction<Window>
{
    /// <summary>
    /// ウィンドウを閉じる
    /// </summary>
    /// <param name="parameter">イベントの引数</param>
    protected override void Invoke(object? parameter) => AssociatedObject.Close();
}
