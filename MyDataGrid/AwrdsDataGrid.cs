/*
 * Extends the Infragistics data grid with a right-click menu offering Copy and Export To Excel,
 * and adds a footer row to the grid's template once the control has loaded. If records exist at
 * load time, the footer holds a label that lists the fields carrying filter conditions, with a
 * SearchBar below it. Otherwise it holds a centred hint label. The constructor wires the menu and
 * the events, the Loaded handler builds the footer, and each RecordsInViewChanged rewrites the
 * label text.
 */
using Infragistics.Windows;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.DataPresenter.ExcelExporter;
using Infragistics.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Menus;
using System;
using System.Diagnostics;


namespace MyDataGrid
{
    public class AwrdsDataGrid : XamDataGrid
    {

        /// <summary>
        /// Shared by both footer layouts and by the filter handler, which rewrites its text after
        /// load.
        /// </summary>
        Label lblFilteredItems;
        ContextMenuManager contextMenuManager1;
        XamContextMenu xamContextMenu1;
        XamMenuItem menuItemCopy;
        XamMenuItem menuItemExportToExcel;
        
        /// <summary>
        /// Begins as a separate grid that is never shown and is replaced on Loaded by the sender,
        /// which is this control; Copy and Export act on whatever grid it holds at click time.
        /// </summary>
        XamDataGrid myDataGrid;
        public AwrdsDataGrid()
        {
            lblFilteredItems= new Label();
            contextMenuManager1 = new ContextMenuManager();
            xamContextMenu1 = new XamContextMenu();
            menuItemCopy = new XamMenuItem() { Header = "Copy" };
            menuItemExportToExcel = new XamMenuItem() { Header = "Export To Excel" };
            myDataGrid = new XamDataGrid();

            // The layout is built on the first Loaded because the template's Grid only exists
            // after the template is applied.
            this.Loaded += myGrid_Loaded;
            this.RecordsInViewChanged += myGrid_RecordsInViewChanged;
            menuItemCopy.Click += menuItemCopy_Click;
            menuItemExportToExcel.Click += menuItemExportToExcel_Click;
            
                // Attaching the manager to this control makes the menu open on right-clicks over
                // this grid; items appear in the order they are added.
                Infragistics.Controls.Menus.ContextMenuService.SetManager(this, this.contextMenuManager1);
                this.contextMenuManager1.ContextMenu = this.xamContextMenu1;
            this.xamContextMenu1.Items.Add(this.menuItemCopy);
            this.xamContextMenu1.Items.Add(this.menuItemExportToExcel);
        }

        void myGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // A later Loaded (the control re-hosted) finds the layout already in the template.
            this.Loaded -= myGrid_Loaded;
            // The handler is attached to this control's own Loaded event, so sender is this
            // control.
            myDataGrid = sender as XamDataGrid;
                
            // The footer goes into the first Grid found below this control in its visual tree.
            Grid grid=Utilities.GetDescendantFromType(myDataGrid, typeof(Grid), false) as Grid;
            // The label and search bar are added only if records exist when the control loads.
            // With no records only the hint is shown, and the search bar is never created for this
            // instance.
            if (grid != null && myDataGrid.Records.Count>0)
            {
                // The Auto row is appended last, and the footer is placed with
                // RowDefinitions.Count - 1; for a template Grid with 2 rows, the new row and the
                // footer both get index 2.
                grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto});
                Grid grd = new Grid();
                grd.HorizontalAlignment = HorizontalAlignment.Stretch;
                grd.VerticalAlignment = VerticalAlignment.Top;

                // The star row gives the label the spare height, and the Auto row keeps the search
                // bar at its natural size.
                grd.RowDefinitions.Add(new RowDefinition(){ Height = new GridLength(1, GridUnitType.Star)});
                grd.RowDefinitions.Add(new RowDefinition(){ Height = GridLength.Auto});

                lblFilteredItems.VerticalAlignment = VerticalAlignment.Bottom;
                lblFilteredItems.HorizontalAlignment = HorizontalAlignment.Left;

                Grid.SetRow(lblFilteredItems, 0);
                grd.Children.Add(lblFilteredItems);

                SearchBar searchBar = new SearchBar();
                Grid.SetRow(searchBar, 1);
                grd.Children.Add(searchBar);

                Grid.SetRow(grd, grid.RowDefinitions.Count - 1);
                // Spans every column. Math.Max keeps the span at 1 when the template declares no
                // columns, because such a Grid still has one implicit column.
                Grid.SetColumnSpan(grd, Math.Max(1, grid.ColumnDefinitions.Count));
                grid.Children.Add(grd);

            }
            else if (grid != null)
            {
                // A star row here takes the remaining height, so the bottom-aligned hint sits at
                // the foot of the control.
                grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

                lblFilteredItems.Visibility = Visibility.Visible;
                lblFilteredItems.Content = "Please Select A Search Criteria";
                lblFilteredItems.VerticalAlignment = VerticalAlignment.Bottom;
                lblFilteredItems.HorizontalAlignment = HorizontalAlignment.Center;

                Grid.SetRow(lblFilteredItems, grid.RowDefinitions.Count - 1);
                Grid.SetColumnSpan(lblFilteredItems, Math.Max(1, grid.ColumnDefinitions.Count));
                grid.Children.Add(lblFilteredItems);

            }
        }

        void myGrid_RecordsInViewChanged(object sender, RecordsInViewChangedEventArgs e)
        {
            string str = string.Empty;
            XamDataGrid grid = sender as XamDataGrid;

            // With no records the label is left alone, so the hint set on load stays until records
            // appear.
            if (grid.Records.Count > 0)
            {
                // Only the first field layout is read, and a field is listed once per filter that
                // has at least one condition; filters on Name and City give "Filtered Fields:
                // Name,City,".
                foreach (RecordFilter filter in grid.FieldLayouts[0].RecordFilters)
                {
                    if (filter.Conditions.Count > 0)
                    {
                        str += filter.FieldName + ",";
                    }
                }

                lblFilteredItems.Content = "Filtered Fields: " + str;
                lblFilteredItems.VerticalAlignment = VerticalAlignment.Bottom;
                lblFilteredItems.HorizontalAlignment = HorizontalAlignment.Left;
            }
        }

        void menuItemExportToExcel_Click(object sender, EventArgs e)
        {
            string filename = "Workbook1.xlsx";
            try
            {
                // The exporter must exist as a resource keyed "Exporter", looked up from this
                // control upward; if it is missing, the cast yields null and Export throws into
                // the catch below.
                var exporter = (DataPresenterExcelExporter)this.TryFindResource("Exporter");
                var options = new ExportOptions();
                // Exceeding Excel's sheet limits then raises an exception, which the catch reports
                // in a message box.
                options.FileLimitBehaviour = FileLimitBehaviour.ThrowException;

                // The file name is relative, so the workbook is written to the process's current
                // working directory.
                exporter.Export(myDataGrid, filename, Infragistics.Documents.Excel.WorkbookFormat.Excel2007, options);
                // Starting the workbook by file name hands it to the application associated with
                // .xlsx; disposing the Process object releases only this handle and leaves that
                // application running.
                using (Process ps = new Process())
                {
                    ps.StartInfo.FileName = filename;
                    ps.Start();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        
        void menuItemCopy_Click(object sender, EventArgs e)
        {
            // Runs the grid's built-in Copy command on its current selection.
            myDataGrid.ExecuteCommand(DataPresenterCommands.Copy);
        }
    }
}
