/*
 * Returns the current state for every action, so state never changes.
 */
using CameraDiscoveryTool.Models.States;

using Redux;

namespace CameraDiscoveryTool.Models.Reducers;

public class Reducer
{
    public ApplicationState Reduce(ApplicationState current, IAction action)
        => current;
}
