/*
 * Drives one USB-attached device through the WinUSB object in winusb, using three pipe IDs:
 * requests go out on eOut, command replies and firmware-update status come back on eIn1, and
 * sensor samples are read from eIn2. SendRequest frames a command behind an 8-entry header, and
 * RecvResponse strips a 12-entry header and returns its status field. GetCaptureStatus pairs the
 * two, retries while the device reports busy, and maps the result through GetErrorCode into
 * E_HMSErrCode. GetSensorData polls that status until capture is no longer in progress, then
 * GetData reads 256 16-bit samples. The constructor leaves winusb and the pipe IDs unset, so they
 * must be assigned before any transfer method is called.
 */
using System;
using System.Linq;
using MELTAVO;
using System.Diagnostics;

namespace MELTAVO
{
    internal class CamDevice
    {
        public string m_strSerial;
        public bool m_bOpen;
        /// <summary>
        /// Set while GetSensorData runs and cleared when it finishes normally.
        /// </summary>
        public bool m_bCaptureFlag;
        public int m_nIndex;
        public USBRemovableCheck m_USBRMVCHK;
        public WinUSB winusb;
        /// <summary>
        /// Pipe ID that SendRequest resets and then writes every request to.
        /// </summary>
        public byte eOut;
        /// <summary>
        /// Pipe ID for replies: RecvResponse, RecvResponseFirmUpdate and RecvResponseFirmUpdate2
        /// all read from it.
        /// </summary>
        public byte eIn1;
        /// <summary>
        /// Pipe ID that GetData reads the 512-byte sample block from.
        /// </summary>
        public byte eIn2;
        public System.Threading.Mutex m_pDevMutex;                 // initial device mutex pointer
        private System.Threading.Mutex m_Mutex;

        /// <summary>
        /// Held only in memory: GetIntegrationTime and SetIntegrationTime exchange nothing with the
        /// device.
        /// </summary>
        protected ulong m_ulIntegrationTime;
        protected long m_lGain;

        public CamDevice()
        {
            m_Mutex = new System.Threading.Mutex();

            m_ulIntegrationTime = 0;
            m_lGain = 0;

            m_bCaptureFlag = false;
            m_strSerial = "";
        }

        /// <summary>
        /// Sends one command frame made of an 8-entry header (command, then payload length)
        /// followed by nNumberOfBytesToWrite payload entries, so a 4-byte payload sends 12 bytes.
        /// It returns the pipe write result, or false if any step throws, for example when
        /// lpWriteBuffer is shorter than nNumberOfBytesToWrite. A null lpWriteBuffer sends a
        /// zero-filled payload of the given length.
        /// </summary>
        public bool SendRequest(
            uint dwCommand,
            Char[] lpWriteBuffer,
            uint nNumberOfBytesToWrite)

        {
            ModuleComm.CAMERA_COMM_FORMAT pCommFormat = null;
            bool bRet = false;
            uint writeLen = 0;
            uint nBytes = nNumberOfBytesToWrite + 8;
            try
            {

                pCommFormat = new ModuleComm.CAMERA_COMM_FORMAT();
                if (pCommFormat != null)
                {
                    pCommFormat.dwCommand = dwCommand;
                    pCommFormat.dwLen = nNumberOfBytesToWrite;

                    // Sizes the payload to exactly the declared length, so GetArrayChar fills
                    // writeBuffer to its last entry.
                    Array.Resize(ref pCommFormat.byData, (int)nNumberOfBytesToWrite);

                    if (lpWriteBuffer != null)
                    {
                        Array.Copy(lpWriteBuffer, 0, pCommFormat.byData, 0, nNumberOfBytesToWrite);
                    }

                    writeLen = nBytes;

                    Char[] writeBuffer = new Char[writeLen];
                    pCommFormat.GetArrayChar(writeBuffer);
                    // The out pipe is reset before every write, not only on error.
                    winusb.WinUSB_resetPipe(eOut);

                    byte[] writeData = new byte[writeBuffer.Length];

                    // Each char is narrowed to a byte, and the cast keeps only its low 8 bits.
                    for (int index = 0; index < writeBuffer.Length; ++index)
                    {
                        writeData[index] = (byte)writeBuffer[index];
                    }

                    bRet = winusb.WinUSB_writePipe(eOut, writeData, ref writeLen, IntPtr.Zero);
                }
            }
            catch (System.Exception )
            {
                bRet = false;
            }
            return bRet;
        }


