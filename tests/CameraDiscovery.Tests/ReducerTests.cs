using CameraDiscoveryCore.Actions;
using CameraDiscoveryCore.Models.Reducers;
using CameraDiscoveryCore.Models.States;
using Redux;
using Xunit;

namespace CameraDiscovery.Tests;

public class ReducerTests
{
    [Fact]
    public void RequestClearsSightingsMergeByMacAndCancelAllowsSearching()
    {
        var store = new Store<DiscoveryState>(new Reducer().Reduce, new DiscoveryState());
        store.Dispatch(new FindCameraSuccessAction { Camera = new DiscoveredCameraInfo { MacAddress = "00-00-00-00-00-09" } });

        store.Dispatch(new FindCameraRequestAction());
        Assert.Empty(store.GetState().CameraInfoList.Entity);
        Assert.Equal(ChangeType.Initial, store.GetState().CameraInfoList.ChangeType);
        Assert.False(store.GetState().CanFind.Entity);

        const string mac = "00-1A-2B-3C-4D-5E";
        store.Dispatch(new FindCameraSuccessAction { Camera = new DiscoveredCameraInfo { MacAddress = mac, ModelName = "Model-A", Ipv4Address = "192.0.2.10", IsIpv4Enabled = true } });
        Assert.Equal(ChangeType.Increased, store.GetState().CameraInfoList.ChangeType);
        store.Dispatch(new FindCameraSuccessAction { Camera = new DiscoveredCameraInfo { MacAddress = mac, Ipv6Address = "2001:db8::10", IsIpv6HttpsEnabled = true } });
        Assert.Equal(ChangeType.ValueChanged, store.GetState().CameraInfoList.ChangeType);
        store.Dispatch(new FindCameraSuccessAction { Camera = new DiscoveredCameraInfo { MacAddress = mac, AutoIpAddress = "169.254.0.10", IsAutoIpEnabled = true } });
        store.Dispatch(new FindCameraSuccessAction { Camera = new DiscoveredCameraInfo { MacAddress = "00-1A-2B-3C-4D-5F" } });

        var cameras = store.GetState().CameraInfoList.Entity;
        Assert.Equal(2, cameras.Count);
        var camera = cameras.Single(c => c.MacAddress == mac);
        Assert.Equal(("Model-A", "192.0.2.10", "2001:db8::10", "169.254.0.10"), (camera.ModelName, camera.Ipv4Address, camera.Ipv6Address, camera.AutoIpAddress));
        Assert.True(camera.IsIpv4Enabled && camera.IsIpv6HttpsEnabled && camera.IsAutoIpEnabled);
        Assert.False(camera.IsIpv4HttpsEnabled || camera.IsIpv6Enabled || camera.IsAutoIpHttpsEnabled);
        Assert.False(store.GetState().CanFind.IsChanged);

        store.Dispatch(new FindCameraRequestAction());
        store.Dispatch(new CanceledFindingCameraAction());
        Assert.True(store.GetState().CanFind.Entity);
        Assert.False(store.GetState().CameraInfoList.IsChanged);
    }
}
