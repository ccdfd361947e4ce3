/*
 * Takes over DataGrid sorting. It marks the Sorting event handled so the grid does not reorder
 * rows itself, and sends the clicked column's SortMemberPath and the next direction to the bound
 * command. Column arrows change only when the command accepts the request.
 */
using Microsoft.Xaml.Behaviors;

using Prism.Commands;

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace CameraDiscoveryTool.Interactions;

public class DataGridSortingBehavior : Behavior<DataGrid>
{
    public DelegateCommand<ListSortInfomation> Command
    {
        get => (DelegateCommand<ListSortInfomation>)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(nameof(Command), typeof(DelegateCommand<ListSortInfomation>), typeof(DataGridSortingBehavior));

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.Sorting += OnSorting;
    }

    private void OnSorting(object sender, DataGridSortingEventArgs e)
    {
        e.Handled = true;
        // No direction or descending gives ascending, and ascending gives descending. For example,
        // the first click on an unsorted column requests ascending, and the second requests
        // descending.
        var info = new ListSortInfomation { SortPath = e.Column.SortMemberPath, SortDirection = e.Column.SortDirection is ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending };
        if (Command.CanExecute(info))
        {
            Command.Execute(info);

            // Columns with the clicked path show the new direction. All other columns are cleared,
            // so only one sort arrow remains.
            foreach (var column in AssociatedObject.Columns)
            {
                if (column.SortMemberPath == e.Column.SortMemberPath)
                {
                    column.SortDirection = info.SortDirection;
                }
                else
                {
                    column.SortDirection = null;
                }
            }
        }
    }
}
