/*
 * Action that ends the search window, so that searching can start again.
 */
using Redux;

namespace CameraDiscoveryCore.Actions;

public class CanceledFindingCameraAction : IAction
{}
