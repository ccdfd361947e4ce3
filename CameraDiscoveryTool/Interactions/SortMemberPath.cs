/*
 * Sort keys. DataGridSortingBehavior compares SortMemberPath values as exact, case-sensitive
 * strings, so column paths must match these exactly.
 */
namespace CameraDiscoveryTool.Interactions;

public static class SortMemberPath
{
    public const string MacAddress = "MAC";

    public const string Ipv4Address = "IPv4";

    public const string Ipv6Address = "IPv6";

    public const string AutoIpAddress = "AutoIP";

    public const string ModelName = "ModelName";

    public const string SerialNo = "SerialNo";
}
