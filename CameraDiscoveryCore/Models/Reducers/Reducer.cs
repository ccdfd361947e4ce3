/*
 * Turns each dispatched action into a new DiscoveryState by reducing the camera list and the
 * search flag separately. A search request empties the list and blocks further searches. Each
 * success action adds a camera or merges it by MAC address, and cancellation lets searching start
 * again.
 */
using System.Collections.Generic;
using System.Linq;
using Redux;
using CameraDiscoveryCore.Actions;
using CameraDiscoveryCore.Models.States;
 
namespace CameraDiscoveryCore.Models.Reducers;

public sealed class Reducer
{
    public DiscoveryState Reduce(DiscoveryState state, IAction action)
    {
        return new DiscoveryState
        {
            CameraInfoList = ReduceCameraInfoList(state.CameraInfoList, action),
            CanFind = ReduceCanFind(state.CanFind, action)
        };
    }

    /// <summary>
    /// Serialises the in-place Add and Clear on the list instance that successive states carry
    /// forward.
    /// </summary>
    private readonly object _cameraInfoListLock = new();

    private DetectChanged<List<DiscoveredCameraInfo>> ReduceCameraInfoList(
        DetectChanged<List<DiscoveredCameraInfo>> state,
        IAction action
    )
    {
        return action switch
        {
            FindCameraSuccessAction findCameraSuccessAction => AppendCamera(
                state,
                findCameraSuccessAction
            ),

            FindCameraRequestAction => state.Changed(
                ClearStateEntity(state.Entity),
                ChangeType.Initial
            ),

            _ => state.Unchanged()
        };
    }

    /// <summary>
    /// A MAC already in the list yields a new list with that entry merged, marked ValueChanged.
    /// Otherwise the camera is appended to the existing list, which is returned as Increased.
    /// Example: three sightings of one MAC give a single entry.
    /// </summary>
    private DetectChanged<List<DiscoveredCameraInfo>> AppendCamera(
        DetectChanged<List<DiscoveredCameraInfo>> current,
        FindCameraSuccessAction action
    )
    {
        lock (_cameraInfoListLock)
        {
            if (current.Entity.Any(
                c => c.MacAddress == action.Camera.MacAddress
            ))
            {
                return current.Changed(
                    current.Entity.Select(c =>
                        c.MacAddress == action.Camera.MacAddress
                            ? c.CreateMergedInstance(action.Camera)
                            : c
                    ).ToList()
                );
            }

            current.Entity.Add(action.Camera);

            return current.Changed(
                current.Entity,
                ChangeType.Increased
            );
        }
    }

    /// <summary>
    /// Clears in place, so the new state's list is the same instance as before, now empty.
    /// </summary>
    private List<DiscoveredCameraInfo> ClearStateEntity(List<DiscoveredCameraInfo> entity)
    {
        lock (_cameraInfoListLock)
        {
            entity.Clear();
        }

        return entity;
    }

    private DetectChanged<bool> ReduceCanFind(
        DetectChanged<bool> current,
        IAction action
    )
    {
        return action switch
        {
            FindCameraRequestAction => current.Changed(
                false
            ),

            CanceledFindingCameraAction => current.Changed(
                true
            ),

            _ => current.Unchanged()
        };
    }
}
