using ZalbeTia.Dialogs;

namespace Dranefen.General
{
	public sealed partial class GlobalConfiguration
	{
		private readonly string printUnitsKey = "PrintUnits";

		partial void LoadPrintDefaults()
		{
			Parameters.SetDefaultEnumParameter(printUnitsKey, default(PrintPreviewDialog.UnitsType));
		}

		/// <summary>
		/// The units the print preview measures in.
		/// </summary>
		public PrintPreviewDialog.UnitsType PrintUnits
		{
			get { return Parameters.GetEnumParameter<PrintPreviewDialog.UnitsType>(printUnitsKey); }
			set { Parameters.SetEnumParameter(printUnitsKey, value); }
		}
	}
}
