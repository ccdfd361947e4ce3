/*
 * Stand-in for a network camera, the device that the discovery finds. It advertises one
 * _http._tcp.local instance over mDNS, with TXT strings key=value as given (the key alone where
 * the value is null) and address records for the given addresses (by default this machine's
 * own), all carried in the answer section. It serves HTTP on its http_port, or on 80 when it
 * advertises none: GET /admin/-set-?el=aa00 answers 401 Unauthorized, as a camera that asks for
 * a login; any other path 404.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Makaretu.Dns;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace CameraStandIn;

public sealed class CameraStandIn : IDisposable
{
    private readonly ServiceDiscovery _sd = new() { AnswersContainsAdditionalRecords = true };

    private readonly WebApplication _http;

    public CameraStandIn(IDictionary<string, string?> txt, IEnumerable<IPAddress>? addresses = null)
    {
        var port = txt.TryGetValue("http_port", out var httpPort) ? ushort.Parse(httpPort!) : (ushort)80;
        var profile = new ServiceProfile($"camera-{Guid.NewGuid():N}", "_http._tcp", port, addresses);
        foreach (var (key, value) in txt)
        {
            profile.Resources.OfType<TXTRecord>().First().Strings.Add(value is null ? key : $"{key}={value}");
        }

        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.ListenAnyIP(port));
        _http = builder.Build();
        _http.MapGet("/admin/-set-", (HttpRequest request) =>
            request.QueryString.Value == "?el=aa00" ? Results.Unauthorized() : Results.NotFound());
        _http.StartAsync().Wait();
        _sd.Advertise(profile);
    }

    public void Dispose()
    {
        _sd.Dispose();
        _http.StopAsync().Wait();
    }
}
