/*
 * Mirrors the discovery store's camera list into a bindable collection. Each StateChanged
 * notification is checked for a camera-list change, then it clears the list, adds cameras not yet
 * present by MAC address, or copies fresh field values onto existing entries. After adds and
 * updates, an IPv4 address that more than one MAC shares is disabled on every camera that has it.
 * A clicked address is turned into an HTTP or HTTPS URI from the matching camera's ports and
 * dispatched to the application store. One lock guards collection reads by WPF against changes to
 * the list, and the other serializes the handlers that change the list.
 */
using CameraDiscoveryCore.Models.States;
using CameraDiscoveryTool.Actions;
using CameraDiscoveryTool.Interactions;
using Prism.Commands;
using Prism.Mvvm;
using Redux;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace CameraDiscoveryTool.ViewModels;

public partial class CameraListViewModel : BindableBase {
    private readonly IStore<DiscoveryState> _discoveryStore;
    /// <summary>
    /// Receives the StartingProcessRequestedAction built from a clicked address.
    /// </summary>
    private readonly IStore<Models.States.ApplicationState> _store;
    private readonly IpV4Comparer _ipV4Comparer;
    /// <summary>
    /// Handed to EnableCollectionSynchronization so WPF takes this lock when its view reads the
    /// list, and held by every change to the list and by the address lookup; every new collection
    /// instance must be registered with it again.
    /// </summary>
    private readonly object _forSynchronization = new object();    // 別スレッドからのリスト操作への排他制御用
    /// <summary>
    /// Held by sorting and by every Reflect method, so a sort cannot swap the collection while a
    /// store update is iterating or changing it.
    /// </summary>
    private readonly object _forExclusion = new object();          // 非同期処理間の相互排他制御用

    public CameraListViewModel(
        IStore<Models.States.ApplicationState> store,
        IStore<DiscoveryState> discoveryStore
    ) {
        _discoveryStore = discoveryStore;
        _discoveryStore.StateChanged += OnStateChanged;
        _store = store;
        _ipV4Comparer = new IpV4Comparer();
        // Registers the initial collection; ChangeSorting repeats this for each collection it
        // swaps in.
        BindingOperations.EnableCollectionSynchronization(CameraInfoList, _forSynchronization);
    }

    /// <summary>
    /// カメラリスト
    /// </summary>
    private ObservableCollection<ObservableCameraInfo> _cameraInfoList = new ObservableCollection<ObservableCameraInfo>();

    public ObservableCollection<ObservableCameraInfo> CameraInfoList {
        get => _cameraInfoList;
        // SetProperty raises PropertyChanged, so bindings move to the new instance when
        // ChangeSorting replaces the collection.
        private set => SetProperty(ref _cameraInfoList, value);
    }

    private DelegateCommand<Uri>? _onAddressClicked;

    /// <summary>
    /// Created once on first use; this same instance is passed to every ObservableCameraInfo as it
    /// is added.
    /// </summary>
    public DelegateCommand<Uri> OnAddressClicked =>
        _onAddressClicked ??= new DelegateCommand<Uri>(DispatchStartingProcessRequestedAction);

    private DelegateCommand<ListSortInfomation>? _onSortingChanged;

    public DelegateCommand<ListSortInfomation> OnSortingChanged =>
        _onSortingChanged ??= new DelegateCommand<ListSortInfomation>(ChangeSorting);

    private void DispatchStartingProcessRequestedAction(Uri uri) {
        // Used when no camera matches or no usable port is found; with no port in the string, the
        // scheme's default of 80 applies.
        var targetUri = "http://" + uri.OriginalString;
        List<ObservableCameraInfo> cameraInfoList;
        lock (_forSynchronization) {
            cameraInfoList = CameraInfoList.ToList();
        }
        var cameraInfo = cameraInfoList.FirstOrDefault(c => c.Ipv4Address == uri.OriginalString);
        if (cameraInfo != null) {
            if (cameraInfo.IsIpv4HttpsEnabled && cameraInfo.HttpsPort is not null) {
                targetUri = $"https://{uri.OriginalString}:{cameraInfo.HttpsPort}";
            }
            else if (cameraInfo.IsIpv4Enabled && cameraInfo.HttpPort is not null) {
                targetUri = $"http://{uri.OriginalString}:{cameraInfo.HttpPort}";
            }
        }
        else {
            // Reached only when no camera has this IPv4 address.
            cameraInfo = cameraInfoList.FirstOrDefault(c => c.Ipv6Address == uri.OriginalString);
            if (cameraInfo != null) {
                if (cameraInfo.IsIpv6HttpsEnabled && cameraInfo.HttpsPort is not null) {
                    targetUri = $"https://[{uri.OriginalString}]:{cameraInfo.HttpsPort}";
                }
                else if (cameraInfo.IsIpv6Enabled && cameraInfo.HttpPort is not null) {
                    targetUri = $"http://[{uri.OriginalString}]:{cameraInfo.HttpPort}";
                }
                else {
                    // The IPv6 fallback needs its own value because an IPv6 literal is a valid URI
                    // host only inside brackets, and the default above has none.
                    targetUri = $"http://[{uri.OriginalString}]";
                }
            }
            else {
                cameraInfo = cameraInfoList.FirstOrDefault(c => c.AutoIpAddress == uri.OriginalString);
                if (cameraInfo != null) {
                    if (cameraInfo.IsAutoIpHttpsEnabled && cameraInfo.HttpsPort is not null) {
                        targetUri = $"https://{uri.OriginalString}:{cameraInfo.HttpsPort}";
                    }
                    else if (cameraInfo.IsAutoIpEnabled && cameraInfo.HttpPort is not null) {
                        targetUri = $"http://{uri.OriginalString}:{cameraInfo.HttpPort}";
                    }
                }
            }
        }
        // new Uri throws UriFormatException if the built string is not a valid URI.
        _store.Dispatch(new StartingProcessRequestedAction() { Uri = new Uri(targetUri) });
    }

