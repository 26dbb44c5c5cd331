/*
 * Covers step 3, where Form1 talks to a PLC over the serial port and learns its model. Stand.Open
 * carries a form through step 2 with a program, and Stand.ChoosePort picks the port the device
 * answers on. The tests poll the status with Ui.WaitFor because serial data events run on their
 * own thread, after ChoosePort has returned.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using JKPLC_Programmer.Stubs;
using Xunit;

namespace JKPLC_Programmer.Tests
{
    public class Step3Tests
    {
        [Fact]
        public void ChosenPortNamesTheConnectedModelAndEnablesWrite()
        {
            Form1 form = Stand.Open("JKB-16", "LD X000", "OUT Y000", "END");
            try
            {
                Stand.ChoosePort(form);
                // Both conditions are polled together for up to ten seconds, since the model reply
                // and the button change come after ChoosePort returns.
                Assert.True(Ui.WaitFor(() => Ui.Field<Button>(form, "btnWritePLC").Enabled && Ui.Status(form).Contains("PLC model is JKB-16R."), 10));
                Assert.Contains("PLC is ready.", Ui.Status(form));
                Assert.Empty(Ui.TakeBoxes());
            }
            finally
            {
                Ui.Close(form);
            }
        }

        /// <summary>
        /// Writing straight to a file descriptor lets the test hand the form's port its bytes in
        /// whatever pieces it chooses.
        /// </summary>
        [DllImport("libc")]
        static extern IntPtr write(int fd, byte[] buffer, IntPtr count);

        static void Send(int fd, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            write(fd, bytes, (IntPtr)bytes.Length);
        }

        [Fact]
        public void ModelReplyReadInPartWaitsForTheRest()
        {
            // A line whose far end the test writes itself, and a form that is not shown, so the
            // serial-events host leaves its port to the test, which raises the event as each part comes.
            Ui.TakeBoxes();
            var line = new PlcDevice("B042");
            line.Start("/dev/ttyUSB8");
            // far is the descriptor held in the device's master field; bytes written there are
            // read by the port the form opens at the same path.
            int far = Ui.Field<int>(line, "master");
            Form1 form = Ui.Run(() => new Form1(new[] { "1" }));
            try
            {
                SerialPort port = Ui.Field<SerialPort>(form, "serialPort1");
                port.PortName = "/dev/ttyUSB8";
                port.Open();
                typeof(Form1).GetField("plcModelSelected", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, "JKB-16");
                // Setting the chosen model and command step 1 by reflection puts the form where
                // the next reply is read as the connected model, without going through the earlier
                // steps.
                typeof(Form1).GetField("CmdStep", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, 1);

                // Only the start of the frame is sent, so the handler must keep it and leave
                // plcModelConnected empty.
                Send(far, "\u0002B0");
                Ui.Call(form, "serialPort1_DataReceived", null, null);
                Assert.Equal("", Ui.Field<string>(form, "plcModelConnected"));
                // The rest completes the frame. DB is its checksum: the low byte of 0x42 + 0x30 +
                // 0x34 + 0x32 + 0x03 = 0xDB, the same rule tested in EncodingTests.
                Send(far, "42\u0003DB");
                Ui.Call(form, "serialPort1_DataReceived", null, null);
                Assert.Equal("JKB-16R", Ui.Field<string>(form, "plcModelConnected"));
                Assert.Empty(Ui.TakeBoxes());
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void AnotherModelThanStepOneIsWarned()
        {
            Form1 form = Stand.Open("JKCM-16", "LD X000", "OUT Y000", "END");
            try
            {
                Stand.ChoosePort(form);
                Assert.True(Ui.WaitFor(() => Ui.Status(form).Contains("PLC model is JKB-16R."), 10));
                // A model other than the one chosen at step 1 only produces a warning; the status
                // still names the connected model.
                Assert.Equal("The connected JKB-16R is different from model selection at Step 1! The PLC may not work if you proceed to write.", Ui.WaitForBox(5)[0]);
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void TestPortNeedsAPortAndFindsThePlcReady()
        {
            Form1 form = Stand.Open("JKB-16", "LD X000", "OUT Y000", "END");
            try
            {
                Ui.Run(() => Ui.Call(form, "btnTestPort_Click", null, null));
                Assert.Equal(new List<string> { "Please select a COM port!\r\n" }, Ui.TakeBoxes());

                Stand.ChoosePort(form);
                Assert.True(Ui.WaitFor(() => Ui.Status(form).Contains("PLC model is JKB-16R."), 10));
                // The status is cleared so that the exact comparison below sees only the test
                // port's reply.
                Ui.Run(() => Ui.Field<TextBox>(form, "txtStatus").Clear());
                Ui.Run(() => Ui.Call(form, "btnTestPort_Click", null, null));
                Assert.True(Ui.WaitFor(() => Ui.Status(form) == "PLC is ready.\r\n", 10));
            }
            finally
            {
                Ui.Close(form);
            }
        }
    }
}
