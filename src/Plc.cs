/*
 * Holds lookup tables of PLC instruction mnemonics and static helpers that convert numbers and
 * encode operands. Add_value turns an element type and number into four two-character hex strings
 * appended to a caller's list, using ChunksUpto to split a padded hex value into bytes;
 * writeCheckSum turns a byte frame into two ASCII hex checksum characters. OctalToDecimal,
 * DecToHexa, IsOctal and CheckT_C_RangeValue are independent conversions and checks. All members
 * are static and the tables are public mutable statics, so any change to them is seen
 * program-wide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO.Ports;
using System.Data;

namespace JKPLC_Programmer
{
    /// <summary>
    /// The tables use case-sensitive string keys, so lookups need upper-case mnemonics. PLCInstr
    /// values are either a single hex digit or the marker "yes", and every PLCInstr key is also in
    /// SupportedInstr. In DandP a plain mnemonic and its P form share one code and the D form has
    /// the next value, e.g. ADD and ADDP 38, DADD 39. outputElement lists OUT, SET, RST and every
    /// SupportedInstr entry from PLSY on.
    /// </summary>
    class Plc
    {
        // Dictionary of PLC commands, format is "INSTR" = "HEXCODE".
        public static Dictionary<string, string> PLCInstr = new Dictionary<string, string>()
        {
            {"LD" , "2"},
            {"LDI" , "3"},
            {"AND" , "4"},
            {"ANI" , "5" },
            {"OR" , "6" },
            {"ORI" , "7" },
            {"OUT" , "C" },
            {"LDP" , "yes" },
            {"LDF" , "yes" },
            {"ANDP" , "yes" },
            {"ANDF" , "yes" },
            {"ORP" , "yes" },
            {"ORF" , "yes" },
            {"PLS" , "yes" },
            {"PLF" , "yes" },
            {"SET" , "D" },
            {"RST" , "E" },
            {"MC" , "8" },
            {"MCR" , "yes" }
        };

        //  支持指令列表
        public static Dictionary<string, string> SupportedInstr = new Dictionary<string, string>()
        {
            {"LD" , "yes" },
            {"LDI" , "yes" },
            {"AND" , "yes" },
            {"ANI" , "yes" },
            {"OR" , "yes" },
            {"ORI" , "yes" },
            {"OUT" , "yes" },
            {"END" , "yes" },
            {"LDP" , "yes" },
            {"LDF" , "yes" },
            {"ANDP" , "yes" },
            {"ANDF" , "yes" },
            {"ORP" , "yes" },
            {"ORF" , "yes" },
            {"PLS" , "yes" },
            {"PLF" , "yes" },
            {"ANB" , "yes" },
            {"ORB" , "yes" },
            {"MPS" , "yes" },
            {"MRD" , "yes" },
            {"MPP" , "yes" },
            {"INV" , "yes" },
            {"NOP" , "yes" },
            {"SET" , "yes" },
            {"RST" , "yes" },
            {"MC" , "yes" },
            {"MCR" , "yes" },
            {"PLSY" , "yes"},
            {"PWM" , "yes"},
            {"MOV" , "yes"},
            {"CMP" , "yes"},
            {"CMPP" , "yes"},
            {"DCMP" , "yes"},
            {"ZCP" , "yes"},
            {"ZCPP" , "yes"},
            {"DZCP" , "yes"},
            {"ADD" , "yes"},
            {"ADDP" , "yes"},
            {"DADD" , "yes"},
            {"SUB" , "yes"},
            {"SUBP" , "yes"},
            {"DSUB" , "yes"},
            {"MUL" , "yes"},
            {"MULP" , "yes"},
            {"DMUL" , "yes"},
            {"DIV" , "yes"},
            {"DIVP" , "yes"},
            {"DDIV" , "yes"},
            {"INC" , "yes"},
            {"INCP" , "yes"},
            {"DINC" , "yes"},
            {"DEC" , "yes"},
            {"DECP" , "yes"},
            {"DDEC" , "yes"},
            {"WAND" , "yes"},
            {"WOR" , "yes"},
            {"WXOR" , "yes"},
            {"ZRST" , "yes"}

        };

        //  有差异的命令
        public static Dictionary<string, string> DandP = new Dictionary<string, string>()
        {
            {"CMP" , "24" },
            {"CMPP" , "24"},
            {"DCMP" , "25"},
            {"ZCP" , "26"},
            {"ZCPP" , "26"},
            {"DZCP" , "27"},
            {"ADD" , "38"},
            {"ADDP" , "38"},
            {"DADD" , "39"},
            {"SUB" , "3A"},
            {"SUBP" , "3A"},
            {"DSUB" , "3B"},
            {"MUL" , "3C"},
            {"MULP" , "3C"},
            {"DMUL" , "3D"},
            {"DIV" , "3E"},
            {"DIVP" , "3E"},
            {"DDIV" , "3F"},
            {"INC" , "40"},
            {"INCP" , "40"},
            {"DINC" , "41"},
            {"DEC" , "42"},
            {"DECP" , "42"},
            {"DDEC" , "43"}
        };

        // 输出元件
        public static List<string> outputElement = new List<string>
        {
            "OUT" , "SET", "RST" , "PLSY" , "PWM" , "MOV", "CMP", "CMPP", "DCMP", "ZCP", "ZCPP", "DZCP",
            "ADD", "ADDP" , "DADD", "SUB" , "SUBP","DSUB","MUL","MULP","DMUL","DIV", "DIVP", "DDIV", "INC", "INCP" , "DINC",
            "DEC", "DECP" , "DDEC" , "WAND" , "WOR" , "WXOR" , "ZRST"
        };

        /*
        Function: OctalToDecimal
        Purpose: Convert an input octal integer to it's decimal equivalent.
        */
        public static int OctalToDecimal(int n)
        {
            // Reads n's decimal digits as octal digits, lowest first, each weighted by the next
            // power of 8: 377 gives 7 + 7*8 + 3*64 = 255, and 17 gives 15. Zero or negative n
            // returns 0 because the loop never runs.
            int dec_value = 0;

            // Initializing base value to 1, i.e 8^0
            int base1 = 1;

            int temp = n;
            while (temp > 0)
            {
                // Extracting last digit
                int last_digit = temp % 10;
                temp = temp / 10;

                // Multiplying last digit with appropriate base value and adding it to dec_value
                dec_value += last_digit * base1;

                base1 = base1 * 8;
            }

            return dec_value;
        }

        /*
        Function: DecToHexa
        Purpose: Convert an input decimal integer to it's hexadecimal equivalent.
        */
        public static string DecToHexa(int n)
        {
            // Builds the digits by repeated division by 16 and prints them in reverse, since the
            // remainders come out lowest first; letters are lower case, unlike the upper-case
            // strings Add_value produces. Example: 255 leaves remainders 15 and 15, giving "ff";
            // 26 gives "1a".
            if (n == 0)
                return "0";
            // char array to store hexadecimal number
            char[] hexaDeciNum = new char[100];

            // counter for hexadecimal number array
            int i = 0;
            string hexString = "";

            while (n != 0)
            {
                // storing remainder in temp variable.
                int temp = n % 16;

                // check if temp < 10
                if (temp < 10)
                {
                    // 48 is the character code of '0', so remainders 0–9 map to '0'–'9'.
                    hexaDeciNum[i] = (char)(temp + 48);
                    i++;
                }
                else
                {
                    // 87 + 10 = 97, the code of 'a', so remainders 10–15 map to 'a'–'f'.
                    hexaDeciNum[i] = (char)(temp + 87);
                    i++;
                }

                n = n / 16;
            }

            // printing hexadecimal number array in reverse order
            for (int j = i - 1; j >= 0; j--)
            {
                hexString += hexaDeciNum[j];
            }
            return hexString;
        }

        /*
        Function: IsOctal
        Purpose: To check if a string is octal or not.
        */
        public static bool IsOctal(string text)
        {
            // At least one digit is needed and every character must be 0–7, so an empty string, a
            // sign or an 8 or 9 fails.
            return Regex.IsMatch(text, @"^[0-7]+$");
        }


        public static IEnumerable<string> ChunksUpto(string str, int maxChunkSize)
        {
            // Yields lazily, so each enumeration reruns the loop; the last piece is shorter when
            // the length is not a multiple of maxChunkSize, and an empty string yields nothing.
            // "0064" with size 2 yields "00" then "64".
            for (int i = 0; i < str.Length; i += maxChunkSize)
                yield return str.Substring(i, Math.Min(maxChunkSize, str.Length - i));
        }

        public static void Add_value(string type, int DecNum, ref List<string> s)
        {
            // Every branch appends exactly four strings: the low byte first, then a fixed value,
            // then the high byte or another fixed value, then a last fixed value. A type that
            // matches no branch adds nothing to s.
            string tempA = "";
            // 由高到低
            IEnumerable<string> highLow = null;

            // K4 S0-S499 S900-S999
            if (type == "K" || type == "S")
            {
                // Example: K100 is 0x64, padded to "0064", so the list gets "64", "80", "00",
                // "80"; for S the second string is "84" instead. A value above 0xFFFF gives more
                // than two chunks, and only the first and last are written.
                tempA = Convert.ToString(DecNum, 16).ToUpper().PadLeft(4, '0');
                highLow = ChunksUpto(tempA, 2);
                s.Add(highLow.Last());
                s.Add(type == "K" ? "80" : "84");
                s.Add(highLow.First());
                s.Add("80");
            }

            // D0 - D7999 T0-T249   32768~65535 - 32768  
            if (type == "D" || type == "T")
            {
                // D0-D999    
                if (DecNum <= 999)
                {
                    // The value written is DecNum * 2: D10 gives 20 = 0x14, so "14", "86", "00",
                    // "86"; T10 ends with "82" instead. T numbers above 999 take the D branches
                    // below.
                    tempA = Convert.ToString(DecNum * 2, 16).ToUpper().PadLeft(4, '0');
                    highLow = ChunksUpto(tempA, 2);
                    s.Add(highLow.Last());
                    s.Add("86");
                    s.Add(highLow.First());
                    if (type == "D")
                    {
                        s.Add("86");
                    }
                    else
                    {
                        s.Add("82");
                    }
                }
                // D1000-D7999                
                else if (DecNum > 999 && DecNum < 8000)
                {
                    // The written value restarts at zero: D1000 gives 0, and D7999 gives 13998 =
                    // 0x36AE, so "AE", "86", "36", "88".
                    tempA = Convert.ToString((DecNum * 2) - 2000, 16).ToUpper().PadLeft(4, '0');
                    highLow = ChunksUpto(tempA, 2);
                    s.Add(highLow.Last());
                    s.Add("86");
                    s.Add(highLow.First());
                    s.Add("88");
                }
                // D8000-D9999
                else
                {
                    // The written value restarts again: D8000 gives 0, and D8005 gives 10, written
                    // "0A", "86", "00", "80".
                    tempA = Convert.ToString((DecNum * 2) - 16000, 16).ToUpper().PadLeft(4, '0');
                    highLow = ChunksUpto(tempA, 2);
                    s.Add(highLow.Last());
                    s.Add("86");
                    s.Add(highLow.First());
                    s.Add("80");
                }
            }

            // Y0 - Y377  八进制
            if (type == "Y")
            {
                // DecNum's decimal digits are read as octal and then written as two hex digits:
                // Y17 is octal 17 = 15, giving "0F", and Y377 gives "FF". A digit 8 or 9 makes
                // Convert.ToInt32 throw FormatException.
                string sub2Char = Convert.ToString(Convert.ToInt32(Convert.ToString(DecNum), 8), 16).ToUpper().PadLeft(2, '0');
                s.Add(sub2Char);
                s.Add("84");
                s.Add("05");
                s.Add("80");
            }

            // C0-C199 C200-C255
            if (type == "C")
            {
                if (DecNum <= 199)
                {
                    // The same doubled value as D: C10 gives "14", "86", "00", "84".
                    tempA = Convert.ToString(DecNum * 2, 16).ToUpper().PadLeft(4, '0');
                    highLow = ChunksUpto(tempA, 2);
                    s.Add(highLow.Last());
                    s.Add("86");
                    s.Add(highLow.First());
                    s.Add("84");
                }
                else
                {
                    // Takes the second and third decimal digits and multiplies them by 4: C235
                    // gives 35 * 4 = 140 = 0x8C, so "8C", "86", "02", "84"; C200 gives "00".
                    tempA = Convert.ToString(Convert.ToInt16(DecNum.ToString().Substring(1, 2)) * 4, 16)
                            .ToUpper().PadLeft(2, '0');
                    s.Add(tempA);
                    s.Add("86");
                    s.Add("02");
                    s.Add("84");
                }
            }

            // M0-M7999 M8000-M8255
            if (type == "M")
            {
                // Up to 0xFF the high value is fixed at "08": M255 gives "FF", "84", "08", "80".
                // Longer hex uses its last two digits as the low byte and builds the high value
                // from its first digit only: M300 is 0x12C, so "2C", "84", "09", "80".
                tempA = Convert.ToString(DecNum, 16).ToUpper();
                if (DecNum < 8000)
                {
                    if (tempA.Length > 2)
                    {
                        int _outPut;
                        string high2Char = "";
                        // A first hex digit 0–9 becomes 8 plus that digit in two hex places, so 1
                        // gives "09"; a first digit A gives "2C", and any other letter gives "2D".
                        if (int.TryParse(tempA.Substring(0, 1), out _outPut))
                        {
                            high2Char = Convert.ToString(8 + Convert.ToInt16(tempA.Substring(0, 1)), 16).ToUpper().PadLeft(2, '0');
                        }
                        else if (tempA.Substring(0, 1) == "A")
                        {
                            high2Char = "2C";
                        }
                        else
                        {
                            high2Char = "2D";
                        }
                        s.Add(tempA.Substring(tempA.Length - 2, 2));
                        s.Add("84");
                        s.Add(high2Char);
                        s.Add("80");
                    }
                    else
                    {
                        s.Add(tempA.PadLeft(2, '0'));
                        s.Add("84");
                        s.Add("08");
                        s.Add("80");
                    }
                }
                else
                {
                    // M8000 and up keep DecNum % 1000 in hex as the low byte, as Form1 does;
                    // M8255 gives "FF".
                    tempA = Convert.ToString(DecNum % 1000, 16).ToUpper().PadLeft(2, '0');
                    s.Add(tempA);
                    s.Add("84");
                    s.Add("0F");
                    s.Add("80");
                }
            }
        }

        // 验证值是否出错
        public static bool CheckT_C_RangeValue(int value)
        {
            // Both ends are allowed, so 0 and 255 pass and 256 fails.
            if (value < 0 || value > 255)
            {
                return false;
            }
            return true;
        }

        // 计算校验位
        public static byte[] writeCheckSum(byte[] _writebyte)
        {
            // Adds every byte except the first, writes the sum as upper-case hex of at least two
            // digits and keeps the last two, which is the sum modulo 256. Example: bytes 02 30 31
            // sum to 0x61 once 02 is skipped, giving the ASCII bytes for "61"; an array of zero or
            // one byte gives "00".
            int _sum = 0;
            string _str;
            for (int i = 1; i < _writebyte.Length; i++)
            {
                _sum += _writebyte.ElementAt(i);
            }
            _str = string.Format("{0:X2}", _sum);
            _str = _str.Substring(_str.Length - 2);
            return Encoding.ASCII.GetBytes(_str);
        }
    }
}
