/*
 * Runs step 4 through Ready, then checks what lands in the device's memory and what Verify
 * reports. Stand.Device().Read returns the stored codes as one hex string starting at address
 * 0x805C, compared here with lstResult joined without spaces.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace JKPLC_Programmer.Tests
{
    public class WriteTests
    {
        /// <summary>Steps 1 to 3 with the PLC stand-in, until the model is shown and Write enabled.</summary>
        static Form1 Ready(params string[] program)
        {
            Form1 form = Stand.Open("JKB-16", program);
            Stand.ChoosePort(form);
            // Ready waits for both the enabled write button and the model line, then clears boxes
            // so each test counts only its own.
            Assert.True(Ui.WaitFor(() => Ui.Field<Button>(form, "btnWritePLC").Enabled && Ui.Status(form).Contains("PLC model is JKB-16R."), 10));
            Ui.TakeBoxes();
            return form;
        }

        /// <summary>Four frames; Verify's reply, of almost 500 characters, comes over more than one read.</summary>
        [Fact]
        public void ProgramOfFourFramesIsWrittenAndVerified()
        {
            var program = new List<string>();
            // Sixty LD/OUT pairs cycling over X000-X007 and Y000-Y007, plus END, give a code count
            // between 193 and 255, checked below.
            for (int i = 0; i < 60; i++)
            {
                program.Add("LD X00" + (i % 8));
                program.Add("OUT Y00" + (i % 8));
            }
            program.Add("END");
            Form1 form = Ready(program.ToArray());
            try
            {
                List<string> codes = Ui.Field<List<string>>(form, "lstResult");
                Assert.True(codes.Count > 192 && codes.Count < 256);
                Ui.Run(() => Ui.Call(form, "btnWritePLC_Click", null, null));
                // Writing counts as done only when the status reports 100% and the verify button
                // is enabled. Forty seconds leaves room for every frame.
                Assert.True(Ui.WaitFor(() => Ui.Status(form).Contains("100% program done.") && Ui.Field<Button>(form, "btnValidate").Enabled, 40));
                Assert.True(Ui.WaitFor(() => Stand.Device().Read(0x805C, codes.Count) == string.Join("", codes), 5));

                Ui.Run(() => Ui.Call(form, "btnValidate_Click", null, null));
                Assert.Equal(new List<string> { "PLC is verified and programmed correctly." }, Ui.WaitForBox(10));
                Assert.True(Ui.WaitFor(() => Ui.Status(form).EndsWith("PLC is verified and programmed correctly."), 5));
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void EraseStoresItsPatternAndVerifyThenFindsAnotherProgram()
        {
            Form1 form = Ready("LD X000", "OUT Y000", "END");
            try
            {
                Ui.Run(() => Ui.Call(form, "btnErasePLC_Click", null, null));
                Assert.True(Ui.WaitFor(() => Ui.Status(form).Contains("PLC is successfully programmed!") && Ui.Field<Button>(form, "btnValidate").Enabled, 10));
                // Erase stores 0F00, then 23 bytes of FF and 17 of 00, 42 bytes in all. Verify
                // therefore finds a program other than the one loaded.
                Assert.Equal("0F00" + string.Concat(Enumerable.Repeat("FF", 23)) + string.Concat(Enumerable.Repeat("00", 17)), Stand.Device().Read(0x805C, 42));

                Ui.Run(() => Ui.Call(form, "btnValidate_Click", null, null));
                Assert.Equal(new List<string> { "PLC programming failed." }, Ui.WaitForBox(10));
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void WriteWithNothingConvertedSendsNothing()
        {
            Form1 form = Ready("LD X000", "OUT Y000", "END");
            try
            {
                // Clearing lstResult leaves nothing to send, so write must stop with a box, put
                // nothing in the status and disable its own button.
                Ui.Run(() => Ui.Field<List<string>>(form, "lstResult").Clear());
                Ui.Run(() => Ui.Call(form, "btnWritePLC_Click", null, null));
                Assert.Equal(new List<string> { "Failed to read the Document,Please reselect the Document!" }, Ui.TakeBoxes());
                Assert.Equal("", Ui.Status(form));
                Assert.False(Ui.Run(() => Ui.Field<Button>(form, "btnWritePLC").Enabled));
            }
            finally
            {
                Ui.Close(form);
            }
        }
    }
}
