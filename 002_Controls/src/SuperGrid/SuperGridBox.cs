using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Controls;

/// <summary>
/// A table in its plainest form: a header with the columns of its <see cref="Controller"/> above a SuperListBox of the
/// controller's rows, in which each shown row holds one text per column, taken from the controller's data source.
/// </summary>
public class SuperGridBox:DockPanel
{
    public readonly static DependencyProperty controllerProperty=DependencyProperty.Register(nameof(Controller),typeof(SuperGridBoxController),typeof(SuperGridBox),new FrameworkPropertyMetadata(null,onControllerChanged));
    public SuperGridBoxController Controller
    {
        get=>(SuperGridBoxController)GetValue(controllerProperty);
        set=>SetValue(controllerProperty,value);
    }
    private static void onControllerChanged(DependencyObject sender,DependencyPropertyChangedEventArgs args)
    {
        var box=(SuperGridBox)sender;
        if(args.OldValue is SuperGridBoxController oldController)
            oldController.Changed-=box.refresh;
        if(args.NewValue is SuperGridBoxController newController)
            newController.Changed+=box.refresh;
        box.rows.Controller=(args.NewValue as SuperGridBoxController)?.Rows;
        box.refresh();
    }

    private readonly StackPanel header=new StackPanel{Orientation=Orientation.Horizontal};
    private readonly SuperListBox rows=new SuperListBox();
    private readonly Dictionary<int,ContentPresenter> liveRows=new Dictionary<int,ContentPresenter>();

    public SuperGridBox()
    {
        // NOTE: the rows are added with template 0, which shows what showRow() puts in the row's presenter
        var rowFactory=new FrameworkElementFactory(typeof(ContentPresenter));
        rowFactory.SetBinding(ContentPresenter.ContentProperty,new Binding());
        rows.Resources["ItemTemplate0"]=new DataTemplate{VisualTree=rowFactory};
        rows.InternalRowsActivated+=activated=>
        {
            foreach(var (id,presenter) in activated)
            {
                liveRows[id]=presenter;
                showRow(id,presenter);
            }
        };
        rows.InternalRowsDeactivated+=ids=>
        {
            foreach(var id in ids)
                liveRows.Remove(id);
        };
        SetDock(header,Dock.Top);
        Children.Add(header);
        Children.Add(rows);
    }

    private IEnumerable<SuperGridBoxColumn> columns=>Controller?.Columns??Enumerable.Empty<SuperGridBoxColumn>();

    private void refresh()
    {
        header.Children.Clear();
        foreach(var column in columns)
            header.Children.Add(new TextBlock{Text=column.Header,Width=column.Width,TextAlignment=(TextAlignment)column.Alignment,FontWeight=FontWeights.Bold});
        foreach(var (id,presenter) in liveRows)
            showRow(id,presenter);
    }

    private void showRow(int id,ContentPresenter presenter)
    {
        var cells=Controller?.DataSource?.GetCells(id)??new List<SuperGridBoxCell>();
        var row=new StackPanel{Orientation=Orientation.Horizontal};
        foreach(var column in columns)
        {
            var text=cells.FirstOrDefault(cell=>Equals(cell.ColumnId,column.Id)).Text;
            row.Children.Add(new TextBlock{Text=text,Width=column.Width,TextAlignment=(TextAlignment)column.Alignment});
        }
        presenter.Content=row;
    }
}
