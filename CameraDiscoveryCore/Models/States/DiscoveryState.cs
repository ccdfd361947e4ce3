/*
 * Holds the discovery store's state: the found-camera list, which starts empty, and whether a new
 * search may start, which starts true.
 */
using System.Collections.Generic;

namespace CameraDiscoveryCore.Models.States;

public class DiscoveryState
{
    public DetectChanged<List<DiscoveredCameraInfo>> CameraInfoList { get; set; } =
        new DetectChanged<List<DiscoveredCameraInfo>> { Entity = new List<DiscoveredCameraInfo>() };

    public DetectChanged<bool> CanFind { get; set; } =
        new DetectChanged<bool> { Entity = true };
}
