/*
 * Stand-in for Redux.NET, which the package registry here does not serve. It holds the members
 * the project calls: a store made from a reducer, an initial state and middlewares. A dispatch
 * runs through the middlewares in the order given, then the reducer computes the new state, then
 * StateChanged is raised.
 */
using System;

namespace Redux;

public interface IAction
{}

public delegate object Dispatcher(IAction action);

public interface IStore<TState>
{
    object Dispatch(IAction action);

    TState GetState();

    event Action? StateChanged;
}

public class Store<TState> : IStore<TState>
{
    private readonly object _syncRoot = new();
    private readonly Func<TState, IAction, TState> _reducer;
    private readonly Dispatcher _dispatcher;
    private TState _lastState;

    public Store(
        Func<TState, IAction, TState> reducer,
        TState initialState,
        params Func<IStore<TState>, Func<Dispatcher, Dispatcher>>[] middlewares
    )
    {
        _reducer = reducer;
        _lastState = initialState;
        _dispatcher = InnerDispatch;
        for (var i = middlewares.Length - 1; i >= 0; i--)
        {
            _dispatcher = middlewares[i](this)(_dispatcher);
        }
    }

    public event Action? StateChanged;

    public object Dispatch(IAction action) => _dispatcher(action);

    public TState GetState() => _lastState;

    private object InnerDispatch(IAction action)
    {
        lock (_syncRoot)
        {
            _lastState = _reducer(_lastState, action);
        }
        StateChanged?.Invoke();

        return action;
    }
}