        /// <summary>
        /// Reads one reply from eIn1, made of a 12-entry header (command, length, status) plus
        /// nNumberOfBytesToRead payload entries. It copies the payload into lpRecBuffer when one is
        /// given, reports the total received count including the header in lpNumberOfBytesRead, and
        /// returns the header's status field. It returns 1 if the pipe read fails and 0 if any step
        /// throws. Passing a null buffer and 0 bytes, as GetCaptureStatus does, reads the header
        /// alone.
        /// </summary>
        public long RecvResponse(
            ref Char[] lpRecBuffer,
            uint nNumberOfBytesToRead,
            ref ulong lpNumberOfBytesRead)
           
        {
            long lRet = 1;

            ModuleComm.CAMERA_COMM_FORMAT_RES pCommFormat = null;

            int nIndex = 0;
            uint nBytes = 0;
            Char[] buf = null;

            try
            {
                pCommFormat = new ModuleComm.CAMERA_COMM_FORMAT_RES();
                nBytes = nNumberOfBytesToRead + 12;
                winusb.WinUSB_resetPipe(eIn1);

                byte[] readData = new byte[nBytes];

                // The caller's buffer contents are preloaded into the read buffer. A buffer longer
                // than nNumberOfBytesToRead + 12 makes this loop throw, which ends in a return of
                // 0.
                if (lpRecBuffer != null)
                {
                    for (Int32 index = 0; index < lpRecBuffer.Length; ++index)
                    {
                        readData[index] = (byte)lpRecBuffer[index];
                    }
                }

                // nBytes is passed by reference, and after the call the code uses it as the count
                // actually received.
                if (!winusb.WinUSB_readPipe(eIn1, readData, ref nBytes, IntPtr.Zero))
                {
                    return (1);
                }

                // byData must be sized before SetArrayChar, which copies exactly byData.Length
                // payload entries after the header.
                Array.Resize(ref pCommFormat.byData, (int)nNumberOfBytesToRead);
                // Sized to the bytes actually received rather than to the requested count.
                buf = new Char[nBytes];

                for (Int32 index = 0; index < nBytes; index++)
                {
                    buf[index] = (char)readData[index];
                }
                pCommFormat.SetArrayChar(buf);

                // The payload starts after the three 4-entry header fields.
                nIndex = 12;

                if (lpRecBuffer != null)
                {
                    Array.Copy(buf, nIndex, lpRecBuffer, 0, nNumberOfBytesToRead);
                }
                lpNumberOfBytesRead = nBytes;

                lRet = pCommFormat.lStatus;
            }
            catch (System.Exception)
            {
                lRet = 0;
            }
            return lRet;
        }

        /// <summary>
        /// Reads a bare 4-byte status word from eIn1, with no header, and returns it as a number.
        /// It returns 1 if allocation or the read fails. The bytes are reversed before
        /// ChngType.AryCharToLong decodes them, the same treatment the framed headers get. Bytes
        /// the device does not send stay zero from the Array.Clear below.
        /// </summary>
        public long RecvResponseFirmUpdate()
        {
            uint nBytes = 4;

            uint nBytesRead = 0;

            byte[] aryucRecBuffer = null;
            Char[] buf = null;
            bool bRet = false;
            ulong ulStatus = 0;
            Trace.WriteLine("RecvResponseFirmUpdate unReadSize = " + nBytes.ToString());

            try
            {
                aryucRecBuffer = new byte[nBytes];
                buf = new char[nBytes];
            }
            catch (System.Exception)
            {
                return (1);
            }

            Array.Clear(aryucRecBuffer, 0, aryucRecBuffer.Length);

            nBytesRead = nBytes;

            bRet = winusb.WinUSB_readPipe(eIn1, aryucRecBuffer, ref nBytesRead, IntPtr.Zero);

            if (!bRet)
            {
                Trace.WriteLine("RecvResponseFirmUpdate\tWinUSB_readPipe bRet = " + bRet.ToString());
                return (1);
            }

            Array.Reverse(aryucRecBuffer);


            Array.Copy(aryucRecBuffer, 0, buf, 0, 4);

            ulStatus = ChngType.AryCharToLong(buf);

            Trace.WriteLine("RecvResponseFirmUpdate\tulStatus = " + ulStatus.ToString());

            return (long)ulStatus;

        }


