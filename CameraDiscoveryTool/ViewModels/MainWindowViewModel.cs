/*
 * Backs the main window. It dispatches FindCameraRequestAction when the window loads and on search
 * clicks, and copies the store's CanFind flag into a bindable property that enables or disables
 * the search command. It also opens the "VersionInfo" dialog through the Prism dialog service and
 * raises CloseRequest to close the window. Menu labels come from the localized resources.
 */
using CameraDiscoveryCore.Actions;
using CameraDiscoveryCore.Models.States;
using CameraDiscoveryTool.Interactions;
using CameraDiscoveryTool.Properties;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using Redux;
using System.Windows;

namespace CameraDiscoveryTool.ViewModels;

public class MainWindowViewModel : BindableBase {
    private readonly IStore<DiscoveryState> _store;
    private readonly IDialogService _dialogService;
    private bool _canFind = true;

    /// <summary>
    /// The underscore before a letter makes that letter the WPF access key for the menu item.
    /// </summary>
    public string MenuFile { get; set; } = Properties.Resources.file + "(_F)";

    public string MenuHelp { get; set; } = Properties.Resources.help + "(_H)";

    public string MenuAbout { get; set; } = Properties.Resources.aboutApplication + "(_A)";

    public string MenuClose { get; set; } = Properties.Resources.exitApplication + "(_X)";

    public MyInteractionRequest CloseRequest { get; set; } = new MyInteractionRequest();

    public MainWindowViewModel(IStore<DiscoveryState> store, IDialogService dialogservice) {
        _store = store;
        _store.StateChanged += OnStateChanged;
        _dialogService = dialogservice;
    }

    public bool CanFind {
        get => _canFind;
        set => SetProperty(ref _canFind, value);
    }

    private DelegateCommand? _onWindowLoaded;

    /// <summary>
    /// Dispatches on every Loaded event and is not gated by CanFind.
    /// </summary>
    public DelegateCommand OnWindowLoaded =>
        _onWindowLoaded ??= new DelegateCommand(() => {
            _store.Dispatch(new FindCameraRequestAction());
        });

    private DelegateCommand? _onSearchCameraClicked;

    public DelegateCommand OnSearchCameraClicked =>
        _onSearchCameraClicked ??= new DelegateCommand(() => {
            _store.Dispatch(new FindCameraRequestAction());
        }, () => CanFind).ObservesProperty(() => CanFind);

    private DelegateCommand? _onCloseClicked;

    public DelegateCommand OnCloseClicked =>
        _onCloseClicked ??= new DelegateCommand(() => {
            CloseRequest.Kick();
        });

    private DelegateCommand? _onVersionMenuClicked;

    public DelegateCommand OnVersionMenuClicked =>
        _onVersionMenuClicked ??= new DelegateCommand(() => {
            // Passes no parameters, and the empty callback discards the dialog result.
            _dialogService.ShowDialog(
                "VersionInfo",
                null,
                (dr) => { }
            );
        });

    private void OnStateChanged() {
        var state = _store.GetState();
        // Copies CanFind only when that slice changed; SetProperty also skips raising the event
        // for equal values.
        if (state.CanFind.IsChanged) {
            CanFind = state.CanFind.Entity;
        }
    }
}
