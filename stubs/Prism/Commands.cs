/*
 * Stand-in for Prism's DelegateCommand and DelegateCommand<T> (Prism.Core is not served by the
 * registry here). CanExecuteChanged is raised on the SynchronizationContext the command was made
 * on, since the store raises changes from worker threads and a WPF control may only be told on
 * its UI thread.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;

namespace Prism.Commands;

public class DelegateCommand : ICommand
{
    private readonly Action _executeMethod;
    private readonly Func<bool> _canExecuteMethod;
    private readonly SynchronizationContext? _context = SynchronizationContext.Current;

    public DelegateCommand(Action executeMethod, Func<bool>? canExecuteMethod = null)
    {
        _executeMethod = executeMethod;
        _canExecuteMethod = canExecuteMethod ?? (() => true);
    }

    public event EventHandler? CanExecuteChanged;

    public bool CanExecute(object? parameter) => _canExecuteMethod();

    public void Execute(object? parameter) => _executeMethod();

    /// <summary>
    /// Raises CanExecuteChanged whenever the owner of the property in () => Property reports
    /// that property changed.
    /// </summary>
    public DelegateCommand ObservesProperty<T>(Expression<Func<T>> propertyExpression)
    {
        var property = (MemberExpression)propertyExpression.Body;
        var owner = (INotifyPropertyChanged)((ConstantExpression)property.Expression!).Value!;
        owner.PropertyChanged += (sender, e) =>
        {
            if (e.PropertyName == property.Member.Name)
            {
                RaiseCanExecuteChanged();
            }
        };
        return this;
    }

    private void RaiseCanExecuteChanged()
    {
        if (_context is null || _context == SynchronizationContext.Current)
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
        else
        {
            _context.Post(_ => CanExecuteChanged?.Invoke(this, EventArgs.Empty), null);
        }
    }
}

public class DelegateCommand<T> : ICommand
{
    private readonly Action<T> _executeMethod;

    public DelegateCommand(Action<T> executeMethod) => _executeMethod = executeMethod;

    public event EventHandler? CanExecuteChanged { add { } remove { } }

    public bool CanExecute(T parameter) => true;

    public void Execute(T parameter) => _executeMethod(parameter);

    bool ICommand.CanExecute(object? parameter) => CanExecute((T)parameter!);

    void ICommand.Execute(object? parameter) => Execute((T)parameter!);
}
