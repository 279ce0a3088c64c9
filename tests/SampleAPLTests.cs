/*
 * Runs the sample application's StartMeasure with Console.Out redirected into a StringWriter and
 * checks the printed text. With a device present it expects a header plus five lines of
 * hexadecimal spectrum values. When the environment variable reports no devices it expects return
 * code 1 and an error message.
 */
using System;
using System.IO;
using MELTAVO;
using Xunit;

namespace Tests
{
    public class SampleAPLTests : StandInTest
    {
        [Fact]
        public void StartMeasurePrintsFiveSpectraFromTheDevice()
        {
            // The old writer is restored in finally, so later output is not captured even if
            // StartMeasure throws.
            TextWriter pOld = Console.Out;
            StringWriter pOut = new StringWriter();
            Console.SetOut(pOut);
            long lRet;
            try
            {
                lRet = SampleAPL.SampleAPL.Module1.StartMeasure(new HMSUSB2());
            }
            finally
            {
                Console.SetOut(pOld);
            }

            Assert.Equal(0, lRet);
            // Splitting on newline alone leaves a trailing carriage return where lines end in CR
            // LF, hence the TrimEnd and Trim calls.
            string[] arystrLines = pOut.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal("Opening Device............", arystrLines[0].TrimEnd());
            Assert.Equal(6, arystrLines.Length);
            for (int i = 1; i < 6; ++i)
            {
                // Each value is parsed as hexadecimal, and 257 space-separated values are expected
                // per spectrum line.
                string[] arystrValues = arystrLines[i].Trim().Split(' ');
                Assert.Equal(257, arystrValues.Length);
                // the device's lamp line stands above its dark level; the 257th value is unused
                Assert.True(Convert.ToInt32(arystrValues[128], 16) > Convert.ToInt32(arystrValues[0], 16) + 1000);
                Assert.Equal("0000", arystrValues[256]);
            }
        }

        [Fact]
        public void StartMeasureReportsAMissingDevice()
        {
            Environment.SetEnvironmentVariable("MELTAVO_STANDIN_DEVICES", "0");
            TextWriter pOld = Console.Out;
            StringWriter pOut = new StringWriter();
            Console.SetOut(pOut);
            try
            {
                Assert.Equal(1, SampleAPL.SampleAPL.Module1.StartMeasure(new HMSUSB2()));
            }
            finally
            {
                Console.SetOut(pOld);
            }
            Assert.Contains("Error code 0x0001: Dll Can not be Initialized.", pOut.ToString());
        }
    }
}
