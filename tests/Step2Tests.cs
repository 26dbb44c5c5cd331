/*
 * Drives step 2 of Form1 for a JKB-16. Ui.Load feeds program lines in and reports whether the file
 * was accepted, and lstResult then holds the converted codes in order.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace JKPLC_Programmer.Tests
{
    public class Step2Tests
    {
        [Fact]
        public void FileIsCheckedAndConvertedForTheModel()
        {
            Form1 form = Ui.Open("JKB-16");
            try
            {
                // The first line uses a tab between instruction and operand, so loading must
                // accept tabs as well as spaces. END closes the file.
                Assert.True(Ui.Load(form, "LD\tX000", "AND M10", "OUT Y000", "LDI X001", "OUT T5 K100",
                    "LD T5", "LD M8002", "SET M100", "MOV K10 D0", "END"));
                Assert.Equal("00 24 0A 48 00 C5 01 34 05 06 64 80 00 80 05 26 02 2F 64 D8 28 00 0A 80 00 80 00 86 00 86 0F 00",
                    string.Join(" ", Ui.Field<List<string>>(form, "lstResult")));
                Assert.Equal("File loaded and ready to compile.\r\n", Ui.Run(() => Ui.Field<TextBox>(form, "txtStatus").Text));
                Assert.Empty(Ui.TakeBoxes());
            }
            finally
            {
                Ui.Close(form);
            }
        }

        /// <summary>
        /// Each row is a line the JKB-16 refuses: an input beyond X007, an instruction the model
        /// lacks, an X element used as output, or a missing operand. Every refusal must raise
        /// exactly one box.
        /// </summary>
        [Theory]
        [InlineData("LD X010", "is not within X000 - X007")]
        [InlineData("ALT M0", "ALT is not supported.")]
        [InlineData("PLSY K1000 K0 Y0", "PLSY is not supported.")]
        [InlineData("OUT X001", "The output must not contain X Element!")]
        [InlineData("LD", "Error in data")]
        public void StepTwoRefusesWhatTheModelCannotRun(string line, string message)
        {
            Form1 form = Ui.Open("JKB-16");
            try
            {
                Ui.TakeBoxes();
                Assert.False(Ui.Load(form, line, "END"));
                List<string> boxes = Ui.TakeBoxes();
                Assert.Single(boxes);
                Assert.Contains(message, boxes[0]);
            }
            finally
            {
                Ui.Close(form);
            }
        }
    }
}
