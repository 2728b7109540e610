/*
 * Interface for Excel work through DataTable. It reads a sheet into a table, cleans and edits the
 * columns, and turns a table into a Catalog using an ExcelConfiguration and unit definitions. It
 * also writes tables and calculation reports, and lists sheet names, one row, or a whole sheet as
 * lists of strings.
 */
using System.Collections.Generic;
using System.Data;
using QUAMEREX.DL.Models;
using QUAMEREX.PL.Models;

namespace QUAMEREX.SL
{
    public interface IXlsxSrv
    {
        DataTable ExcelReadAndSaveDT(string fileName, int indexSheet, int firstRow, int maxAmountColumns = 0);
        Catalog ExcelToCatalog(DataTable dataTable, ExcelConfiguration excelConfiguration, List<CatalogUnitDefinition> catalogUnitDefinitions);
        /// <summary>
        /// This method and the two after it each take a DataTable and return one, so the edits can
        /// be chained.
        /// </summary>
        DataTable RemoveEmptyLines(DataTable dtExcel);
        string ExcelWrite(DataTable dtExcel, string outputFileName, string sheetName);
        DataTable UpdateHeaderName(DataTable dtExcel, int cellIndex, string newCellName);
        DataTable DeletecolumnInExcel(DataTable dtExcel, int cellIndex);
        bool ExportCalculateItemToExcel(string fileFullPath, List<CalculateItemM> calculateItemMs, string calctTime, string progectName);
        void ExportReutToExcel(string fileFullPath, DataTable dataReut, string calctTime, string progectName);

        List<string> GetSheetsList(string fileFullPath);
        List<string> GetExcelRow(string fileFullPath, string sheetName, int rowNumber);
        List<List<string>> GetExcelSheetData(string fileFullPath, string sheetName);
    }
}
