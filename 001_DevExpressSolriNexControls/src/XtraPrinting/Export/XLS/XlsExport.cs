using System.Globalization;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Export.XLS {
	/// <summary>
	/// Writes a document's text grid as an Excel workbook (.xls) of one sheet, a cell for each cell
	/// of the grid; text that reads as a number in the current culture becomes a number.
	/// </summary>
	internal class XlsExport {
		XlsExport() {
		}
		public static void Write(TextGrid grid, string sheetName, string fileName, bool showGridLines) {
			HSSFWorkbook workbook = new HSSFWorkbook();
			ISheet sheet = workbook.CreateSheet(sheetName == null || sheetName.Length == 0 ? "Document" : sheetName);
			sheet.DisplayGridlines = showGridLines;
			for(int i = 0; i < grid.Lines.Count; i++) {
				IRow row = sheet.CreateRow(i);
				string[] line = (string[])grid.Lines[i];
				for(int c = 0; c < line.Length; c++) {
					if(line[c] == null) continue;
					double number;
					if(double.TryParse(line[c], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number))
						row.CreateCell(c).SetCellValue(number);
					else
						row.CreateCell(c).SetCellValue(line[c]);
				}
			}
			using(FileStream stream = File.Create(fileName))
				workbook.Write(stream);
		}
	}
}
