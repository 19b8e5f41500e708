namespace TellaRa.Formats
{
	// rows of ViewCells.ReportPartialMBData: Name over Details
	public class TMRepPartialList : TMTextCellListView
	{
	}
}
