// A stand-in for the Infragistics controls, which no registry serves: writes workbooks with ClosedXML.
using ClosedXML.Excel;
using Infragistics.Documents.Excel;

namespace Infragistics.Windows.DataPresenter.ExcelExporter
{
    public class DataPresenterExcelExporter
    {
        /// <summary>
        /// Writes the grid's data records to fileName as .xlsx: a first row of field names, then a
        /// row a record, a column a cell. ClosedXML throws past the sheet's limits, as
        /// FileLimitBehaviour.ThrowException asks.
        /// </summary>
        public void Export(XamDataGrid grid, string fileName, WorkbookFormat format, ExportOptions options)
        {
            using (var workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.AddWorksheet("Sheet1");
                int row = 2;
                foreach (DataRecord record in RecordCollection.Create(grid.Items, false))
                {
                    int column = 1;
                    foreach (Cell cell in record.Cells)
                    {
                        if (row == 2) sheet.Cell(1, column).Value = cell.Name;
                        sheet.Cell(row, column++).Value = XLCellValue.FromObject(cell.Value);
                    }
                    row++;
                }
                workbook.SaveAs(fileName);
            }
        }
    }

    public class ExportOptions
    {
        public FileLimitBehaviour FileLimitBehaviour { get; set; }
    }

    public enum FileLimitBehaviour
    {
        ThrowException
    }
}

namespace Infragistics.Documents.Excel
{
    public enum WorkbookFormat
    {
        Excel2007
    }
}
