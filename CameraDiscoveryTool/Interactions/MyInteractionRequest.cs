/*
 * Kick wraps the context in InteractionRequestEventArgs and raises Raised; with no subscribers,
 * nothing happens.
 */
using System;

namespace CameraDiscoveryTool.Interactions;

public class MyInteractionRequest
{
    public event EventHandler? Raised;

    public void Kick(IContext? context = null) => Raised?.Invoke(this, new InteractionRequestEventArgs(context));
}