        //*********************************************************************
        /// <summary>
        /// Acquire the data form sensor.
        /// </summary>
        /// <param name="ulRetryCount">Retry count for the capture status request.</param>
        /// <param name="bIntegrationTimeFlag">A flag indicating whether using
        /// integration time or not.</param>
        /// <param name="aryusIntegrationData">Array to store the Integration data.</param>
        /// <returns>
        /// if SUCCESS, return 0
        /// else an error code
        /// </returns>
        //*********************************************************************
        public long GetSensorData(ulong ulRetryCount, bool bIntegrationTimeFlag, ushort[] aryusIntegrationData)
        {


            long lRet = 1;


            DateTime dtStart = DateTime.Now; 
            string str = "";



            // Raised before polling, so that clearing it during the loop can end a capture still
            // reported as in progress.
            m_bCaptureFlag = true;

            do{

                // Each poll can itself retry a busy reply up to ulRetryCount + 1 times, and no
                // delay is placed between polls.
                lRet = GetCaptureStatus(ulRetryCount);

                // A still-capturing status keeps the loop going unless m_bCaptureFlag has been
                // cleared meanwhile. In that case the status is forced to 0 and the data is read
                // at once.
                if(lRet == (long)E_HMSErrCode.HMS_nowCapturing)
                {
                    if (!m_bCaptureFlag) {
                        lRet = 0;
                    }
                }else if(lRet != 0) {
                    // Any other non-zero E_HMSErrCode, such as HMS_notAccess after the busy
                    // retries run out, is returned without reading data.
                    return lRet;    
                }

            }while (lRet == (long)E_HMSErrCode.HMS_nowCapturing);

            // Reached only with lRet 0, so the method's result is whatever GetData reports.
            lRet = GetData( aryusIntegrationData);




            DateTime dtEnd = DateTime.Now;

            Trace.WriteLine("GetDAta lRet = " + lRet.ToString());



            // Wall-clock time from the first status poll to the end of the read, written to the
            // trace log.
            str = string.Format("TotalTime = {0}ms", dtEnd.Subtract(dtStart).TotalMilliseconds);
            Trace.WriteLine(str);

            m_bCaptureFlag = false;
            return lRet;
        }


        //*********************************************************************
        /// <summary>
        /// Get the data for sensor.
        /// </summary>
        /// <param name="aryusIntegrationData"></param>
        /// <returns>
        /// if SUCCESS, return 0
        /// else if ERROR, return 1
        /// </returns>
        //*********************************************************************
        public long GetData(ushort[] aryusIntegrationData)
        {
            long lRet = 1;

            uint nBytesRead = 0;

            byte[] aryucRecBuffer = null;

            try{
                aryucRecBuffer = new byte[512];
            }
            catch (System.Exception)
            {
                return (1);
            }
            Array.Clear(aryucRecBuffer, 0, aryucRecBuffer.Length);

            // Requests one 512-byte block, which holds exactly the 256 two-byte samples decoded
            // below.
            nBytesRead = 512;

            Trace.WriteLine("DLL::GetData = " + nBytesRead.ToString());

            if (winusb.WinUSB_readPipe(eIn2, aryucRecBuffer, ref nBytesRead, IntPtr.Zero))
            {
                lRet = 0;

            }
            else
            {
                lRet = 1;
            }

            if (lRet == 0)
            {

                int index = 0;
                // Samples are little-endian: entry i is byte 2i plus 256 times byte 2i+1, so the
                // bytes 0x34, 0x12 give 0x1234 (4660). The caller's array must hold at least 256
                // entries. Bytes the read does not deliver remain zero from the clear above.
                for (; index < 256; ++index)
                {
                    aryusIntegrationData[index] = (ushort)(aryucRecBuffer[index * 2] + (ushort)(aryucRecBuffer[index * 2 + 1] * 256));
                }

            }


        
            return (lRet);
        }



        /// <summary>
        /// Asks for the capture status with a COM_GET_CAPTURE_STATUS request that has no payload,
        /// reads the header-only reply, and returns the status translated by GetErrorCode. A busy
        /// reply is retried while ulRetryCount &gt;= the attempt count, so ulRetryCount 2 allows
        /// three attempts and 0 allows one. Still busy at the end gives HMS_notAccess. A failed
        /// send gives status 0, which becomes HMS_unsuccess.
        /// </summary>
        public long GetCaptureStatus(ulong ulRetryCount)
        {
            long lRet = 1;
            bool bRet = false;
            uint ulWriteSize = 0;
            ulong ulRead = 0;
            ulong ulRetryIndex = 0;

            char[] lpRecBuffer = null;

            do
            {
                bRet = SendRequest(
                    (uint)E_COMMAND_LIST.COM_GET_CAPTURE_STATUS,
                    null,
                    ulWriteSize);

                                // The send flag is recoded so that 1 means the send worked. A
                                // failed send leaves 0, which GetErrorCode reads as
                                // COM_RESULT_FAILED.
                                if (bRet)
                {
                    lRet = 1;         
                }
                else
                {
                    lRet = 0;         
                }

                if (lRet != 1)
                {
                    break;
                }

                lRet = RecvResponse(
                    ref lpRecBuffer,
                    0,
                    ref ulRead);

                if (lRet != (long)E_DEVICE_STS.COM_RESULT_BUSY)
                {
                    break;
                }
                
                ulRetryIndex++;

            } while (ulRetryCount >= ulRetryIndex);

            lRet = GetErrorCode(lRet);

            return lRet;


        }