    /// <summary>
    /// Builds a new collection instead of reordering in place, so the new instance has to be
    /// registered for synchronization again under the same lock.
    /// </summary>
    private void ChangeSorting(ListSortInfomation sortInfo) {
        lock (_forExclusion) {
            CameraInfoList = SortCameraInfoList(sortInfo, CameraInfoList);
            BindingOperations.EnableCollectionSynchronization(CameraInfoList, _forSynchronization);
        }
    }

    private delegate IOrderedEnumerable<ObservableCameraInfo> OrderDelegate(Func<ObservableCameraInfo, string> keySelector);

    private delegate IOrderedEnumerable<ObservableCameraInfo> OrderComparerDelegate(Func<ObservableCameraInfo, string> keySelector, IpV4Comparer comparer);

    /// <summary>
    /// Reacts only when the camera list part of the state is flagged as changed and ignores all
    /// other state changes.
    /// </summary>
    private void OnStateChanged() {
        if (_discoveryStore.GetState().CameraInfoList.IsChanged) {
            OnCameraInfoListChanged();
        }
    }

    private void OnCameraInfoListChanged() {
        // Noise, and any value not listed here, leaves the collection unchanged.
        switch (_discoveryStore.GetState().CameraInfoList.ChangeType) {
            case ChangeType.Initial:
                ReflectClear();
                break;
            case ChangeType.Increased:
                ReflectAdded();
                break;
            case ChangeType.ValueChanged:
                ReflectUpdated();
                break;
            case ChangeType.Noise:
                break;
        }
    }

    /// <summary>
    /// After Initial the view list is empty, and cameras return through later Increased changes.
    /// </summary>
    private void ReflectClear() {
        lock (_forExclusion) {
            lock (_forSynchronization) {
                CameraInfoList.Clear();
            }
        }
    }

    private void ReflectAdded() {
        lock (_forExclusion) {
            // MAC address is the identity of a camera, so repeated Increased notifications do not
            // create duplicate rows. ToList fixes the set of new items before Add changes the
            // collection that the filter reads.
            foreach (var item in _discoveryStore.GetState().CameraInfoList.Entity.Where(c => !CameraInfoList.Any(v => v.MacAddress == c.MacAddress)).ToList()) {
                lock (_forSynchronization) {
                    CameraInfoList.Add(new ObservableCameraInfo(item, OnAddressClicked));
                }
            }
        }
        // Called after this lock is released, but it takes the same lock itself.
        DisableDuplicateUri();
    }

    //  対象モデルの updateのみ 
    private void DisableDuplicateUri() {
        lock (_forExclusion) {
            foreach (var item in CameraInfoList) {
                item.IsIpv4Enabled = item.IsIpv4Enabled && !CameraInfoList.Any(c2 => c2.MacAddress != item.MacAddress && c2.Ipv4Address == item.Ipv4Address);
            }
        }
    }

    private void ReflectUpdated() {
        lock (_forExclusion) {
            foreach (var item in CameraInfoList) {
                // Every listed MAC must still be in the store's list, or First throws
                // InvalidOperationException.
                var info = _discoveryStore.GetState().CameraInfoList.Entity.First(u => u.MacAddress == item.MacAddress);
                item.Ipv4Address = info.Ipv4Address;
                item.IsIpv4Enabled = info.IsIpv4Enabled;
                item.IsIpv4HttpsEnabled = info.IsIpv4HttpsEnabled;
                item.Ipv6Address = info.Ipv6Address;
                item.IsIpv6Enabled = info.IsIpv6Enabled;
                item.IsIpv6HttpsEnabled = info.IsIpv6HttpsEnabled;
                item.AutoIpAddress = info.AutoIpAddress;
                item.IsAutoIpEnabled = info.IsAutoIpEnabled;
                item.IsAutoIpHttpsEnabled = info.IsAutoIpHttpsEnabled;
                item.HttpPort = info.HttpPort;
                item.HttpsPort = info.HttpsPort;
                // An address counts as enabled when either HTTP or HTTPS is enabled, so an
                // HTTPS-only address still has its enabled flag set.
                item.IsIpv4Enabled = item.IsIpv4Enabled || item.IsIpv4HttpsEnabled;
                item.IsIpv6Enabled = item.IsIpv6Enabled || item.IsIpv6HttpsEnabled;
                item.IsAutoIpEnabled = item.IsAutoIpEnabled || item.IsAutoIpHttpsEnabled;
            }
        }
        DisableDuplicateUri();
    }
}

public class IpV4Comparer : IComparer<string> {
    public int Compare(string? x, string? y) {
        uint xResult, yResult;
        if (!string.IsNullOrEmpty(x) && !string.IsNullOrEmpty(y)) {
            xResult = ConvertIPv4StringToUInt32(x);
            yResult = ConvertIPv4StringToUInt32(y);
        }
        else {
            xResult = string.IsNullOrEmpty(x) ? 0 : ConvertIPv4StringToUInt32(x);
            yResult = string.IsNullOrEmpty(y) ? 0 : ConvertIPv4StringToUInt32(y);
        }
        return xResult.CompareTo(yResult);
    }

    private uint ConvertIPv4StringToUInt32(string ipString) {
        return BitConverter.ToUInt32([.. System.Net.IPAddress.Parse(ipString).GetAddressBytes().Reverse()]);
    }
}
