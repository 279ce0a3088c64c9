using System;
using System.IO;
using MELTAVO;
using Xunit;

// The stand-in's settings are process-wide environment variables, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Gives each test its own stand-in memory file and one attached device.
    /// </summary>
    public abstract class StandInTest : IDisposable
    {
        protected readonly string m_strStateFile;

        protected StandInTest()
        {
            m_strStateFile = Path.Combine(Path.GetTempPath(), "standin_" + Guid.NewGuid().ToString("N") + ".bin");
            Environment.SetEnvironmentVariable("MELTAVO_STANDIN_FILE", m_strStateFile);
            Environment.SetEnvironmentVariable("MELTAVO_STANDIN_DEVICES", "1");
        }

        public virtual void Dispose()
        {
            Environment.SetEnvironmentVariable("MELTAVO_STANDIN_DEVICES", "1");
            File.Delete(m_strStateFile);
            File.Delete(m_strStateFile + ".1");
        }

        /// <summary>
        /// Initializes the library, opens the first listed device and returns its serial.
        /// </summary>
        protected static string OpenFirst(HMSUSB2 hms)
        {
            string[] arystrList = new string[9];
            ushort usCount = 0;
            Assert.Equal(0, hms.HMS_initialize());
            Assert.Equal(0, hms.HMS_getDeviceList(arystrList, ref usCount));
            Assert.Equal(1, usCount);
            Assert.Equal(0, hms.HMS_openDevice(arystrList[0]));
            return arystrList[0];
        }
    }
}
