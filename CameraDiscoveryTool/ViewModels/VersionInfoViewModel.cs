/*
 * Backs the about dialog through Prism's dialog service. The title comes from the localized
 * aboutApplication resource, and VersionText is the running assembly's version as
 * major.minor.build.revision. Closing is always allowed, and the open and close hooks do nothing.
 */
using CameraDiscoveryTool.Properties;

using Prism.Mvvm;
using Prism.Services.Dialogs;

using System;
using System.Reflection;

namespace CameraDiscoveryTool.ViewModels;

public class VersionInfoViewModel : BindableBase, IDialogAware
{
    public string Title => Resources.aboutApplication;

    public string VersionText => Assembly.GetExecutingAssembly().GetName().Version!.ToString();

    public void OnDialogClosed()
    {
    }

    /// <summary>
    /// クローズ判断用
    /// </summary>
    public bool CanCloseDialog() => true;

    public void OnDialogOpened(IDialogParameters parameters)
    {
    }

    /// <summary>
    /// クローズ要求
    /// </summary>
    public event Action<IDialogResult> RequestClose;
}
