/*
 * Each value is the index of the product's flag in an unlock key's product array, so values must
 * stay fixed; numbering restarts at 27 and SharedSrc is 100.
 */
namespace Syncfusion.Install.Utils
{
	public enum Products { ChartBin, ChartSrc, EditBin, EditSrc, GridBin, GridSrc, ToolsBin, ToolsSrc, Obfuscate, DiagramBin, DiagramSrc, GroupingBin,GroupingSrc, XlsIOBin, 
						   XlsIOSrc, ReportsBin, ReportsSrc, CalculateBin, CalculateSrc, PdfBin, PdfSrc, HtmluiBin, HtmluiSrc, DocIOBin, DocIOSrc, BarcodeBin=27, BarcodeSrc, ScheduleBin, ScheduleSrc, SharedSrc = 100 };
}
