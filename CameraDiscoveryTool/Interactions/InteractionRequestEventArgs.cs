/*
 * Carries the IContext given to MyInteractionRequest.Kick to Raised handlers.
 */
using System;

namespace CameraDiscoveryTool.Interactions;

public class InteractionRequestEventArgs : EventArgs
{
    public InteractionRequestEventArgs(IContext? context) => Context = context;

    public IContext? Context { get; private set; }
}
