// Stand-in for the Windows removal watcher of the USB spectrometer driver.
// It keeps the device path; the stand-in reports a removal through WinUSB_checkDevice.
namespace MELTAVO
{
    internal class USBRemovableCheck
    {
        private string m_strDevicePath;

        public void SetDevicePath(string devicePath)
        {
            m_strDevicePath = devicePath;
        }
    }
}