        /// <summary>
        /// Queries firmware-update progress. It sends command 0 with no payload, reads a 6-byte
        /// reply of three 16-bit fields (type, status, progress), and turns them into a number,
        /// using ulDataSize to scale the progress. It returns -1 if the send fails, the reply is
        /// not exactly 6 bytes, the type word is not 0x55AA, or the status is 0x8000 or
        /// unrecognised. It returns 100 on status 0xFFFF.
        /// </summary>
        public long GetFirmUpStatus(ulong ulRetryCount, ulong ulDataSize)
        {
            long lRet = 1;
            bool bRet = false;
            bool bRet2 = false;
            int nRetryCount = 0;
            ulong ulRead = 0;
            ulong ulReadSize = 0;
            ushort usFirmType = 0;
            ushort usFirmStatus;
            ushort usFirmProg;
            byte[] aryucRead = null;
            byte[] aryFirmRead = null;
            int index = 0;

            try
            {
                aryFirmRead = new byte[6];
                aryucRead = new byte[2];
            }
            catch (System.OutOfMemoryException)
            {
                return (lRet);
            }


            Array.Clear(aryFirmRead, 0, aryFirmRead.Length);
            Array.Clear(aryucRead, 0, aryucRead.Length);

            // Converts the total byte count into 128-byte blocks, the unit the progress word is
            // compared against. Sizes under 128 give 0 blocks, which the status-1 case turns into
            // 99 without dividing.
            ulDataSize /= 128;
            ulReadSize = 0x6;


            // Only read failures are retried: a failed send ends the loop at once, while a failed
            // read repeats the send and read for up to ulRetryCount + 1 attempts.
            do
            {
                bRet = SendRequest(
                    0,
                    null,
                    0
                    );

            
                if (bRet )
                {
                    lRet = 0;
                }
                else
                {
                    lRet = -1;
                }

                if (lRet != 0)
                {
                    break;
                }
                bRet2 = RecvResponseFirmUpdate2(aryFirmRead,
                    (uint)ulReadSize,
                    ref ulRead);

                    
                nRetryCount++;
            } while (!bRet2 && ulRetryCount >= (ulong)nRetryCount);

            if (lRet != 0)
            {
                return lRet;
            }

            // ulRead is written only when a read succeeds, so exhausting the retries leaves it 0
            // and returns -1 here.
            if (ulRead != ulReadSize)
            {
                return (-1);
            }
            byte[] buf = new byte[2];
            if (buf == null)
            {
                return (-1);
            }
            Char[] c = new char[2];
            if (c == null)
            {
                return (-1);

            }

            // Each field is byte-reversed in place before decoding, the same treatment as the
            // framed headers.
            Array.Reverse(aryFirmRead, index, 2);
            Array.Copy(aryFirmRead, index, buf, 0, 2);
            c[0] = (char)buf[0]; c[1] = (char)buf[1];
            usFirmType = ChngType.AryCharToShort(c);

            index += 2;
            Array.Reverse(aryFirmRead, index, 2);
            Array.Copy(aryFirmRead, index, buf, 0, 2);
            c[0] = (char)buf[0]; c[1] = (char)buf[1];
            usFirmStatus = ChngType.AryCharToShort(c);
            index += 2;
            Array.Reverse(aryFirmRead, index, 2);
            Array.Copy(aryFirmRead, index, buf, 0, 2);
            c[0] = (char)buf[0]; c[1] = (char)buf[1];
            usFirmProg = ChngType.AryCharToShort(c);

            if (usFirmType != 0x55AA)
            {
                return (-1);
            }

            switch (usFirmStatus)
            {
                case 0x0000:
                    // Status 0 reports the progress word plus one, so a progress word of 3 returns
                    // 4.
                    lRet = usFirmProg + 1;
                    break;

                case 0x0001:
                    // Once the progress word reaches the block count, 99 is returned instead of a
                    // scaled value.
                    if (ulDataSize > usFirmProg)
                    {
                        // Scales block progress into the range 5 to 95, multiplying before
                        // dividing so integer division keeps precision. For example, with
                        // ulDataSize 25600 (200 blocks) and progress 100, 5 + 9000 / 200 = 50.
                        lRet = (long)(5 + 90 * (ulong)usFirmProg / ulDataSize);		//Set 5=start, 100=Complete

                    }
                    else
                    {
                        lRet = 99;
                    }
                    break;


                case 0x8000:
                    lRet = -1;
                    break;

                case 0xFFFF:
                    lRet = 100;	//Set 100=Complete
                    break;
                default:
                    lRet = -1;
                    break;


            }
                Trace.WriteLine("lRet = " + lRet.ToString());


            return (lRet);
        }

