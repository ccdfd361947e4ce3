/*
 * Bindable row for the camera table. It copies one DiscoveredCameraInfo into change-notifying
 * properties and carries the command that a clicked address runs. Each setter goes through
 * SetProperty, which stores the value and raises PropertyChanged only when the value differs, so
 * the grid refreshes only the cells that changed. Equals and GetHashCode use the fourteen camera
 * values, so two rows built from the same discovery data count as equal.
 */
using CameraDiscoveryCore.Models.States;

using Prism.Commands;
using Prism.Mvvm;

using System;

namespace CameraDiscoveryTool.ViewModels;

public class ObservableCameraInfo : BindableBase
{
    private uint? _httpPort;
    private uint? _httpsPort;
    private bool _isIpv4Enabled;
    private bool _isIpv4HttpsEnabled;
    private bool _isIpv6Enabled;
    private bool _isIpv6HttpsEnabled;
    private bool _isAutoIpEnabled;
    private bool _isAutoIpHttpsEnabled;
    /// <summary>
    /// Strings start empty rather than null, so a row made with the parameterless constructor binds
    /// to blank text.
    /// </summary>
    private string _ipv4Address = string.Empty;
    private string _ipv6Address = string.Empty;
    private string _autoIpAddress = string.Empty;
    private string _macAddress = string.Empty;
    private string _modelName = string.Empty;
    private string _serialNumber = string.Empty;

    public ObservableCameraInfo()
    {
    }

    /// <summary>
    /// Reads each value from source once through the property setters. The row does not follow
    /// later changes to source. The command is stored as given, so every row built with the same
    /// command shares it.
    /// </summary>
    public ObservableCameraInfo(DiscoveredCameraInfo source, DelegateCommand<Uri> command)
    {
        MacAddress = source.MacAddress;
        HttpPort = source.HttpPort;
        HttpsPort = source.HttpsPort;
        Ipv4Address = source.Ipv4Address;
        IsIpv4Enabled = source.IsIpv4Enabled;
        IsIpv4HttpsEnabled = source.IsIpv4HttpsEnabled;
        Ipv6Address = source.Ipv6Address;
        IsIpv6Enabled = source.IsIpv6Enabled;
        IsIpv6HttpsEnabled = source.IsIpv6HttpsEnabled;
        AutoIpAddress = source.AutoIpAddress;
        IsAutoIpEnabled = source.IsAutoIpEnabled;
        IsAutoIpHttpsEnabled = source.IsAutoIpHttpsEnabled;
        ModelName = source.ModelName;
        SerialNumber = source.SerialNumber;
        OnAddressClicked = command;
    }

    public string Ipv4Address
    {
        get => _ipv4Address;
        set => SetProperty(ref _ipv4Address, value);
    }

    public string Ipv6Address
    {
        get => _ipv6Address;
        set => SetProperty(ref _ipv6Address, value);
    }

    public uint? HttpPort
    {
        get => _httpPort;
        set => SetProperty(ref _httpPort, value);
    }

    public uint? HttpsPort
    {
        get => _httpsPort;
        set => SetProperty(ref _httpsPort, value);
    }

    public string MacAddress
    {
        get => _macAddress;
        set => SetProperty(ref _macAddress, value);
    }

    public string ModelName
    {
        get => _modelName;
        set => SetProperty(ref _modelName, value);
    }


    public string SerialNumber
    {
        get => _serialNumber;
        set => SetProperty(ref _serialNumber, value);
    }

    public bool IsIpv4Enabled
    {
        get => _isIpv4Enabled;
        set => SetProperty(ref _isIpv4Enabled, value);
    }

    public bool IsIpv4HttpsEnabled
    {
        get => _isIpv4HttpsEnabled;
        set => SetProperty(ref _isIpv4HttpsEnabled, value);
    }

    public bool IsIpv6Enabled
    {
        get => _isIpv6Enabled;
        set => SetProperty(ref _isIpv6Enabled, value);
    }

    public bool IsIpv6HttpsEnabled
    {
        get => _isIpv6HttpsEnabled;
        set => SetProperty(ref _isIpv6HttpsEnabled, value);
    }

    public bool IsAutoIpEnabled
    {
        get => _isAutoIpEnabled;
        set => SetProperty(ref _isAutoIpEnabled, value);
    }

    public bool IsAutoIpHttpsEnabled
    {
        get => _isAutoIpHttpsEnabled;
        set => SetProperty(ref _isAutoIpHttpsEnabled, value);
    }

    public string AutoIpAddress
    {
        get => _autoIpAddress;
        set => SetProperty(ref _autoIpAddress, value);
    }

    /// <summary>
    /// Plain auto-property with no change notification. Reassigning it after binding does not
    /// update controls that already read it.
    /// </summary>
    public DelegateCommand<Uri> OnAddressClicked
    {
        get;
        set;
    }

    /// <summary>
    /// Compares every camera value but leaves out OnAddressClicked. For example, two rows with the
    /// same MAC, addresses, ports, flags, model and serial are equal even if their commands differ.
    /// Nullable ports compare equal when both are null.
    /// </summary>
    public override bool Equals(object? obj)
        => obj is ObservableCameraInfo info && Ipv4Address == info.Ipv4Address && Ipv6Address == info.Ipv6Address
            && HttpPort == info.HttpPort && HttpsPort == info.HttpsPort && MacAddress == info.MacAddress
            && ModelName == info.ModelName && SerialNumber == info.SerialNumber
            && IsIpv4Enabled == info.IsIpv4Enabled && IsIpv4HttpsEnabled == info.IsIpv4HttpsEnabled
            && IsIpv6Enabled == info.IsIpv6Enabled && IsIpv6HttpsEnabled == info.IsIpv6HttpsEnabled
            && IsAutoIpEnabled == info.IsAutoIpEnabled && IsAutoIpHttpsEnabled == info.IsAutoIpHttpsEnabled
            && AutoIpAddress == info.AutoIpAddress;

    /// <summary>
    /// Adds the same fourteen values that Equals compares, so equal rows hash alike. Because all of
    /// them are settable, a row must not change while it is stored as a hash key.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(Ipv4Address);
        hash.Add(Ipv6Address);
        hash.Add(HttpPort);
        hash.Add(HttpsPort);
        hash.Add(MacAddress);
        hash.Add(ModelName);
        hash.Add(SerialNumber);
        hash.Add(IsIpv4Enabled);
        hash.Add(IsIpv4HttpsEnabled);
        hash.Add(IsIpv6Enabled);
        hash.Add(IsIpv6HttpsEnabled);
        hash.Add(IsAutoIpEnabled);
        hash.Add(IsAutoIpHttpsEnabled);
        hash.Add(AutoIpAddress);
        return hash.ToHashCode();
    }
}
