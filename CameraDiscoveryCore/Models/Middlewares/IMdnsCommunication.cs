/*
 * The queries that DiscoveryMiddleware's handlers send during an mDNS session.
 */
using Makaretu.Dns;

namespace CameraDiscoveryCore.Models.Middlewares;

public interface IMdnsCommunication
{
    void QueryAllServices();

    void SendQuery(DomainName name);
}