    /// <summary>
    /// Reads up to unNumberOfBytesToRead bytes from eIn1 into a temporary buffer, then copies only
    /// the count actually received into aryucRecBuffer and reports that count. It returns false if
    /// allocation or the read fails, and in that case neither the buffer nor ulNumberOfBytesRead
    /// changes. aryucRecBuffer must hold at least the requested count.
    /// </summary>
    public bool RecvResponseFirmUpdate2(byte[] aryucRecBuffer, uint unNumberOfBytesToRead,
            ref ulong ulNumberOfBytesRead)
        {
            bool bRet = false;

            uint unReadSize = 0;
            uint unRead = unNumberOfBytesToRead;




            byte[] aryucRead = null;


            try
            {
                aryucRead = new byte[unRead];
            }
            catch (System.OutOfMemoryException)
            {
                return (false);
            }
            Array.Clear(aryucRead, 0, aryucRead.Length);

            unReadSize = unRead;


            bRet = winusb.WinUSB_readPipe(eIn1, aryucRead, ref unReadSize, IntPtr.Zero);

            if (!bRet)
            {

                Trace.WriteLine("RecvResponseFirmUpdate\tWinUSB_readPipe bRet = " + bRet.ToString());
                return (false);
            }

            Array.Copy(aryucRead, 0, aryucRecBuffer, 0, unReadSize);

            ulNumberOfBytesRead = unReadSize;


            return (true);
        }



        /// <summary>
        /// Translates a device status (E_DEVICE_STS) into E_HMSErrCode. Negative input gives 1.
        /// Success and data-acquired give HMS_success, busy gives HMS_notAccess, measure-continue
        /// gives HMS_nowCapturing, and timeout gives HMS_timeOutErr. Failed, discontinued and
        /// boot-mode give HMS_unsuccess.
        /// </summary>
        public long GetErrorCode(long lErrNo)
        {
            long lRet = 0;
            if (lErrNo < 0L)
            {
                return 1L;
            }
            switch ( lErrNo)
            {

                case (long)E_DEVICE_STS.COM_RESULT_FAILED:
                    lRet = (long)E_HMSErrCode.HMS_unsuccess;
                    break;
                case (long)E_DEVICE_STS.COM_RESULT_SUCCESS:
                    lRet = (long)E_HMSErrCode.HMS_success;
                    break;
                case (long)E_DEVICE_STS.COM_RESULT_BUSY:
                    lRet = (long)E_HMSErrCode.HMS_notAccess;
                    break;
                case (long)E_DEVICE_STS.COM_RESULT_DATA_MEASURE_CONTINUE:
                    lRet = (long)E_HMSErrCode.HMS_nowCapturing;
                    break;
                case (long)E_DEVICE_STS.COM_RESULT_DATA_ACQUIRED:
                    lRet = (long)E_HMSErrCode.HMS_success;
                    break;
                case (long)E_DEVICE_STS.COM_RESULT_DATA_MEASURE_DISCONTINUE:
                    lRet = (long)E_HMSErrCode.HMS_unsuccess;
                    break;
                case (long)E_DEVICE_STS.COM_RESULT_BOOT_MODE:
                    lRet = (long)E_HMSErrCode.HMS_unsuccess;
                    break;
                case (long)E_DEVICE_STS.COM_RESULT_TIMEOUT:
                    lRet = (long)E_HMSErrCode.HMS_timeOutErr;
                    break;
            }

            return lRet;
        }

        public bool CheckDevice()
        {
            bool bRet = false;
            if (winusb.WinUSB_checkDevice())
            {
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// Returns the stored value only, which the constructor sets to 0; no request is sent to
        /// the device.
        /// </summary>
        public ulong GetIntegrationTime()
        {
            return m_ulIntegrationTime;
        }

        public void SetIntegrationTime(ulong ulIntegrationTime)
        {
            m_ulIntegrationTime = ulIntegrationTime;
        }



 
    }
}
