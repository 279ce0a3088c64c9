using System;

namespace MELTAVO
{
	/// <summary>
	/// Series information block (vendor, product, firmware, reserve, library).
	/// </summary>
	public class CSeriesInformation
	{
		public String m_strVender = "";
		public String m_strProduct = "";
		public String m_strFirmware = "";
		public String m_strReserve = "";
		public String m_strLibrary = "";
	}
}
