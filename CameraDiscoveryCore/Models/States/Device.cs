/*
 * Kind of device a discovery answer advertises under its TXT key "device".
 */
namespace CameraDiscoveryCore.Models.States;

public enum Device
{
    None,
    Camera,
    Controller,
    Undefined
}
