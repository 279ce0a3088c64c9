// Stand-in for the Windows SetupAPI device enumeration of the USB spectrometer driver.
// It reports the number of stand-in devices (see WinUSB.cs, MELTAVO_STANDIN_DEVICES).
namespace MELTAVO
{
    internal static class SetupAPI
    {
        public static int getDeviceList()
        {
            return WinUSB.DeviceCount();
        }
    }
}
