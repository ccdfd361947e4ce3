/*
 * Store state type; it has no members and holds nothing.
 */
namespace CameraDiscoveryTool.Models.States;

public class ApplicationState
{}
