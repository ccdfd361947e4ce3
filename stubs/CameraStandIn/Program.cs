/*
 * Starts one stand-in camera. Arguments key=value become its TXT strings (macaddress, model,
 * vender, ser, device, type, http_port, https_port); arguments that are IP addresses become its
 * address records. It runs until the process is stopped.
 */
using System.Linq;
using System.Net;
using System.Threading;

var addresses = args.Select(a => IPAddress.TryParse(a, out var address) ? address : null).OfType<IPAddress>().ToList();
var txt = args.Where(a => a.Contains('=')).ToDictionary(a => a.Split('=', 2)[0], a => (string?)a.Split('=', 2)[1]);

using var camera = new CameraStandIn.CameraStandIn(txt, addresses.Count > 0 ? addresses : null);
System.Console.WriteLine($"Camera stand-in advertising {string.Join(' ', txt.Select(t => $"{t.Key}={t.Value}"))}");
Thread.Sleep(Timeout.Infinite);
