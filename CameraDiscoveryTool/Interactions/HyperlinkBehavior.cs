/*
 * Forwards a Hyperlink's click to a bound command, passing the link's NavigateUri as the
 * parameter. The URI is read at click time, so it reflects the current binding. The command runs
 * only when CanExecute accepts that URI, and otherwise the click does nothing.
 */
using Microsoft.Xaml.Behaviors;

using Prism.Commands;

using System;
using System.Windows;
using System.Windows.Documents;

namespace CameraDiscoveryTool.Interactions;

public class HyperlinkBehavior : Behavior<Hyperlink>
{
    public DelegateCommand<Uri> Command
    {
        get => (DelegateCommand<Uri>)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(nameof(Command), typeof(DelegateCommand<Uri>), typeof(HyperlinkBehavior));

    protected override void OnAttached()
    {
        AssociatedObject.Click += OnHyperlinkClicked;
        base.OnAttached();
    }

    private void OnHyperlinkClicked(object sender, RoutedEventArgs e)
    {
        var uri = AssociatedObject.NavigateUri;
        if (Command.CanExecute(uri))
        {
            Command.Execute(uri);
        }
    }
}
