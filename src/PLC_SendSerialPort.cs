/*
 * Sends fixed byte sequences to a caller-supplied SerialPort, pausing with Thread.Sleep after each
 * write so the bytes go out as separate, spaced frames. Every method starts with the same prefix:
 * one byte of start, then start1, start2, start1 and start2. sendStartTwice repeats that prefix
 * plus start3 twice with fixed 500 ms gaps. send_1, send_2 and send_3 pace their writes with
 * settime and differ only in what follows the prefix. Nothing is read back from the port, and each
 * call blocks its calling thread for the whole sequence.
 */
using System.IO.Ports;
using System.Threading;

namespace JKPLC_Programmer
{
    class PLC_SendSerialPort
    {
        /// <summary>
        /// Every write of this array passes count 1, so only its first element is sent.
        /// </summary>
        public  byte[] start = new byte[2] { 0x05, 0x00 };
        /// <summary>
        /// start1 and start2 are always sent as the pair start1, start2, start1, start2 right after
        /// the first byte of start.
        /// </summary>
        public  byte[] start1 = new byte[11] { 0x02, 0x30, 0x30, 0x45, 0x30, 0x32, 0x30, 0x32, 0x03, 0x36, 0x43 };
        public  byte[] start2 = new byte[11] { 0x02, 0x30, 0x30, 0x45, 0x43, 0x41, 0x30, 0x32, 0x03, 0x38, 0x45 };
        /// <summary>
        /// In sendStartTwice and send_1 this closes the sequence. In send_2 and send_3 it comes
        /// after start4 and start5 and before start6.
        /// </summary>
        public  byte[] start3 = new byte[13] { 0x02, 0x34, 0x38, 0x30, 0x30, 0x30, 0x30, 0x46, 0x30, 0x30, 0x03, 0x44, 0x35 };
        /// <summary>
        /// start4 through start9 are sent in order by both send_2 and send_3. start10 is sent only
        /// by send_2, start12 to start14 only by send_3, and start11 by both.
        /// </summary>
        public  byte[] start4 = new byte[13] { 0x02, 0x45, 0x30, 0x31, 0x38, 0x30, 0x30, 0x30, 0x34, 0x30, 0x03, 0x44, 0x35 };
        public  byte[] start5 = new byte[13] { 0x02, 0x45, 0x30, 0x31, 0x38, 0x30, 0x34, 0x30, 0x31, 0x43, 0x03, 0x45, 0x39 };
        public  byte[] start6 = new byte[13] { 0x02, 0x45, 0x30, 0x30, 0x30, 0x45, 0x30, 0x30, 0x34, 0x30, 0x03, 0x45, 0x31 };
        public  byte[] start7 = new byte[13] { 0x02, 0x45, 0x30, 0x30, 0x30, 0x45, 0x34, 0x30, 0x34, 0x30, 0x03, 0x45, 0x35 };
        public  byte[] start8 = new byte[13] { 0x02, 0x45, 0x30, 0x30, 0x30, 0x45, 0x38, 0x30, 0x34, 0x30, 0x03, 0x45, 0x39 };
        public  byte[] start9 = new byte[13] { 0x02, 0x45, 0x30, 0x30, 0x30, 0x45, 0x43, 0x30, 0x34, 0x30, 0x03, 0x46, 0x34 };
        public  byte[] start10 = new byte[13] { 0x02, 0x45, 0x30, 0x30, 0x30, 0x45, 0x31, 0x34, 0x30, 0x36, 0x03, 0x45, 0x38 };
        public  byte[] start11 = new byte[13] { 0x02, 0x45, 0x30, 0x30, 0x30, 0x31, 0x43, 0x30, 0x30, 0x31, 0x03, 0x44, 0x44 };
        public  byte[] start12 = new byte[13] { 0x02, 0x45, 0x30, 0x30, 0x30, 0x45, 0x30, 0x36, 0x30, 0x32, 0x03, 0x45, 0x35 };
        public  byte[] start13 = new byte[13] { 0x02, 0x45, 0x30, 0x31, 0x38, 0x30, 0x30, 0x38, 0x30, 0x38, 0x03, 0x45, 0x31 };
        public  byte[] start14 = new byte[10] { 0x02, 0x45, 0x37, 0x37, 0x36, 0x30, 0x45, 0x03, 0x36, 0x31 };

