/*
 * Action that starts a camera search; DiscoveryMiddleware runs the mDNS session on it.
 */
using Redux;

namespace CameraDiscoveryCore.Actions;

public class FindCameraRequestAction : IAction
{}
