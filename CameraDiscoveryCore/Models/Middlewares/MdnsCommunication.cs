/*
 * One mDNS session over Makaretu's MulticastService and ServiceDiscovery. Its events pass on the
 * service's interface-discovered and answer-received events and the discovery's
 * service-discovered event; Dispose stops and releases both.
 */
using System;
using Makaretu.Dns;

namespace CameraDiscoveryCore.Models.Middlewares;

public sealed class MdnsCommunication : IMdnsCommunication, IDisposable
{
    private readonly MulticastService _mdns = new();

    private readonly ServiceDiscovery _sd;

    public MdnsCommunication()
    {
        _sd = new ServiceDiscovery(_mdns);
    }

    public event EventHandler<NetworkInterfaceEventArgs> MdnsNetworkInterfaceDiscoveredEvent
    {
        add => _mdns.NetworkInterfaceDiscovered += value;
        remove => _mdns.NetworkInterfaceDiscovered -= value;
    }

    public event EventHandler<DomainName> SdServiceDiscoveredEvent
    {
        add => _sd.ServiceDiscovered += value;
        remove => _sd.ServiceDiscovered -= value;
    }

    public event EventHandler<MessageEventArgs> MdnsAnswerReceivedEvent
    {
        add => _mdns.AnswerReceived += value;
        remove => _mdns.AnswerReceived -= value;
    }

    public void MdnsStart() => _mdns.Start();

    public void QueryAllServices() => _sd.QueryAllServices();

    public void SendQuery(DomainName name) => _mdns.SendQuery(name);

    public void Dispose()
    {
        _sd.Dispose();
        _mdns.Stop();
        _mdns.Dispose();
    }
}
