/*
 * Action that carries one camera found by the discovery to the reducer.
 */
using CameraDiscoveryCore.Models.States;
using Redux;

namespace CameraDiscoveryCore.Actions;

public class FindCameraSuccessAction : IAction
{
    public DiscoveredCameraInfo Camera { get; set; } = null!;
}
