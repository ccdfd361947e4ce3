/*
 * Action that ProcessMiddleware handles by opening Uri through the shell.
 */
using Redux;

using System;

namespace CameraDiscoveryTool.Actions;

public class StartingProcessRequestedAction : IAction
{
    public Uri Uri { get; set; } = null!;
}
