/*
 * Runs as Redux middleware: a search request first reaches the reducer and then starts a
 * five-second mDNS session. Each discovered interface triggers a query for all services, the HTTP
 * service type triggers a query for its records, and each answer is parsed into a camera record.
 * Records without a MAC, or not from the target vendor, are dropped. The rest have each advertised
 * address probed on a worker task and are dispatched as success actions; when the window closes, a
 * cancel action lets searching start again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Makaretu.Dns;
using Redux;
using CameraDiscoveryCore.Actions;
using CameraDiscoveryCore.Models.States;

namespace CameraDiscoveryCore.Models.Middlewares;

public class DiscoveryMiddleware
{
    private readonly object _lockClientTable = new();
    /// <summary>
    /// Holds one HTTP client per probed address, created on first use and reused by later probes of
    /// that address; the lock covers lookup and insertion from concurrent probe tasks.
    /// </summary>
    private readonly Dictionary<string, IHttpCommnunication> _clientTable = new();
    /// <summary>
    /// Captured when the middleware is constructed; probe results are posted back to it so the
    /// store receives them on that context.
    /// </summary>
    private readonly SynchronizationContext? _context = SynchronizationContext.Current;

    /// <summary>
    /// Length of the listening window in milliseconds, which is five seconds.
    /// </summary>
    private const int Deferment = 5 * 1000;
    private const string IdentifierTarget = "canon";
    /// <summary>
    /// IPv4 addresses with this link-local prefix are kept apart from routable IPv4 addresses.
    /// </summary>
    private const string IdentifierAutoIp = "169.254.";
    private const string TargetDomainName = "_http._tcp.local";

    /// <summary>
    /// next runs before FindCamera, so the reducer has already cleared the list and set CanFind
    /// false before any answer can arrive; the request action itself is what the dispatcher
    /// returns.
    /// </summary>
    public Func<Dispatcher, Dispatcher> DiscoveryCamera(IStore<DiscoveryState> store)
    {
        return (next) => new Dispatcher(action =>
        {
            switch (action)
            {
                case FindCameraRequestAction:
                    next(action);
                    FindCamera(next);
                    return action;

                default:
                    return next(action);
            }
        });
    }

    /// <summary>
    /// Handlers are attached before MdnsStart so no early event is missed, and they are detached
    /// after the delay. The using declaration disposes the session when the method ends, after the
    /// cancel action. Probe tasks that have already started are not cancelled.
    /// </summary>
    private async void FindCamera(Dispatcher next)
    {
        using var mdns = new MdnsCommunication();
        var onInterfaceDiscovered = OnInterfaceDiscovered(mdns);
        mdns.MdnsNetworkInterfaceDiscoveredEvent += onInterfaceDiscovered;
        var onServiceDiscoverd = OnServiceDiscoverd(mdns);
        mdns.SdServiceDiscoveredEvent += onServiceDiscoverd;
        var onAnswerReceived = OnAnswerReceived(next);
        mdns.MdnsAnswerReceivedEvent += onAnswerReceived;
        mdns.MdnsStart();

        await Task.Delay(Deferment).ConfigureAwait(false);
        mdns.MdnsNetworkInterfaceDiscoveredEvent -= onInterfaceDiscovered;
        mdns.SdServiceDiscoveredEvent -= onServiceDiscoverd;
        mdns.MdnsAnswerReceivedEvent -= onAnswerReceived;

        next(new CanceledFindingCameraAction());
    }

    /// <summary>
    /// Returns the trimmed text after the first '=' of the first TXT string that starts with key,
    /// or null when no string does or that string has no '='. Matching is by prefix, so key "ser"
    /// takes the first string that begins with those letters. Example: "http_port=8080" with key
    /// "http_port" gives "8080".
    /// </summary>
    private string? GetKeyData(TXTRecord record, string key)
    {
        return record.Strings.FirstOrDefault(
                s => s.StartsWith(key, StringComparison.CurrentCulture)
        )?.Split('=').ElementAtOrDefault(1)?.Trim();
    }

    /// <summary>
    /// Every interface the session reports triggers a fresh query for all service types.
    /// </summary>
    private EventHandler<NetworkInterfaceEventArgs> OnInterfaceDiscovered(
        IMdnsCommunication mdns
    )
    {
        return (s, e) => mdns.QueryAllServices();
    }

    /// <summary>
    /// Only the exact service type _http._tcp.local is followed up with a query for its instances.
    /// </summary>
    private EventHandler<DomainName> OnServiceDiscoverd(
        IMdnsCommunication mdns
    )
    {
        return (s, e) =>
        {
            if (e.ToString() == TargetDomainName)
            {
                mdns.SendQuery(e);
            }
        };
    }

    /// <summary>
    /// A camera passes only if it has a MAC and a non-empty model, and the vendor filter leaves the
    /// model empty for other vendors. Controllers, and cameras with no address at all, are
    /// dispatched at once on the calling thread. Otherwise each non-empty address family gets its
    /// own probe task, and each task dispatches the same shared instance when done, so the reducer
    /// may merge up to three sightings.
    /// </summary>
    private EventHandler<MessageEventArgs> OnAnswerReceived(
        Dispatcher next
    )
    {
        return (s, e) =>
        {
            var camera = AnswerToCameraInfo(e.Message.Answers);
            if (camera.MacAddress is not null && !string.IsNullOrEmpty(camera.ModelName))
            {
                if (camera.Device is not Device.Controller)
                {
                    if (!string.IsNullOrEmpty(camera.Ipv4Address))
                    {
                        Task.Run(() =>
                        {
                            // Probe order: first HTTPS on the advertised port, then HTTP on the
                            // advertised port if HTTPS failed or was not tried. Port 80 over HTTP
                            // is tried only when neither port was advertised. An advertised HTTPS
                            // port that fails, with no HTTP port advertised, leaves both flags
                            // false.
                            if (camera.HttpsPort.HasValue)
                            {
                                camera.IsIpv4HttpsEnabled = CanConnect(camera.Ipv4Address, camera.HttpsPort.ToString()!, true, true);
                            }
                            if (camera.IsIpv4HttpsEnabled == false)
                            {
                                if (camera.HttpPort.HasValue)
                                {
                                    camera.IsIpv4Enabled = CanConnect(camera.Ipv4Address, camera.HttpPort.ToString()!, true, false);
                                }
                            }
                            if (camera.IsIpv4HttpsEnabled == false
                                && camera.IsIpv4Enabled == false)
                            {
                                if (camera.HttpsPort.HasValue == false)
                                {
                                    if (camera.HttpPort.HasValue == false)
                                    {
                                        // Unknown Port
                                        camera.IsIpv4Enabled = CanConnect(camera.Ipv4Address, "80", true, false);
                                    }
                                }
                            }
                            // The dispatch is marshalled through the captured context rather than
                            // called from the worker task.
                            _context!.Post(_ => next(new FindCameraSuccessAction
                            {
                                Camera = camera
                            }), null);
                        });
                    }
                    if (!string.IsNullOrEmpty(camera.Ipv6Address))
                    {
                        Task.Run(() =>
                        {
                            // Follows the same order as IPv4, with isV4 false so the address is
                            // bracketed in the URI.
                            if (camera.HttpsPort.HasValue)
                            {
                                camera.IsIpv6HttpsEnabled = CanConnect(camera.Ipv6Address, camera.HttpsPort.ToString()!, false, true);
                            }
                            if (camera.IsIpv6HttpsEnabled == false)
                            {
                                if (camera.HttpPort.HasValue)
                                {
                                    camera.IsIpv6Enabled = CanConnect(camera.Ipv6Address, camera.HttpPort.ToString()!, false, false);
                                }
                            }
                            if (camera.IsIpv6HttpsEnabled == false
                                && camera.IsIpv6Enabled == false)
                            {
                                if (camera.HttpsPort.HasValue == false)
                                {
                                    if (camera.HttpPort.HasValue == false)
                                    {
                                        // Unknown Port
                                        camera.IsIpv6Enabled = CanConnect(camera.Ipv6Address, "80", false, false);
                                    }
                                }
                            }
                            _context!.Post(_ => next(new FindCameraSuccessAction
                            {
                                Camera = camera
                            }), null);
                        });
                    }
                    if (!string.IsNullOrEmpty(camera.AutoIpAddress))
                    {
                        Task.Run(() =>
                        {
                            // Link-local addresses are dotted IPv4, so they are probed with isV4
                            // true.
                            if (camera.HttpsPort.HasValue)
                            {
                                camera.IsAutoIpHttpsEnabled = CanConnect(camera.AutoIpAddress, camera.HttpsPort.ToString()!, true, true);
                            }
                            if (camera.IsAutoIpHttpsEnabled == false)
                            {
                                if (camera.HttpPort.HasValue)
                                {
                                    camera.IsAutoIpEnabled = CanConnect(camera.AutoIpAddress, camera.HttpPort.ToString()!, true, false);
                                }
                            }
                            if (camera.IsAutoIpHttpsEnabled == false
                                && camera.IsAutoIpEnabled == false)
                            {
                                if (camera.HttpsPort.HasValue == false)
                                {
                                    if (camera.HttpPort.HasValue == false)
                                    {
                                        // Unknown Port
                                        camera.IsAutoIpEnabled = CanConnect(camera.AutoIpAddress, "80", true, false);
                                    }
                                }
                            }
                            _context!.Post(_ => next(new FindCameraSuccessAction
                            {
                                Camera = camera
                            }), null);
                        });
                    }
                    // With no address of any kind there is nothing to probe, so the record is
                    // dispatched with all flags false.
                    if (string.IsNullOrEmpty(camera.Ipv4Address) == true
                        && string.IsNullOrEmpty(camera.Ipv6Address) == true
                        && string.IsNullOrEmpty(camera.AutoIpAddress) == true)
                    {
                        next(new FindCameraSuccessAction
                        {
                            Camera = camera
                        });
                    }
                }
                else
                {
                    next(new FindCameraSuccessAction
                    {
                        Camera = camera
                    });
                }
            }
        };
    }

    /// <summary>
    /// Builds a record from one answer: addresses come from every address record, but TXT data
    /// comes only from the first TXT record. Without a TXT record the MAC stays null, so the answer
    /// handler discards the result.
    /// </summary>
    private DiscoveredCameraInfo AnswerToCameraInfo(
        List<ResourceRecord> answers
    )
    {
        var addresses = answers.OfType<AddressRecord>();
        var records = answers.OfType<TXTRecord>();

        var (ipAddr4, ipAddr6, ipAddr4AutoIP) = ExtractValidAddresses(addresses);
        var record = records.FirstOrDefault();

        string? macAddress = null;
        string modelName = string.Empty;
        string serialNumber = string.Empty;
        Device? device = null;
        CameraType? camType = null;
        uint? httpPort = null;
        uint? httpsPort = null;

        if (record is not null)
        {
            macAddress = FormatMacAddress(GetKeyData(record, "macaddress"));
            serialNumber = GetKeyData(record, "ser") ?? string.Empty;
            modelName = DiscardAllNamesExceptIpStreaming(GetKeyData(record, "model"), GetKeyData(record, "vender"));
            device = ConvertStringToDevice(GetKeyData(record, "device"));
            camType = ConvertStringToCameraType(GetKeyData(record, "type"));
            var httpPortString = GetKeyData(record, "http_port");
            var httpsPortString = GetKeyData(record, "https_port");
            // Missing or non-numeric port values leave the port null; the port-80 fallback applies
            // only when both ports are null.
            if (httpPortString is not null && uint.TryParse(httpPortString, out uint tmpHttpPort))
            {
                httpPort = tmpHttpPort;
            }
            if (httpsPortString is not null && uint.TryParse(httpsPortString, out uint tmpHttpsPort))
            {
                httpsPort = tmpHttpsPort;
            }
        }

        return new DiscoveredCameraInfo
        {
            MacAddress = macAddress,
            Ipv4Address = ipAddr4 ?? string.Empty,
            Ipv6Address = ipAddr6 ?? string.Empty,
            HttpPort = httpPort,
            HttpsPort = httpsPort,
            AutoIpAddress = ipAddr4AutoIP ?? string.Empty,
            ModelName = modelName,
            SerialNumber = serialNumber,
            Device = device,
            CameraType = camType,
            IsIpv4Enabled = false,
            IsIpv6Enabled = false,
            IsAutoIpEnabled = false
        };
    }

    /// <summary>
    /// When several addresses of one kind are present, the last one in answer order wins; other
    /// address families are ignored.
    /// </summary>
    private (string? addr4, string? addr6, string? addr4AutoIP) ExtractValidAddresses(
        IEnumerable<AddressRecord> addresses
    )
    {
        string? addr4 = null;
        string? addr6 = null;
        string? addr4AutoIP = null;

        foreach (var addr in addresses)
        {
            if (addr.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
            {
                if (IsAutoIPAddress(addr.Address) == false)
                {
                    addr4 = addr.Address.ToString().Trim();
                }
                else
                {
                    addr4AutoIP = addr.Address.ToString().Trim();
                }
            }
            else if (addr.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
            {
                addr6 = addr.Address.ToString().Trim();
            }
        }

        return (addr4, addr6, addr4AutoIP);
    }

    /// <summary>
    /// Keeps every non-overlapping pair of hex digits, in order and in the case given, and joins
    /// them with hyphens. For example, "00:1A:2B:3C:4D:5E" becomes "00-1A-2B-3C-4D-5E" and
    /// "001a2b3c4d5e" becomes "00-1a-2b-3c-4d-5e". Null or empty input gives null.
    /// </summary>
    private string? FormatMacAddress(
        string? mac
    )
    {
        if (!string.IsNullOrEmpty(mac))
        {
            var pattern = new Regex("[0-9a-f]{2}", RegexOptions.IgnoreCase);
            return string.Join(
                "-",
                pattern.Matches(mac).Select(f => f.Value)
            );
        }

        return null;
    }

    private bool IsAutoIPAddress(
        IPAddress addr
    )
    {
        // Compares the dotted text, so only IPv4 addresses can match.
        return addr.ToString().StartsWith(IdentifierAutoIp, StringComparison.CurrentCulture);
    }

    /// <summary>
    /// Returns the model only when the vendor key equals the target identifier exactly, case
    /// included. Otherwise it returns an empty string, which makes the answer handler drop the
    /// device.
    /// </summary>
    private string DiscardAllNamesExceptIpStreaming(
        string? modelName,
        string? vender
    )
    {
        if (modelName is not null)
        {
            if (vender == IdentifierTarget)
            {
                return modelName;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns false for an empty address. The request blocks on Result, and a 200 or 401 reply
    /// counts as reachable because either shows the endpoint answered. Request failures reach the
    /// catch wrapped in AggregateException by Result and give false.
    /// </summary>
    private bool CanConnect(
        string address,
        string port,
        bool isV4,
        bool isSsl
    )
    {
        if (string.IsNullOrEmpty(address))
        {
            return false;
        }

        var uri = ToConfirmUri(address, port, isV4, isSsl);

        IHttpCommnunication? client;

        try
        {
            lock (_lockClientTable)
            {
                if (_clientTable.ContainsKey(address))
                {
                    client = _clientTable[address];
                }
                else
                {
                    client = new HttpCommunication();
                    _clientTable.Add(address, client);
                }
            }

            var response = client.SendRequest(new Uri(uri)).Result;

            return response.StatusCode == HttpStatusCode.Unauthorized ||
                   response.StatusCode == HttpStatusCode.OK;
        }
        catch (AggregateException)
        {
            return false;
        }
    }

    private string ToConfirmUri(
        string address,
        string port,
        bool isV4,
        bool isSsl
    )
    {
        var uri = string.Empty;

        if (isSsl)
        {
            uri += "https://";
        }
        else
        {
            uri += "http://";
        }

        if (isV4)
        {
            uri += $"{address}:{port}/admin/-set-?el=aa00";
        }
        else
        {
            uri += $"[{address}]:{port}/admin/-set-?el=aa00";
        }

        return uri;
    }

    /// <summary>
    /// Checks ICMP reachability with a 120 ms timeout. Only a Success reply gives true; an empty
    /// address or a PingException gives false.
    /// </summary>
    private bool CanConnect(
        string address
    )
    {
        if (string.IsNullOrEmpty(address))
        {
            return false;
        }

        try
        {
            var timeout = 120;
            using (var ping = new Ping())
            {
                return ping.Send(address, timeout).Status == IPStatus.Success;
            }
        }
        catch (PingException)
        {
            return false;
        }
    }

    /// <summary>
    /// Matching ignores case. A missing key (null) matches only the discard arm, so it yields
    /// Undefined rather than null; an empty value yields None.
    /// </summary>
    private Device? ConvertStringToDevice(
        string? str
    )
    {
        return str?.ToLower() switch
        {
            "" => Device.None,
            "camera" => Device.Camera,
            "controller" => Device.Controller,
            _ => Device.Undefined
        };
    }

    /// <summary>
    /// Follows the same mapping rules as ConvertStringToDevice: null gives Undefined and empty
    /// gives None.
    /// </summary>
    private CameraType? ConvertStringToCameraType(
        string? str
    )
    {
        return str?.ToLower() switch
        {
            "" => CameraType.None,
            "ptz" => CameraType.Ptz,
            "video" => CameraType.Video,
            "ceos" => CameraType.Ceos,
            _ => CameraType.Undefined
        };
    }
}
