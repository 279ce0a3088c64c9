/*
 * Main creates the spectrometer object and passes it to StartMeasure, which walks the library
 * through initialize, device list, open, check, reading the integration time, five sensor reads,
 * close and uninitialize, in that order. When a step returns a nonzero code, the code is printed
 * in hex and returned, usually after closing and uninitializing whatever was opened first.
 * DisplayData prints each read as one console line of four-digit hex words. The device object is
 * the only state the methods share.
 */
using System;
using System.Threading;
using MELTAVO;
using Microsoft.VisualBasic;

namespace SampleAPL.SampleAPL
{
    internal static class Module1
    {
        /// <summary>
        /// The device list buffer is sized from this value plus one, giving nine slots, of which
        /// only the first is read.
        /// </summary>
        public const int D_MAX_CAMERA_DEVICE = 8;
        public const int D_SERIAL_NUMBERSIZE = 16;
        public const int D_INTEGRATION_DATASIZE = 256;
        /// <summary>
        /// Number of sensor reads that the do-while loop performs.
        /// </summary>
        public const int D_REPEAT_COUNT = 5;

        [STAThread]
        public static void Main()
        {
            long lvStatus = 0L;

            Console.WriteLine("Caltetix Minispectrometer for MS Sample Application");

            var hmsDevice = new MELTAVO.HMSUSB2();

            if (Information.IsDBNull(hmsDevice))
            {
                return;
            }

            // Read Sensor 5 times, Arrange data each line.
            lvStatus = StartMeasure(hmsDevice);

            if (lvStatus != 0L)
            {
                return;
            }
        }

        public static long StartMeasure(HMSUSB2 objHMSUSB2)
        {
            if (Information.IsDBNull(objHMSUSB2))
            {
                return 1L;
            }

            Console.WriteLine("Opening Device............");

            int iAPIStatus = Convert.ToInt32(objHMSUSB2.HMS_initialize());
            if (iAPIStatus != 0)
            {
                Console.WriteLine("Error code 0x{0:x04}: Dll Can not be Initialized.", iAPIStatus);
                return iAPIStatus;
            }

            // The library fills this array with serial numbers and sets usSensorConnected to how
            // many it found.
            var acSerialNumberList = new string[Module1.D_MAX_CAMERA_DEVICE + 1];
            int iRepeat = 0;
            long lvStatus = 0L;
            string key;
            int iTime = 0;
            ushort usSensorConnected = 0;

            iAPIStatus = Convert.ToInt32(objHMSUSB2.HMS_getDeviceList(acSerialNumberList, ref usSensorConnected));
            if (iAPIStatus != 0)
            {
                Console.WriteLine("Error code 0x{0:x04}: Module Connection list failed.", iAPIStatus);
                objHMSUSB2.HMS_unininitalize();
                return iAPIStatus;
            }

            // When no sensor is found, iAPIStatus is still 0 from the list call, so the caller
            // receives 0.
            if (usSensorConnected > 0)
            {
                key = acSerialNumberList[0];
            }
            else
            {
                Console.WriteLine("Module Connection list Nothing.");
                objHMSUSB2.HMS_unininitalize();
                return iAPIStatus;
            }

            iAPIStatus = Convert.ToInt32(objHMSUSB2.HMS_openDevice(key));

            if (iAPIStatus != 0)
            {
                Console.WriteLine("Error code 0x{0:x04}: Device can not be open.", iAPIStatus);
                return iAPIStatus;
            }

            iAPIStatus = Convert.ToInt32(objHMSUSB2.HMS_checkDevice(key));

            if (iAPIStatus != 0)
            {
                Console.WriteLine("Error code 0x{0:x04}: Device Error.", iAPIStatus);
                objHMSUSB2.HMS_closeDevice(key);
                objHMSUSB2.HMS_unininitalize();
                return iAPIStatus;
            }

            // iAPIStatus is already 0 here because the check above returns otherwise, so this
            // block always runs.
            if (iAPIStatus == 0)
            {
                // The time goes through ulong because the library uses ulong, and Convert.ToInt32
                // throws OverflowException if the device reports more than int.MaxValue.
                ulong ulTime = Convert.ToUInt64(iTime);
                lvStatus = objHMSUSB2.HMS_getIntegrationTime(key, ref ulTime);
                iTime = Convert.ToInt32(ulTime);
                iAPIStatus = Convert.ToInt32(lvStatus);

                if (iAPIStatus != 0)
                {
                    Console.WriteLine("Error code 0x{0:x04}: HMS_getIntegrationTime failed.", iAPIStatus);
                    objHMSUSB2.HMS_closeDevice(key);
                    objHMSUSB2.HMS_unininitalize();
                    return iAPIStatus;
                }

                do
                {
                    // A new buffer of 257 elements is created on each pass, and it is passed by
                    // ref, so the library may replace it.
                    ushort[] aryus_ImageData = new ushort[Module1.D_INTEGRATION_DATASIZE + 1];

                    iAPIStatus = Convert.ToInt32(objHMSUSB2.HMS_getSensorData(key, Convert.ToUInt64(iTime), ref aryus_ImageData));

                    if (iAPIStatus != 0)
                    {
                        Console.WriteLine("Error code 0x{0:x04}: HMS_getSensorData failed.", iAPIStatus);
                        objHMSUSB2.HMS_closeDevice(key);
                        objHMSUSB2.HMS_unininitalize();
                        return iAPIStatus;
                    }

                    DisplayData(aryus_ImageData);

                    // iRepeat goes from 1 to 5 across the passes, so the loop stops after the
                    // fifth read.
                    iRepeat = checked(iRepeat + 1);

                    Thread.Sleep(1);

                } while (iRepeat < Module1.D_REPEAT_COUNT);
            }

            iAPIStatus = Convert.ToInt32(objHMSUSB2.HMS_closeDevice(key));

            if (iAPIStatus != 0)
            {
                Console.WriteLine("Error code 0x{0:x04}: Device can not be closed.", iAPIStatus);
                return iAPIStatus;
            }

            iAPIStatus = Convert.ToInt32(objHMSUSB2.HMS_unininitalize());

            if (iAPIStatus != 0)
            {
                Console.WriteLine("Error code 0x{0:x04}: Uninitialize failed.", iAPIStatus);
            }

            // This is the integration time status, which is 0 by this point, so a failed
            // uninitialize is printed but not returned.
            return lvStatus;
        }

        public static bool DisplayData(ushort[] aryusImageData)
        {
            bool retValue = false;
            int iValue;
            int iLoop = 0;
            string str = "";

            iValue = 0;

            // Each element prints as four uppercase hex digits and a space, so 255 becomes "00FF
            // ". The line is as long as the array, normally 257 values. The method returns false
            // in every case.
            for (iLoop = 0; iLoop < aryusImageData.Length; iLoop++)
            {
                iValue = aryusImageData[iLoop];
                str = string.Format("{0:X04} ", iValue);
                Console.Write(str);
            }

            Console.WriteLine("");
            
            return retValue;
        }
    }
}
