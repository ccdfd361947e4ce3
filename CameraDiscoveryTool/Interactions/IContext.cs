/*
 * What MyInteractionRequest.Kick hands to Raised handlers; a request with nothing to say passes none.
 */
namespace CameraDiscoveryTool.Interactions;

public interface IContext
{}
