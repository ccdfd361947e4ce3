/*
 * Wraps one HttpClient that sends GET requests for the discovery probes. Dispose releases the
 * client once, and later calls do nothing.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;

namespace CameraDiscoveryCore.Models.Middlewares;

public sealed class HttpCommunication : IHttpCommnunication, IDisposable
{
    private readonly HttpClient _client;

    private bool _disposed;

    public HttpCommunication()
    {
        _client = new HttpClient();
    }

    public Task<HttpResponseMessage> SendRequest(Uri uri)
    {
        return _client.GetAsync(uri);
    }

    public void Dispose()
    {
        if (!_disposed)
        {
            _client.Dispose();
            _disposed = true;
        }
    }
}
