/*
 * Wraps a state value with a changed flag and a change kind, so each reduce step hands back a
 * fresh wrapper saying whether, and how, its value changed.
 */
namespace CameraDiscoveryCore.Models.States;

public class DetectChanged<T>
{
    public T Entity { get; set; }

    public bool IsChanged { get; set; }

    public ChangeType ChangeType { get; set; }

    /// <summary>
    /// Carries the same entity forward with IsChanged left false.
    /// </summary>
    public DetectChanged<T> Unchanged()
    {
        return new DetectChanged<T>
        {
            Entity = Entity
        };
    }

    public DetectChanged<T> Changed(
        T changedEntity,
        ChangeType changeType = ChangeType.ValueChanged
    )
    {
        return new DetectChanged<T>
        {
            Entity = changedEntity,
            IsChanged = true,
            ChangeType = changeType
        };
    }
}
