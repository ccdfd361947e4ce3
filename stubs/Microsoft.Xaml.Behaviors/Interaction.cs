/*
 * Stand-in for Microsoft.Xaml.Behaviors.Wpf (not served by the registry here): the attached
 * Interaction.Behaviors and Interaction.Triggers collections, Behavior<T>, TriggerAction<T>,
 * EventTrigger and InvokeCommandAction. Behaviors, triggers, actions and their collections are
 * Freezables held in dependency properties, so the element they are attached to is their
 * inheritance context and their own dependency properties take {Binding} to its DataContext.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]

namespace Microsoft.Xaml.Behaviors;

public static class Interaction
{
    private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
        "ShadowBehaviors", typeof(AttachableCollection), typeof(Interaction));

    private static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
        "ShadowTriggers", typeof(AttachableCollection), typeof(Interaction));

    public static AttachableCollection GetBehaviors(DependencyObject obj) => GetCollection(obj, BehaviorsProperty);

    public static AttachableCollection GetTriggers(DependencyObject obj) => GetCollection(obj, TriggersProperty);

    private static AttachableCollection GetCollection(DependencyObject obj, DependencyProperty property)
    {
        if (obj.GetValue(property) is not AttachableCollection collection)
        {
            collection = new AttachableCollection();
            obj.SetValue(property, collection);
            collection.Attach(obj);
        }
        return collection;
    }
}

public abstract class AttachableObject : Freezable
{
    /// <summary>
    /// The element this object is attached to.
    /// </summary>
    internal DependencyObject? Host { get; private set; }

    internal virtual void Attach(DependencyObject associatedObject) => Host = associatedObject;

    protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType())!;
}

/// <summary>
/// Attaches each item, also those added later, to the element the collection is attached to.
/// </summary>
public class AttachableCollection : FreezableCollection<AttachableObject>
{
    private DependencyObject? _host;

    public AttachableCollection()
    {
        ((INotifyCollectionChanged)this).CollectionChanged += (sender, e) =>
        {
            foreach (AttachableObject item in e.NewItems ?? Array.Empty<AttachableObject>())
            {
                if (_host is not null)
                {
                    item.Attach(_host);
                }
            }
        };
    }

    internal void Attach(DependencyObject host)
    {
        _host = host;
        foreach (var item in this)
        {
            item.Attach(host);
        }
    }

    protected override Freezable CreateInstanceCore() => new AttachableCollection();
}

public abstract class Behavior<T> : AttachableObject where T : DependencyObject
{
    protected T AssociatedObject => (T)Host!;

    internal override void Attach(DependencyObject associatedObject)
    {
        base.Attach(associatedObject);
        OnAttached();
    }

    protected virtual void OnAttached()
    {
    }
}

public abstract class TriggerAction : AttachableObject
{
    protected internal abstract void Invoke(object? parameter);
}

public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
{
    protected T AssociatedObject => (T)Host!;
}

/// <summary>
/// Invokes its actions when the event named EventName fires on SourceObject, or, where no
/// SourceObject is set, on the element the trigger is attached to.
/// </summary>
[ContentProperty(nameof(Actions))]
public class EventTrigger : AttachableObject
{
    public static readonly DependencyProperty EventNameProperty = DependencyProperty.Register(
        nameof(EventName), typeof(string), typeof(EventTrigger), new PropertyMetadata(OnSourceChanged));

    public static readonly DependencyProperty SourceObjectProperty = DependencyProperty.Register(
        nameof(SourceObject), typeof(object), typeof(EventTrigger), new PropertyMetadata(OnSourceChanged));

    private static readonly DependencyProperty ActionsProperty = DependencyProperty.Register(
        "ShadowActions", typeof(AttachableCollection), typeof(EventTrigger));

    private object? _source;
    private EventInfo? _event;
    private Delegate? _handler;

    public EventTrigger() => SetValue(ActionsProperty, new AttachableCollection());

    public string EventName
    {
        get => (string)GetValue(EventNameProperty);
        set => SetValue(EventNameProperty, value);
    }

    public object? SourceObject
    {
        get => GetValue(SourceObjectProperty);
        set => SetValue(SourceObjectProperty, value);
    }

    public AttachableCollection Actions => (AttachableCollection)GetValue(ActionsProperty);

    internal override void Attach(DependencyObject associatedObject)
    {
        base.Attach(associatedObject);
        Actions.Attach(associatedObject);
        Subscribe();
    }

    private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((EventTrigger)d).Subscribe();

    private void Subscribe()
    {
        _event?.RemoveEventHandler(_source, _handler);
        _source = ReadLocalValue(SourceObjectProperty) == DependencyProperty.UnsetValue ? Host : SourceObject;
        _event = EventName is null ? null : _source?.GetType().GetEvent(EventName);
        if (_event is not null)
        {
            _handler = Delegate.CreateDelegate(_event.EventHandlerType!, this, typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance)!);
            _event.AddEventHandler(_source, _handler);
        }
    }

    private void OnEvent(object sender, EventArgs e)
    {
        foreach (TriggerAction action in Actions)
        {
            action.Invoke(e);
        }
    }
}

public class InvokeCommandAction : TriggerAction<DependencyObject>
{
    public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
        nameof(Command), typeof(ICommand), typeof(InvokeCommandAction));

    public ICommand? Command
    {
        get => (ICommand?)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    protected internal override void Invoke(object? parameter)
    {
        if (Command?.CanExecute(null) == true)
        {
            Command.Execute(null);
        }
    }
}
