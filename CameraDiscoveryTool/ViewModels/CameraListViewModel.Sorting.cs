/*
 * Orders the camera table by the column that a sort request names, in the requested direction.
 * IPv4 and link-local addresses are compared as numbers; the other columns as text.
 */
using CameraDiscoveryTool.Interactions;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace CameraDiscoveryTool.ViewModels;

public partial class CameraListViewModel {
    /// <summary>
    /// Returns a new collection; the one given is left as it is.
    /// </summary>
    private ObservableCollection<ObservableCameraInfo> SortCameraInfoList(ListSortInfomation sortInfo, ObservableCollection<ObservableCameraInfo> cameraInfoList) {
        var isAscending = sortInfo.SortDirection == ListSortDirection.Ascending;
        OrderDelegate order = isAscending ? cameraInfoList.OrderBy : cameraInfoList.OrderByDescending;
        OrderComparerDelegate orderWithComparer = isAscending ? cameraInfoList.OrderBy : cameraInfoList.OrderByDescending;
        IEnumerable<ObservableCameraInfo> sorted = sortInfo.SortPath switch {
            SortMemberPath.MacAddress => order(c => c.MacAddress),
            SortMemberPath.Ipv4Address => orderWithComparer(c => c.Ipv4Address, _ipV4Comparer),
            SortMemberPath.Ipv6Address => order(c => c.Ipv6Address),
            SortMemberPath.AutoIpAddress => orderWithComparer(c => c.AutoIpAddress, _ipV4Comparer),
            SortMemberPath.ModelName => order(c => c.ModelName),
            SortMemberPath.SerialNo => order(c => c.SerialNumber),
            _ => cameraInfoList
        };
        return new ObservableCollection<ObservableCameraInfo>(sorted);
    }
}
