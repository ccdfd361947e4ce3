/*
 * Sort request: column's SortMemberPath and the direction to apply.
 */
using System.ComponentModel;

namespace CameraDiscoveryTool.Interactions;

public class ListSortInfomation
{
    public string SortPath { get; set; } = null!;

    public ListSortDirection SortDirection { get; set; }
}
