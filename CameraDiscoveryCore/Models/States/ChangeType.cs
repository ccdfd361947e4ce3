/*
 * How a DetectChanged value changed. Noise is what an unchanged wrapper carries.
 */
namespace CameraDiscoveryCore.Models.States;

public enum ChangeType
{
    Noise,
    Initial,
    Increased,
    ValueChanged
}
