/*
 * Redux middleware that catches StartingProcessRequestedAction and opens its URI through the
 * shell's associated handler. It returns the action without calling next, so later stages never
 * see it; every other action goes on to next unchanged.
 */
using CameraDiscoveryTool.Actions;
using CameraDiscoveryTool.Models.States;

using Redux;

using System;
using System.Diagnostics;

namespace CameraDiscoveryTool.Models.Middlewares;

public static class ProcessMiddleware
{
    public static Func<Dispatcher, Dispatcher> StartProcess(IStore<ApplicationState> store)
        => next => action =>
        {
            if (action is StartingProcessRequestedAction request)
            {
                var startInfo = new ProcessStartInfo(request.Uri.OriginalString) { UseShellExecute = true };
                Process.Start(startInfo)?.Dispose();

                return action;
            }
            else
            {
                return next(action);
            }
        };
}
