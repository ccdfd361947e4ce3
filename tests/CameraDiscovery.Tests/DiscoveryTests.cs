using System.Net;
using System.Reflection;
using CameraDiscoveryCore.Actions;
using CameraDiscoveryCore.Models.Middlewares;
using CameraDiscoveryCore.Models.Reducers;
using CameraDiscoveryCore.Models.States;
using Redux;
using Xunit;
using Camera = CameraStandIn.CameraStandIn;

namespace CameraDiscovery.Tests;

/// <summary>
/// Runs in a network namespace with loopback only (see README): stand-in cameras advertise
/// loopback and link-local 169.254.10.1 addresses, and the discovery probes them there.
/// </summary>
public class DiscoveryTests
{
    private static readonly string Vendor = (string)typeof(DiscoveryMiddleware)
        .GetField("IdentifierTarget", BindingFlags.NonPublic | BindingFlags.Static)!.GetValue(null)!;

    private static readonly IPAddress[] Loopback4 = [IPAddress.Loopback];

    private static Camera Start(string txt, params IPAddress[] addresses)
        => new(txt.Split(' ').ToDictionary(t => t.Split('=')[0], t => t.Split('=').ElementAtOrDefault(1)), addresses);

    [Fact]
    public async Task FindsTargetCamerasAndProbesTheirAddresses()
    {
        // Each probe blocks a pool thread until its answer comes; on two cores the pool grows too
        // slowly for six cameras to be probed within the window, as a desktop's larger pool does.
        ThreadPool.SetMinThreads(16, 16);
        using var ptz = Start($"macaddress=00:1a:2b:3c:4d:01 model=Model-A vender={Vendor} ser=S1 device=camera type=ptz http_port=8081",
            IPAddress.Loopback, IPAddress.IPv6Loopback, IPAddress.Parse("169.254.10.1"));
        // Model-B also advertises a flag-only TXT string, "type" with no '='.
        using var httpsDown = Start($"macaddress=001A2B3C4D02 model=Model-B vender={Vendor} ser=S2 https_port=8443 http_port=8082 type", Loopback4);
        using var otherVendor = Start("macaddress=00:1a:2b:3c:4d:03 model=Model-C vender=other http_port=8083", Loopback4);
        using var noMac = Start($"model=Model-D vender={Vendor} http_port=8084", Loopback4);
        using var controller = Start($"macaddress=00:1a:2b:3c:4d:05 model=Model-E vender={Vendor} device=controller http_port=8085", Loopback4);
        using var noPort = Start($"macaddress=00:1a:2b:3c:4d:06 model=Model-F vender={Vendor}", Loopback4);
        using var noAddress = Start($"macaddress=00:1a:2b:3c:4d:07 model=Model-G vender={Vendor} http_port=8087");

        // As on the tool's UI thread, the middleware posts probe results to the context current
        // where it is made.
        SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
        var store = new Store<DiscoveryState>(new Reducer().Reduce, new DiscoveryState(), new DiscoveryMiddleware().DiscoveryCamera);
        store.Dispatch(new FindCameraRequestAction());
        Assert.False(store.GetState().CanFind.Entity);
        for (var waited = 0; !store.GetState().CanFind.Entity && waited < 15000; waited += 100)
        {
            await Task.Delay(100);
        }
        Assert.True(store.GetState().CanFind.Entity);

        var cameras = store.GetState().CameraInfoList.Entity.ToDictionary(c => c.ModelName);
        Assert.Equal(["Model-A", "Model-B", "Model-E", "Model-F", "Model-G"], cameras.Keys.Order());

        var found = cameras["Model-A"];
        Assert.Equal(("00-1a-2b-3c-4d-01", "S1", Device.Camera, CameraType.Ptz), (found.MacAddress, found.SerialNumber, found.Device, found.CameraType));
        Assert.Equal(("127.0.0.1", "::1", "169.254.10.1", 8081u), (found.Ipv4Address, found.Ipv6Address, found.AutoIpAddress, found.HttpPort));
        Assert.True(found.IsIpv4Enabled && found.IsIpv6Enabled && found.IsAutoIpEnabled);
        Assert.False(found.IsIpv4HttpsEnabled || found.IsIpv6HttpsEnabled || found.IsAutoIpHttpsEnabled);

        found = cameras["Model-B"];
        Assert.Equal(("00-1A-2B-3C-4D-02", 8443u, 8082u), (found.MacAddress, found.HttpsPort, found.HttpPort));
        Assert.False(found.IsIpv4HttpsEnabled);
        Assert.True(found.IsIpv4Enabled);
        Assert.Equal("", found.Ipv6Address);

        Assert.False(cameras["Model-E"].IsIpv4Enabled);
        Assert.Equal(Device.Controller, cameras["Model-E"].Device);
        Assert.Null(cameras["Model-F"].HttpPort);
        Assert.True(cameras["Model-F"].IsIpv4Enabled);
        Assert.Equal(("", false), (cameras["Model-G"].Ipv4Address, cameras["Model-G"].IsIpv4Enabled));
    }
}
