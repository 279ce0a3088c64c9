using System;
using System.Runtime.InteropServices;

namespace VelviRa
{
    /// <summary>
    /// Keeps the system and the display awake while started (SetThreadExecutionState). Where
    /// the operating system has no such call, Start and Stop do nothing.
    /// </summary>
    public class PreventPowSavingManager
    {
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;
        private const uint ES_DISPLAY_REQUIRED = 0x00000002;
        private const uint ES_CONTINUOUS = 0x80000000;

        [DllImport("kernel32.dll")]
        private static extern uint SetThreadExecutionState(uint esFlags);

        private bool m_bStarted;

        public void Start()
        {
            SetState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED | ES_DISPLAY_REQUIRED);
            m_bStarted = true;
        }

        public void Stop()
        {
            SetState(ES_CONTINUOUS);
            m_bStarted = false;
        }

        private static void SetState(uint uiFlags)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            try
            {
                SetThreadExecutionState(uiFlags);
            }
            catch (Exception)
            {
                // No power management call: nothing to keep awake.
            }
        }
    }
}
