/*
 * Sends one probe request to a camera address.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace CameraDiscoveryCore.Models.Middlewares;

public interface IHttpCommnunication
{
    Task<HttpResponseMessage> SendRequest(Uri uri);
}