        /// <summary>
        /// This is the gap after each write in send_1, send_2 and send_3. sendStartTwice does not
        /// read it and keeps its own fixed 500 ms.
        /// </summary>
        private int settime = 300;//Delay between frames in milliseconds. The smaller the number, the faster the programming runs.

        /// <summary>
        /// The port must already be open. It runs 6 writes per pass for 2 passes, so the call
        /// sleeps 6 × 500 × 2 = 6000 ms before it returns.
        /// </summary>
        public void sendStartTwice(SerialPort serialPort1)
        {
            for (int a = 0; a < 2; a++)
            {
                // Count 1 writes only start[0], even though the array holds two bytes.
                serialPort1.Write(start, 0, 1);
                Thread.Sleep(500);
                serialPort1.Write(start1, 0, start1.Length);
                Thread.Sleep(500);
                serialPort1.Write(start2, 0, start2.Length);
                Thread.Sleep(500);
                serialPort1.Write(start1, 0, start1.Length);
                Thread.Sleep(500);
                serialPort1.Write(start2, 0, start2.Length);
                Thread.Sleep(500);
                serialPort1.Write(start3, 0, start3.Length);
                Thread.Sleep(500);
            }
        }
        /// <summary>
        /// One pass of the prefix plus start3 at settime pace: 6 writes, about 6 × 300 = 1800 ms of
        /// sleeping with the default delay.
        /// </summary>
        public void send_1(SerialPort serialPort1)
        {
            serialPort1.Write(start, 0, 1);
            Thread.Sleep(settime);
            serialPort1.Write(start1, 0, start1.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start2, 0, start2.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start1, 0, start1.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start2, 0, start2.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start3, 0, start3.Length);
            Thread.Sleep(settime);
        }
        /// <summary>
        /// 14 writes, so about 14 × 300 = 4200 ms of sleeping with the default delay.
        /// </summary>
        public void send_2(SerialPort serialPort1)
        {
            serialPort1.Write(start, 0, 1);
            Thread.Sleep(settime);
            serialPort1.Write(start1, 0, start1.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start2, 0, start2.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start1, 0, start1.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start2, 0, start2.Length);
            Thread.Sleep(settime);
            // After the shared prefix, start4 and start5 come before start3, unlike the order in
            // send_1.
            serialPort1.Write(start4, 0, start4.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start5, 0, start5.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start3, 0, start3.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start6, 0, start6.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start7, 0, start7.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start8, 0, start8.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start9, 0, start9.Length);
            Thread.Sleep(settime);
            // start10 appears only in this method.
            serialPort1.Write(start10, 0, start10.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start11, 0, start11.Length);
            Thread.Sleep(settime);

        }

        /// <summary>
        /// 16 writes, about 16 × 300 = 4800 ms of sleeping with the default delay. It matches
        /// send_2 up to start9, then takes a different tail.
        /// </summary>
        public void send_3(SerialPort serialPort1)
        {
            serialPort1.Write(start, 0, 1);
            Thread.Sleep(settime);
            serialPort1.Write(start1, 0, start1.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start2, 0, start2.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start1, 0, start1.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start2, 0, start2.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start4, 0, start4.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start5, 0, start5.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start3, 0, start3.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start6, 0, start6.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start7, 0, start7.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start8, 0, start8.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start9, 0, start9.Length);
            Thread.Sleep(settime);

            // start10 is skipped here. start11 leads into start12, start13 and start14, which only
            // this method sends.
            serialPort1.Write(start11, 0, start11.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start12, 0, start12.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start13, 0, start13.Length);
            Thread.Sleep(settime);
            serialPort1.Write(start14, 0, start14.Length);
            Thread.Sleep(settime);
        }
    }
}
