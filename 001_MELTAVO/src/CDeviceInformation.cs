using System;

namespace MELTAVO
{
	/// <summary>
	/// Device information block (unit, sensor, serial, wavelength limits).
	/// </summary>
	public class CDeviceInformation
	{
		public String m_strUnit = "";
		public String m_strSensor = "";
		public String m_strSerial = "";
		public Int64 m_lUpperWavelength;
		public Int64 m_lLowerWavelongth;
	}
}
