/*
 * Pins the byte codes that PLC_Command and Plc produce for single instruction lines, operands and
 * checksums, and the message boxes raised when a model refuses a line. Each conversion runs on the
 * UI thread through Ui.Run. Ui.TakeBoxes returns the boxes gathered so far and clears them, so
 * tests clear it before the calls whose boxes they count.
 */
using System.Collections.Generic;
using System.Text;
using Xunit;

namespace JKPLC_Programmer.Tests
{
    public class EncodingTests
    {
        /// <summary>Converts one line for the model on the UI thread; returns the codes, or null when refused.</summary>
        static string Convert(string model, string line)
        {
            return Ui.Run(() =>
            {
                var codes = new List<string>();
                // The line is split on single spaces only, so two spaces between operands would
                // give an empty token. The codes list collects the output, and a false return is
                // turned into null.
                bool passed = new PLC_Command(model).Instruction_Conversion(line.Split(' '), 1, ref codes);
                return passed ? string.Join(" ", codes) : null;
            });
        }

        [Fact]
        public void PlsyEncodesItsOutputWithinTheModelsYLimit()
        {
            Ui.TakeBoxes();
            Assert.Equal("82 00 E8 80 03 80 00 80 00 80 00 84 05 80", Convert("JKCM-16", "PLSY K1000 K0 Y0"));
            Assert.Equal("82 00 E8 80 03 80 00 80 00 80 01 84 05 80", Convert("JKCM-24", "PLSY K1000 K0 Y1"));
            // Successful conversions must raise no box at all. The two refusals below each raise
            // exactly one, in call order.
            Assert.Empty(Ui.TakeBoxes());

            // JKCM-16 accepts only Y0 here, while JKCM-24 accepted Y1 above. The JKB series
            // refuses PLSY whatever the output.
            Assert.Null(Convert("JKCM-16", "PLSY K1000 K0 Y1"));
            Assert.Null(Convert("JKB-16", "PLSY K1000 K0 Y0"));
            Assert.Equal(new List<string> { "JKCM-16Y value is Y0", "The JKB series does not support PLSY、PWM!\r\n" }, Ui.TakeBoxes());
        }

        [Fact]
        public void ZrstEncodesBothEndsInOrder()
        {
            Assert.Equal("60 00 00 84 08 80 64 84 08 80", Convert("JKB-16", "ZRST M0 M100"));
            Ui.TakeBoxes();
            // A range given high end first is refused, and so is an end beyond M3071, each with
            // its own message.
            Assert.Null(Convert("JKB-16", "ZRST M100 M0"));
            Assert.Null(Convert("JKB-16", "ZRST M0 M5000"));
            Assert.Equal(new List<string> { "The PLC ZRST M0 is Error, Please Check File.\r\n",
                "[ ZRST   M5000 ] value out of range 0 < M < 3071, Please Check File.\r\n" }, Ui.TakeBoxes());
        }

        [Fact]
        public void MovTakesNoConstantAsDestination()
        {
            Assert.Equal("28 00 0A 80 00 80 00 86 00 86", Convert("JKB-16", "MOV K10 D0"));
            Ui.TakeBoxes();
            Assert.Null(Convert("JKB-16", "MOV D0 K10"));
            Assert.Equal(new List<string> { "MOV instruction operand 2 can use elements D、C、T" }, Ui.TakeBoxes());
        }

        [Fact]
        public void AddFormsDifferInOpcodeModeAndWordSize()
        {
            Assert.Equal("38 00 00 86 00 86 02 86 00 86 04 86 00 86", Convert("JKB-16", "ADD D0 D1 D2"));
            // ADDP differs from ADD only in the second code. DADD takes another opcode, and every
            // operand is written at double length.
            Assert.Equal("38 10 00 86 00 86 02 86 00 86 04 86 00 86", Convert("JKB-16", "ADDP D0 D1 D2"));
            Assert.Equal("39 00 01 80 00 80 00 80 00 80 00 86 00 86 00 80 00 80 04 86 00 86 00 80 00 80",
                Convert("JKB-16", "DADD K1 D0 D2"));
        }

        /// <summary>
        /// Rows sit on both sides of range boundaries, so one letter can encode differently by
        /// number, as D10, D1000 and D8000 do.
        /// </summary>
        [Theory]
        [InlineData("K", 100, "64 80 00 80")]
        [InlineData("S", 20, "14 84 00 80")]
        [InlineData("D", 10, "14 86 00 86")]
        [InlineData("D", 1000, "00 86 00 88")]
        [InlineData("D", 8000, "00 86 00 80")]
        [InlineData("T", 10, "14 86 00 82")]
        [InlineData("Y", 17, "0F 84 05 80")]
        [InlineData("C", 10, "14 86 00 84")]
        [InlineData("C", 235, "8C 86 02 84")]
        [InlineData("M", 10, "0A 84 08 80")]
        [InlineData("M", 300, "2C 84 09 80")]
        [InlineData("M", 8010, "0A 84 0F 80")]
        [InlineData("M", 8100, "64 84 0F 80")]
        public void AddValueEncodesEachOperandType(string type, int number, string codes)
        {
            var s = new List<string>();
            Plc.Add_value(type, number, ref s);
            Assert.Equal(codes, string.Join(" ", s));
        }

        [Fact]
        public void CheckSumIsTheLowByteOfAllButTheFirstByte()
        {
            // The bytes after the leading 0x02 are 0x45, 0x37, 0x37, 0x36, 0x30, 0x45 and 0x03,
            // which total 0x161. Its low byte 0x61 comes back as the ASCII text "61". In the
            // second case 0x80 plus 0x80 overflows to 0x100 and gives "00".
            Assert.Equal("61", Encoding.ASCII.GetString(Plc.writeCheckSum(Encoding.ASCII.GetBytes("\u0002E7760E\u0003"))));
            Assert.Equal("00", Encoding.ASCII.GetString(Plc.writeCheckSum(new byte[] { 0x02, 0x80, 0x80 })));
        }
    }
}
