/*
 * Holds what one discovery answer says about a device: an address for each address family, the
 * advertised ports, identity fields, and whether each address answered over HTTP or HTTPS.
 * Equality compares every field by value. A merge combines two sightings of the same device one
 * address family at a time.
 */
using System;

namespace CameraDiscoveryCore.Models.States;

public class DiscoveredCameraInfo
{
    public string Ipv4Address { get; set; } = string.Empty;

    public string Ipv6Address { get; set; } = string.Empty;

    /// <summary>
    /// Null when the device advertised no port or the value did not parse as an unsigned integer.
    /// </summary>
    public uint? HttpPort { get; set; }

    public uint? HttpsPort { get; set; }

    /// <summary>
    /// Hyphen-separated hex pairs; the reducer uses this as the key for merging repeat sightings.
    /// </summary>
    public string MacAddress { get; set; } = string.Empty;

    public string ModelName { get; set; } = string.Empty;

    public string SerialNumber { get; set; } = string.Empty;

    public Device? Device { get; set; }

    public CameraType? CameraType { get; set; }

    /// <summary>
    /// True when the IPv4 address answered over plain HTTP. The probe tries HTTP only after HTTPS
    /// failed or was not tried, so the probe sets at most one of this pair.
    /// </summary>
    public bool IsIpv4Enabled { get; set; }

    public bool IsIpv4HttpsEnabled { get; set; }
    
    public bool IsIpv6Enabled { get; set; }

    public bool IsIpv6HttpsEnabled { get; set; }

    public string AutoIpAddress { get; set; } = string.Empty;

    public bool IsAutoIpEnabled { get; set; }

    public bool IsAutoIpHttpsEnabled { get; set; }

    /// <summary>
    /// Compares all sixteen properties, so two sightings that differ only in a probe flag are
    /// unequal. Any new property must be added here and to GetHashCode to keep the two consistent.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is DiscoveredCameraInfo camera)
        {
            return Ipv4Address == camera.Ipv4Address
                   && Ipv6Address == camera.Ipv6Address
                   && HttpPort == camera.HttpPort
                   && HttpsPort == camera.HttpsPort
                   && MacAddress == camera.MacAddress
                   && ModelName == camera.ModelName
                   && SerialNumber == camera.SerialNumber
                   && Device == camera.Device
                   && CameraType == camera.CameraType
                   && IsIpv4Enabled == camera.IsIpv4Enabled
                   && IsIpv4HttpsEnabled == camera.IsIpv4HttpsEnabled
                   && IsIpv6Enabled == camera.IsIpv6Enabled
                   && IsIpv6HttpsEnabled == camera.IsIpv6HttpsEnabled
                   && IsAutoIpEnabled == camera.IsAutoIpEnabled
                   && IsAutoIpHttpsEnabled == camera.IsAutoIpHttpsEnabled
                   && AutoIpAddress == camera.AutoIpAddress;
        }

        return false;
    }

    public override int GetHashCode()
    {
        var hashCode = new HashCode();

        hashCode.Add(Ipv4Address);
        hashCode.Add(Ipv6Address);
        hashCode.Add(HttpPort);
        hashCode.Add(HttpsPort);
        hashCode.Add(MacAddress);
        hashCode.Add(ModelName);
        hashCode.Add(SerialNumber);
        hashCode.Add(Device);
        hashCode.Add(CameraType);
        hashCode.Add(IsIpv4Enabled);
        hashCode.Add(IsIpv4HttpsEnabled);
        hashCode.Add(IsIpv6Enabled);
        hashCode.Add(IsIpv6HttpsEnabled);
        hashCode.Add(IsAutoIpEnabled);
        hashCode.Add(IsAutoIpHttpsEnabled);
        hashCode.Add(AutoIpAddress);

        return hashCode.ToHashCode();
    }

    public DiscoveredCameraInfo CreateMergedInstance(DiscoveredCameraInfo source)
    {
        var isIpv4Updated = !string.IsNullOrEmpty(source.Ipv4Address);
        var isIpv6Updated = !string.IsNullOrEmpty(source.Ipv6Address);
        var isAutoIpUpdated = !string.IsNullOrEmpty(source.AutoIpAddress);

        return new DiscoveredCameraInfo
        {
            MacAddress = MacAddress,
            Ipv4Address = isIpv4Updated ? source.Ipv4Address : Ipv4Address,
            IsIpv4Enabled = isIpv4Updated ? source.IsIpv4Enabled : IsIpv4Enabled,
            IsIpv4HttpsEnabled = isIpv4Updated ? source.IsIpv4HttpsEnabled : IsIpv4HttpsEnabled,
            Ipv6Address = isIpv6Updated ? source.Ipv6Address : Ipv6Address,
            IsIpv6Enabled = isIpv6Updated ? source.IsIpv6Enabled : IsIpv6Enabled,
            IsIpv6HttpsEnabled = isIpv6Updated ? source.IsIpv6HttpsEnabled : IsIpv6HttpsEnabled,
            AutoIpAddress = isAutoIpUpdated ? source.AutoIpAddress : AutoIpAddress,
            IsAutoIpEnabled = isAutoIpUpdated ? source.IsAutoIpEnabled : IsAutoIpEnabled,
            IsAutoIpHttpsEnabled = isAutoIpUpdated ? source.IsAutoIpHttpsEnabled : IsAutoIpHttpsEnabled,
            HttpPort = HttpPort,
            HttpsPort = HttpsPort,
            ModelName = ModelName,
            SerialNumber = SerialNumber,
            Device = Device,
            CameraType = CameraType
        };
    }
}
