/*
 * Runs sensor acquisition on a worker thread, where each frame is the average of several readings
 * from m_pCommUSB.GetSensorData, added to the image data and reported to the child form.
 * Initialize must be called first, since it supplies the USB link, the parameters, the pixel count
 * and the two events that StartMeasure resets. StartMeasure picks MonitorThread, which repeats
 * until stopped, or MeasureThread, which ends after the scan count of frames. The caller and the
 * worker share m_bStop and m_bMeasure: StopMeasure only raises the flag, and the worker clears
 * m_bMeasure when it exits.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace VelviRa
{
    public class MeasureManager
    {
        private CommUSB m_pCommUSB = null;
        private Thread m_hMeasThread = null;
        private DataManager m_pDataManager = null;
        private ParameterData m_pParamData = null;

        private bool m_bStop = false;
        /// <summary>
        /// Set by StartMeasure before the worker starts, so IsMeasure reports true at once; the
        /// worker clears it when it exits.
        /// </summary>
        private bool m_bMeasure = false;
        private int m_nIndex = -1;

        private DataType m_objDataType = DataType.MONITOR;
        /// <summary>
        /// Pixel count per reading; it sizes both the raw and the summed buffers and is replaced in
        /// Initialize by the value from the EEPROM data.
        /// </summary>
        private ushort m_usPixelSize = VelviRaDef.D_PIXELSIZE;

        private ChildForm m_pChildForm = null;
        private ImageData m_pImageData = null;

        /// <summary>
        /// Polled without waiting by MonitorThread after each published frame; when signalled, that
        /// worker sets m_hEventThreadStopped and exits. MeasureThread reads neither event.
        /// </summary>
        private ManualResetEvent m_hEventStopThread = null;
        private ManualResetEvent m_hEventThreadStopped = null;

        public MeasureManager()
        {
        }

        /// <summary>
        /// Only raises the stop flag and resets the events; it does not wait for a running worker.
        /// </summary>
        ~MeasureManager()
        {
            Uninitialize();
        }

        private bool Uninitialize()
        {
            StopMeasure();
            if (m_hEventStopThread != null)
            {
                m_hEventStopThread.Reset();
            }
            if (m_hEventThreadStopped != null)
            {
                m_hEventThreadStopped.Reset();
            }
            return true;
        }

        public bool Initialize(ref CommUSB pCommUSB, ref DataManager pDataManager, ChildForm pChildForm)
        {
            m_pCommUSB = pCommUSB;
            m_pDataManager = pDataManager;
            m_pParamData = pDataManager.GetParameterData();
            m_pImageData = pDataManager.GetImageData();
            m_nIndex = pDataManager.GetIndex();
            m_usPixelSize = pDataManager.GetEEPROMData().m_usPixelSize;

            m_pChildForm = pChildForm;

            m_hEventStopThread = new ManualResetEvent(false);
            if (m_hEventStopThread == null)
            {
                return false;
            }
            m_hEventThreadStopped = new ManualResetEvent(false);
            if (m_hEventThreadStopped == null)
            {
                return false;
            }
            return true;
        }

        public bool StartMeasure(DataType objDataType)
        {
            // Clears a stop left from an earlier run before the new thread can read it.
            m_bStop = false;
            m_bMeasure = true;

            if (objDataType == DataType.MONITOR)
            {
                m_hMeasThread = new Thread(new ThreadStart(MonitorThread));
            }
            else
            {
                m_hMeasThread = new Thread(new ThreadStart(MeasureThread));
            }
            m_objDataType = objDataType;
            m_hMeasThread.Start();

            // The events are reset after the thread is started and must already exist, so
            // Initialize has to come first.
            m_hEventStopThread.Reset();
            m_hEventThreadStopped.Reset();

            return true;
        }

        public void StopMeasure()
        {
            // The worker notices the flag at its next check; a reading in progress finishes first,
            // and this call does not wait.
            m_bStop = true;
        }

        public void AbortMeasure()
        {
            // Raises ThreadAbortException inside the worker; its finally block still clears
            // m_bMeasure, but no end notice is sent.
            m_hMeasThread.Abort();
        }

        public bool IsMeasure()
        {
            return m_bMeasure;
        }

        public void MonitorThread()
		{
            long lRet = 1;

            ushort[] AryTemp = null;
            // Per-pixel sums of the readings in the current frame, held as double so that the sum
            // of many 16-bit values does not overflow.
            double[] AryResult = new double[m_usPixelSize];
            
            uint unAverageCount = m_pParamData.m_unAverageCount;
            uint unNumberCount = 0;
            uint unMeasureCount = 0;
            int i = 0;

            ulong ulIntegrationTime = 0;

            InformMeasureData pInformMeasureData = null;
            InformMeasureEnd pInformMeasureEnd = null;
            InformError pInformError = null;

            try
            {
                pInformMeasureData = new InformMeasureData(m_pChildForm.InformMeasureData);
                pInformMeasureEnd = new InformMeasureEnd(m_pChildForm.InformMeasureEnd);
                pInformError = new InformError(m_pChildForm.InformError);

                ulIntegrationTime = m_pParamData.m_ulIntegrationTime;

                while (true)
                {
                    if (m_bStop == false)
                    {
                        AryTemp = new ushort[m_usPixelSize];
                        lRet = m_pCommUSB.GetSensorData(ulIntegrationTime, ref AryTemp);
                        Thread.Sleep(1);
                        // A nonzero return is treated as a device error code.
                        if (lRet != 0)
                        {
                            m_bMeasure = false;
                            // Invoke blocks until the form has handled the error; the thread then
                            // returns without sending the end notice.
                            m_pChildForm.Invoke(pInformError, new object[] { (ushort)lRet });
                            return;
                        }
                        for (i = 0; i < m_usPixelSize; i++)
                        {
                            AryResult[i] += AryTemp[i];
                        }

                        ++unMeasureCount;
                        // Keeps reading until unAverageCount readings are summed; with a count of
                        // 4, the fourth reading falls through to the averaging.
                        if (unMeasureCount < unAverageCount)
                        {
                            continue;
                        }
                    }

                    // Reached at once when the stop flag was already set at the top, so a partly
                    // summed frame is dropped.
                    if (m_bStop == true)
                    {
                        break;
                    }

                    for (i = 0; i < m_usPixelSize; i++)
                    {
                        // The cast truncates the average: a pixel sum of 405 over 4 readings gives
                        // 101.25, stored as 101. The sum is cleared for the next frame, and the
                        // averages overwrite the last raw reading's array.
                        AryTemp[i] = (ushort)(AryResult[i] / unAverageCount);
                        AryResult[i] = 0;
                    }

                    ++unNumberCount;

                    m_pImageData.AddData(AryTemp, m_objDataType);
                    // unNumberCount is the 1-based count of published frames.
                    m_pChildForm.Invoke(pInformMeasureData, new object[] { unNumberCount });
                    unMeasureCount = 0;

                    if (m_hEventStopThread.WaitOne(0, true))
                    {
                        m_hEventThreadStopped.Set();
                        break;
                    }
                    if (m_bStop == true)
                    {
                        break;
                    }
                }
                m_bMeasure = false;
                // BeginInvoke queues the end notice without waiting for the form.
                m_pChildForm.BeginInvoke(pInformMeasureEnd);
            }
            catch (Exception)
            {
                // Any exception ends the thread silently, with no error or end notice sent.
                return;
            }
            finally
            {
                // Runs on every exit, including the error return and exceptions.
                m_bMeasure = false;
            }
		}

        public void MeasureThread()
        {
            long lRet = 1;

            ushort[] AryTemp = null;
            double[] AryResult = new double[m_usPixelSize];
            
            uint unAverageCount = m_pParamData.m_unAverageCount;
            uint unNumberCount = 0;
            uint unMeasureCount = 0;
            uint unScanCount = m_pParamData.m_unScanCount;
            uint unScanIndex = 0;
            int i = 0;

            ulong ulIntegrationTime = 0;

            InformMeasureData pInformMeasureData = null;
            InformMeasureEnd pInformMeasureEnd = null;
            InformError pInformError = null;

            try
            {
                pInformMeasureData = new InformMeasureData(m_pChildForm.InformMeasureData);
                pInformMeasureEnd = new InformMeasureEnd(m_pChildForm.InformMeasureEnd);
                pInformError = new InformError(m_pChildForm.InformError);

                ulIntegrationTime = m_pParamData.m_ulIntegrationTime;

                // Collects unScanCount averaged frames; unScanIndex advances only when a frame is
                // published.
                while (unScanIndex < unScanCount)
                {
                    AryTemp = new ushort[m_usPixelSize];
                    if (m_bStop == false)
                    {
                        lRet = m_pCommUSB.GetSensorData(ulIntegrationTime, ref AryTemp);
                        Thread.Sleep(1);
                        // A reading that finishes after a stop request is discarded before its
                        // result is checked or summed.
                        if (m_bStop == false)
                        {
                            if (lRet != 0)
                            {
                                m_bMeasure = false;
                                m_pChildForm.Invoke(pInformError, new object[] { (ushort)lRet });
                                return;
                            }
                            for (i = 0; i < m_usPixelSize; i++)
                            {
                                AryResult[i] += AryTemp[i];
                            }

                            ++unMeasureCount;
                            if (unMeasureCount < unAverageCount)
                            {
                                continue;
                            }
                        }
                    }

                    if (m_bStop == true)
                    {
                        break;
                    }

                    for (i = 0; i < m_usPixelSize; i++)
                    {
                        AryTemp[i] = (ushort)(AryResult[i] / unAverageCount);
                        AryResult[i] = 0;
                    }

                    ++unNumberCount;

                    m_pImageData.AddData(AryTemp, m_objDataType);
                    m_pChildForm.Invoke(pInformMeasureData, new object[] { unNumberCount });
                    unMeasureCount = 0;
                    ++unScanIndex;
                }
                m_bMeasure = false;
                // Unlike MonitorThread, the end notice is sent with Invoke, so the worker waits
                // for the form before it exits.
                m_pChildForm.Invoke(pInformMeasureEnd);
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                m_bMeasure = false;
            }
        }

    }
}
