/*
 * Camera type a discovery answer advertises under its TXT key "type".
 */
namespace CameraDiscoveryCore.Models.States;

public enum CameraType
{
    None,
    Ptz,
    Video,
    Ceos,
    Undefined
}
