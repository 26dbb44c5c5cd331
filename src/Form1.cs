/*
 * A Windows Forms tool that turns a text PLC program into a list of hex-digit strings and sends it
 * to a controller over a serial port. The user picks a model, then a .plc file: checkInstrSupport
 * checks it line by line, ConvertFile encodes it into lstResult, and choosing a COM port sends an
 * ENQ byte and a model query. Transmit methods set CmdStep before writing, and
 * serialPort1_DataReceived, which runs on the port's event thread, uses CmdStep to read the reply
 * gathered in inBuffer. SetText carries results back to the UI thread and enables Write or
 * Validate according to RespInt. Writing sends the ASCII of the joined entries in framed
 * 128-character blocks with a running header number and checksum on a pool thread; validating asks
 * for the stored program and compares it as text. At load, VersionVerify checks a local
 * verification file and may ask a configured web service whether the program may run.
 */
using JKPLC_Programmer.Properties;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Net;
using System.Threading;
using System.Diagnostics;

namespace JKPLC_Programmer
{
    public partial class Form1 : Form
    {
        private string DefaultLanguage = "zh-Hans";

        /// <summary>
        /// Language index taken from the first command-line argument. The constructor maps 0, 1 and
        /// 2 to zh-Hans, en-US and zh-TW, and the same number is passed to the
        /// mulitMsg.MessageLanguage calls, so it also selects the message text. With no arguments
        /// it stays 0.
        /// </summary>
        private int languageS;
        /// <summary>
        /// Directory rebuilt from the second and later command-line arguments. VersionVerify looks
        /// for ccvf.db in it, or in the current directory while it is null or empty.
        /// </summary>
        private string _npath;
        /// <summary>
        /// Non-blank lines of the chosen .plc file. checkInstrSupport sets it and ConvertFile reads
        /// it, so ConvertFile must run after a check has read the file.
        /// </summary>
        string[] InputArray;
        /// <summary>
        /// ConvertFile replaces this with one built from the current model text. checkInstrSupport
        /// calls commTrue on whatever instance the previous conversion left, or on this
        /// default-constructed one before the first conversion.
        /// </summary>
        private PLC_Command plccommand = new PLC_Command();
        private MulitLanguage mulit = new MulitLanguage();
        private MulitMessageLang mulitMsg = new MulitMessageLang();
        PLC_Verify p_verify = new PLC_Verify();
        PLC_SendSerialPort p_send = new PLC_SendSerialPort();
        /// <summary>
        /// Program image being built: each entry is a string of hex digits, mostly two characters,
        /// appended in instruction order. The write paths join the entries and send the ASCII codes
        /// of their characters, and the validate path sends the entry count and compares the reply
        /// with the joined text. Only btnBrowse_Click, btnConvertInstr_Click and
        /// cmbModel_SelectedIndexChanged clear it, so ConvertFile adds to whatever is already
        /// there.
        /// </summary>
        private List<string> lstResult = new List<string>();
        /// <summary>
        /// Picks the case of serialPort1_DataReceived that reads the next reply. It must be set
        /// before the matching command is written, because the reply can be handled on the port
        /// thread as soon as it arrives.
        /// </summary>
        int CmdStep;// 命令执行步骤
        /// <summary>
        /// Reply characters gathered across DataReceived events. A case clears it once it has read
        /// a reply it recognises; data a case does not recognise stays here, and later reads are
        /// appended after it.
        /// </summary>
        private string inBuffer;// PLC 反回值
        /// <summary>
        /// SetText appends this text to the status box on each call, so a case that does not set a
        /// new text makes the previous one appear again.
        /// </summary>
        private string RespString = "";// 反回值对应的信息
        /// <summary>
        /// SetText reads this value to choose a button to enable: 1 or 3 enables Write, 8 enables
        /// Validate. It keeps its value until another case sets it.
        /// </summary>
        private int RespInt = 0;// 反回值对应的值

        /// <summary>
        /// Holds the text of the model list entry, such as "JKB-16". Case 1 of
        /// serialPort1_DataReceived tests whether the connected name contains it.
        /// </summary>
        string plcModelSelected = "";//選擇的PLC
        /// <summary>
        /// Holds the name recognised from the model reply, such as "JKB-16R", so the longer
        /// connected name contains its family text. It is only assigned when a reply matches, so an
        /// unrecognised reply is judged against the last name that was recognised.
        /// </summary>
        string plcModelConnected = "";//聯接的PLC
        string cmbSelectedCommPort = "";//串口號
        /// <summary>
        /// Model names offered in cmbModel, filled in Form1_Load. checkInstrSupport compares
        /// cmbModel.Text with these exact strings to pick the operand ranges.
        /// </summary>
        private List<string> plcModel = new List<string>();


        public delegate void textStatusDelegateBegininvoke(string content);

        /// <summary>
        /// SetText uses this delegate to call itself again on the UI thread.
        /// </summary>
        private delegate void SetTextCallback(string text);

        /// <summary>
        /// Reads args[0] as the language index with Convert.ToInt16, which throws on text that is
        /// not a number. It then joins args[1] onward into _npath with single spaces, so a
        /// directory path that the command line split at its spaces is put back together. For
        /// example, args {"1", "My", "Tools"} give languageS 1 and _npath "My Tools". With no
        /// arguments, languageS stays 0 and _npath stays null.
        /// </summary>
        public Form1(string[] args)
        {
            InitializeComponent();

            if (args.Length != 0)
            {
                languageS = Convert.ToInt16(args[0]);
                for (int i = 1; i < args.Length; i++)
                {
                    _npath += args[i];
                    if (i < args.Length - 1)
                    {
                        _npath += " ";
                    }
                }
            }

            // Only 0, 1 and 2 have a case. Any other index skips SetLanguage and leaves the stored
            // DefaultLanguage setting unchanged, but LoadLanguage below still runs.
            switch (languageS)
            {
                case 0:
                    mulit.SetLanguage("zh-Hans");
                    // Each case also writes the index to Settings.Default.DefaultLanguage in
                    // memory. This constructor does not call Save.
                    Properties.Settings.Default.DefaultLanguage = 0;
                    break;
                case 1:
                    mulit.SetLanguage("en-US");
                    Properties.Settings.Default.DefaultLanguage = 1;
                    break;
                case 2:
                    mulit.SetLanguage("zh-TW");
                    Properties.Settings.Default.DefaultLanguage = 2;
                    break;
            }
            mulit.LoadLanguage(this, typeof(Form1));
            this.endbutton.Visible = false;
            this.endbutton.Enabled = false;
        }
        /// <summary>
        /// Clears the state of any earlier conversion before a new file is chosen: the reply
        /// buffer, the program image and the status text. Write and Validate go off until a new
        /// connection reply enables them again. ConvertFile runs only when the dialog returns OK,
        /// the extension is exactly ".plc" and checkInstrSupport returns true. The extension test
        /// is case-sensitive, so a file named "PROG.PLC" can be picked but is not converted.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            inBuffer = string.Empty;
            lstResult.Clear();
            txtStatus.Text = "";
            btnWritePLC.Enabled = false;
            btnValidate.Enabled = false;
            cmbComPort.ResetText();

            // The port is closed so a connection made for an earlier file does not carry over. The
            // next port choice opens it again through cmdENQ, which opens a closed port before
            // writing.
            if (serialPort1.IsOpen)
            {
                serialPort1.Close();
            }

            // The filter is set on every click. RestoreDirectory, set in the designer, puts the
            // working directory back after the dialog closes, so paths built from
            // Environment.CurrentDirectory are not moved by browsing.
            openFileDialog1.Filter = "(*.plc)|*.plc";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Setting the path raises txtFilePath_TextChanged_1, which enables the COM port
                // list before the file is checked. The checks below can disable it again through
                // ChangeButtonStatus.
                txtFilePath.Text = openFileDialog1.FileName;
                if (Path.GetExtension(openFileDialog1.FileName) == ".plc")
                {
                    if (checkInstrSupport())
                    {
                        ConvertFile();
                    }
                }
            }
        }

        /// <summary>
        /// Encodes every line of InputArray into lstResult, appending to it, so the caller clears
        /// lstResult first. A name found in Plc.PLCInstr that has an operand is encoded by its
        /// operand letter (S, X, Y, T, M, C, N, D). Stack names and END get fixed two-entry codes,
        /// and any other line goes to plccommand.Instruction_Conversion. A failed operand parse, or
        /// a false from Instruction_Conversion, stops at that line: the entries of earlier lines
        /// stay in lstResult and the closing status message is skipped.
        /// </summary>
        private void ConvertFile()
        {
            bool CHKFlag = true;
            string[] instruction;
            // A fresh PLC_Command built from the current model text replaces the previous one.
            // Later calls in this method, and the next run of checkInstrSupport, use this
            // instance.
            plccommand = new PLC_Command(cmbModel.Text);
            foreach (string dr in InputArray)
            {
                // Example: "LD\t\tX10" becomes "LD\tX10" and then {"LD", "X10"}. Runs of spaces
                // are dropped by RemoveEmptyEntries. Only the first two tokens are read, and a
                // third for T, C and N.
                instruction = dr.ToUpper().Replace("\t\t", "\t").Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // The Length test comes after ContainsKey. A listed name written without an
                // operand therefore falls through to the else-if chain below, and to
                // Instruction_Conversion unless it is one of the fixed-code names.
                if (Plc.PLCInstr.ContainsKey(instruction[0]) && instruction.Length >= 2)
                {
                    // instrCode is the text Plc.PLCInstr gives for the name. Most cases use it as
                    // the leading digit of the formatted word, the M1536 to M3071 default reads it
                    // as a decimal number, and several cases test for the value "C" separately.
                    string instrCode = Plc.PLCInstr[instruction[0]];
                    // The operand is split into its first letter and the rest: "M100" gives
                    // operandType "M" and operandNumber 100. An operand letter with no case below
                    // adds nothing for that line.
                    string operandType = instruction[1].Substring(0, 1);
                    int operandNumber = 0;
                    // A rest that is not a decimal number, as in "XA", shows message 1 for the
                    // letter, adds it to the status box, disables Write and the COM list, and
                    // returns at once.
                    if (!int.TryParse(instruction[1].Substring(1), out operandNumber))
                    {
                        string ErrMsg = mulitMsg.MessageLanguage(languageS, 1, operandType);
                        MessageBox.Show(ErrMsg);
                        txtStatus.Text += ErrMsg;
                        ChangeButtonStatus();
                        return;
                    }

                    switch (operandType)
                    {
                        // For S operands the word is instrCode followed by the number as three hex
                        // digits. The pieces Plc.ChunksUpto makes of that word with size 2 are
                        // added last piece first. Example: with instrCode "2", S10 gives "{0:X3}"
                        // = "00A" and addvalue "200A".
                        case "S":
                            string addvalue = "";
                            int firstvalue = 0;
                            // For instrCode "C", the pieces of "0005" come before the operand
                            // word, and the word is "8" plus the three hex digits, so S10 gives
                            // "800A".
                            if (instrCode == "C")
                            {
                                firstvalue = 0x05;
                                // "{0:X4}" always gives four hex digits, so the prefix is split
                                // the same way as the operand word that follows.
                                foreach (string hex in Plc.ChunksUpto(string.Format("{0:X4}", firstvalue), 2).Reverse())
                                {
                                    lstResult.Add(hex);
                                }
                                addvalue = string.Format("8{0:X3}", operandNumber);
                            }
                            else
                            {
                                // The edge forms LDP, LDF, ANDP, ANDF, ORP and ORF, and SET and
                                // RST, first add a fixed pair of entries, such as "CA" and "01"
                                // for LDP. They then use "8" where the default puts instrCode, so
                                // LDP S10 adds "CA", "01" and the pieces of "800A".
                                switch (instruction[0])
                                {
                                    case "LDP":
                                        lstResult.Add("CA");
                                        lstResult.Add("01");
                                        addvalue = string.Format("8{0:X3}", operandNumber);
                                        break;
                                    case "LDF":
                                        lstResult.Add("CB");
                                        lstResult.Add("01");
                                        addvalue = string.Format("8{0:X3}", operandNumber);
                                        break;
                                    case "ANDP":
                                        lstResult.Add("CC");
                                        lstResult.Add("01");
                                        addvalue = string.Format("8{0:X3}", operandNumber);
                                        break;
                                    case "ANDF":
                                        lstResult.Add("CD");
                                        lstResult.Add("01");
                                        addvalue = string.Format("8{0:X3}", operandNumber);
                                        break;
                                    case "ORP":
                                        lstResult.Add("CE");
                                        lstResult.Add("01");
                                        addvalue = string.Format("8{0:X3}", operandNumber);
                                        break;
                                    case "ORF":
                                        lstResult.Add("CF");
                                        lstResult.Add("01");
                                        addvalue = string.Format("8{0:X3}", operandNumber);
                                        break;
                                    //TYPE1 COMMAND
                                    case "SET":
                                        lstResult.Add("06");
                                        lstResult.Add("00");
                                        addvalue = string.Format("8{0:X3}", operandNumber);
                                        break;
                                    case "RST":
                                        lstResult.Add("07");
                                        lstResult.Add("00");
                                        addvalue = string.Format("8{0:X3}", operandNumber);
                                        break;
                                    default:
                                        addvalue = string.Format("{0}{1:X3}", instrCode, operandNumber);
                                        break;
                                }
                            }
                            // The operand word is added after any prefix pair, so for each line
                            // the prefix entries come first in lstResult.
                            foreach (string hex in Plc.ChunksUpto(addvalue, 2).Reverse())
                            {
                                lstResult.Add(hex);
                            }
                            break;
                        case "X":
                            // The operand number goes through Plc.OctalToDecimal, and the word is
                            // built with a 4 between the instruction part and two hex digits. For
                            // a checkval of 8, the default with instrCode "2" gives "2408", and
                            // the edge forms give "8408" after their two prefix entries.
                            int checkval = Plc.OctalToDecimal(operandNumber);
                            string writebyte = "";
                            switch (instruction[0])
                            {
                                //仿三菱X
                                case "LDP":
                                    lstResult.Add("CA");
                                    lstResult.Add("01");
                                    writebyte = string.Format("84{0:X2}", checkval);
                                    break;
                                case "LDF":
                                    lstResult.Add("CB");
                                    lstResult.Add("01");
                                    writebyte = string.Format("84{0:X2}", checkval);
                                    break;
                                case "ANDP":
                                    lstResult.Add("CC");
                                    lstResult.Add("01");
                                    writebyte = string.Format("84{0:X2}", checkval);
                                    break;
                                case "ANDF":
                                    lstResult.Add("CD");
                                    lstResult.Add("01");
                                    writebyte = string.Format("84{0:X2}", checkval);
                                    break;
                                case "ORP":
                                    lstResult.Add("CE");
                                    lstResult.Add("01");
                                    writebyte = string.Format("84{0:X2}", checkval);
                                    break;
                                case "ORF":
                                    lstResult.Add("CF");
                                    lstResult.Add("01");
                                    writebyte = string.Format("84{0:X2}", checkval);
                                    break;
                                // SET and RST on an X operand leave writebyte empty, so the loop
                                // below works on an empty string and no prefix pair is added.
                                case "SET":
                                case "RST":
                                    break;
                                default:
                                    writebyte = string.Format("{0}4{1:X2}", instrCode, checkval);
                                    break;
                            }
                            foreach (string hex in Plc.ChunksUpto(writebyte, 2).Reverse())
                            {
                                lstResult.Add(hex);
                            }
                            break;
                        // Y uses the X layout with 5 in place of 4: the default gives instrCode,
                        // "5" and two hex digits of checkY. There is no SET or RST case here, so
                        // those names take the default with their instrCode.
                        case "Y":
                            int checkY = Plc.OctalToDecimal(operandNumber);
                            string writecontext = "";
                            switch (instruction[0])
                            {
                                //TYPE2 COMMAND
                                case "PLS":
                                    // PLS and PLF have their "08"/"09" prefixes only for Y and M
                                    // operands. With S, X, T or C they take that letter's default
                                    // encoding.
                                    lstResult.Add("08");
                                    lstResult.Add("00");
                                    writecontext = string.Format("85{0:X2}", checkY);
                                    break;
                                case "PLF":
                                    lstResult.Add("09");
                                    lstResult.Add("00");
                                    writecontext = string.Format("85{0:X2}", checkY);
                                    break;
                                //仿三菱Y
                                case "LDP":
                                    lstResult.Add("CA");
                                    lstResult.Add("01");
                                    writecontext = string.Format("85{0:X2}", checkY);
                                    break;
                                case "LDF":
                                    lstResult.Add("CB");
                                    lstResult.Add("01");
                                    writecontext = string.Format("85{0:X2}", checkY);
                                    break;
                                case "ANDP":
                                    lstResult.Add("CC");
                                    lstResult.Add("01");
                                    writecontext = string.Format("85{0:X2}", checkY);
                                    break;
                                case "ANDF":
                                    lstResult.Add("CD");
                                    lstResult.Add("01");
                                    writecontext = string.Format("85{0:X2}", checkY);
                                    break;
                                case "ORP":
                                    lstResult.Add("CE");
                                    lstResult.Add("01");
                                    writecontext = string.Format("85{0:X2}", checkY);
                                    break;
                                case "ORF":
                                    lstResult.Add("CF");
                                    lstResult.Add("01");
                                    writecontext = string.Format("85{0:X2}", checkY);
                                    break;
                                //TYPE 1 COMMAND
                                default:
                                    // For example, instrCode "2" and a checkY of 3 give "2503";
                                    // checkY 10 gives "250A".
                                    writecontext = string.Format("{0}5{1:X2}", instrCode, checkY);
                                    break;
                            }
                            foreach (string hex in Plc.ChunksUpto(writecontext, 2).Reverse())
                            {
                                lstResult.Add(hex);
                            }
                            break;
                        // With instrCode "C" and a third token, the entries are the T number as
                        // two hex digits, then "06", then the set value. Example with tokens
                        // {name, "T5", "K100"}: "05", "06", then the pieces of "0064", each
                        // followed by an "80" entry.
                        case "T":
                            string writeStrT = "";
                            if (instrCode == "C" && instruction.Length >= 3)
                            {
                                // writeStrT has at least two hex digits: T10 gives "0A", and a
                                // number above 255 gives three.
                                writeStrT = string.Format("{0:X2}", operandNumber);
                                lstResult.Add(writeStrT);
                                lstResult.Add("06");
                                string kind = instruction[2].Substring(0, 1);
                                // Only the digits after the set value's letter are parsed, with
                                // int.Parse: K100 gives 100.
                                int kvalue = int.Parse(instruction[2].Substring(1));
                                if (kind == "K")
                                {
                                    // Each piece of the four-digit constant is followed by an "80"
                                    // entry, so the constant's pieces alternate with "80".
                                    foreach (string hex in Plc.ChunksUpto(string.Format("{0:X4}", kvalue), 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                        lstResult.Add("80");
                                    }
                                }
                                else if (kind == "D")
                                {
                                    // A D set value is added by Plc.Add_value with the letter and
                                    // the register number. A set value with any other letter adds
                                    // nothing after "06".
                                    Plc.Add_value(kind, kvalue, ref lstResult);
                                }
                            }
                            else
                            {
                                //仿三菱T
                                switch (instruction[0])
                                {
                                    // A T operand without a set value uses "86" plus two hex
                                    // digits of the number, so T5 gives "8605", after the same
                                    // edge prefixes as the other letters. RST adds "0C","00"
                                    // first, SET adds nothing, and the default gives instrCode,
                                    // "6" and the digits.
                                    case "LDP":
                                        lstResult.Add("CA");
                                        lstResult.Add("01");
                                        writeStrT = string.Format("86{0:X2}", operandNumber);
                                        foreach (string hex in Plc.ChunksUpto(writeStrT, 2).Reverse())
                                        {
                                            lstResult.Add(hex);
                                        }
                                        break;
                                    case "LDF":
                                        lstResult.Add("CB");
                                        lstResult.Add("01");
                                        writeStrT = string.Format("86{0:X2}", operandNumber);
                                        foreach (string hex in Plc.ChunksUpto(writeStrT, 2).Reverse())
                                        {
                                            lstResult.Add(hex);
                                        }
                                        break;
                                    case "ANDP":
                                        lstResult.Add("CC");
                                        lstResult.Add("01");
                                        writeStrT = string.Format("86{0:X2}", operandNumber);
                                        foreach (string hex in Plc.ChunksUpto(writeStrT, 2).Reverse())
                                        {
                                            lstResult.Add(hex);
                                        }
                                        break;
                                    case "ANDF":
                                        lstResult.Add("CD");
                                        lstResult.Add("01");
                                        writeStrT = string.Format("86{0:X2}", operandNumber);
                                        foreach (string hex in Plc.ChunksUpto(writeStrT, 2).Reverse())
                                        {
                                            lstResult.Add(hex);
                                        }
                                        break;
                                    case "ORP":
                                        lstResult.Add("CE");
                                        lstResult.Add("01");
                                        writeStrT = string.Format("86{0:X2}", operandNumber);
                                        foreach (string hex in Plc.ChunksUpto(writeStrT, 2).Reverse())
                                        {
                                            lstResult.Add(hex);
                                        }
                                        break;
                                    case "ORF":
                                        lstResult.Add("CF");
                                        lstResult.Add("01");
                                        writeStrT = string.Format("86{0:X2}", operandNumber);
                                        foreach (string hex in Plc.ChunksUpto(writeStrT, 2).Reverse())
                                        {
                                            lstResult.Add(hex);
                                        }
                                        break;
                                    // SET on a T operand adds no entries for the line.
                                    case "SET":
                                        break;
                                    case "RST":
                                        lstResult.Add("0C");
                                        lstResult.Add("00");
                                        writeStrT = string.Format("86{0:X2}", operandNumber);
                                        foreach (string hex in Plc.ChunksUpto(writeStrT, 2).Reverse())
                                        {
                                            lstResult.Add(hex);
                                        }
                                        break;
                                    default:
                                        writeStrT = string.Format("{0}6{1:X2}", instrCode, operandNumber);
                                        foreach (string hex in Plc.ChunksUpto(writeStrT, 2).Reverse())
                                        {
                                            lstResult.Add(hex);
                                        }
                                        break;
                                }
                            }
                            break;
                        case "M":  //M寄存器，位信號，
                            string changevalue = "";
                            // M0 to M1535 are offset by 2048 and written as three hex digits. M100
                            // gives 2148, which is 0x864, so the edge and pulse forms give "8864"
                            // and the default gives instrCode followed by "864". M1535 gives 3583,
                            // which is "DFF".
                            if (operandNumber <= 1535)
                            {
                                switch (instruction[0])
                                {
                                    //TYPE2 COMMAND
                                    case "PLS":
                                        lstResult.Add("08");
                                        lstResult.Add("00");
                                        changevalue = string.Format("8{0:X3}", operandNumber + 2048);
                                        break;
                                    case "PLF":
                                        lstResult.Add("09");
                                        lstResult.Add("00");
                                        changevalue = string.Format("8{0:X3}", operandNumber + 2048);
                                        break;
                                    //仿三菱M
                                    case "LDP":
                                        lstResult.Add("CA");
                                        lstResult.Add("01");
                                        changevalue = string.Format("8{0:X3}", operandNumber + 2048);
                                        break;
                                    case "LDF":
                                        lstResult.Add("CB");
                                        lstResult.Add("01");
                                        changevalue = string.Format("8{0:X3}", operandNumber + 2048);
                                        break;
                                    case "ANDP":
                                        lstResult.Add("CC");
                                        lstResult.Add("01");
                                        changevalue = string.Format("8{0:X3}", operandNumber + 2048);
                                        break;
                                    case "ANDF":
                                        lstResult.Add("CD");
                                        lstResult.Add("01");
                                        changevalue = string.Format("8{0:X3}", operandNumber + 2048);
                                        break;
                                    case "ORP":
                                        lstResult.Add("CE");
                                        lstResult.Add("01");
                                        changevalue = string.Format("8{0:X3}", operandNumber + 2048);
                                        break;
                                    case "ORF":
                                        lstResult.Add("CF");
                                        lstResult.Add("01");
                                        changevalue = string.Format("8{0:X3}", operandNumber + 2048);
                                        break;
                                    default:
                                        changevalue = string.Format("{0}{1:X3}", instrCode, operandNumber + 2048);
                                        break;
                                }
                                foreach (string hex in Plc.ChunksUpto(changevalue, 2).Reverse())
                                {
                                    lstResult.Add(hex);
                                }
                            }
                            else if (operandNumber >= 1536 && operandNumber <= 3071)
                            {
                                // M1536 to M3071 take a four-hex-digit prefix word and then "A"
                                // plus the number plus 512: M2000 gives 2512, which is 0x9D0, so
                                // the word is "A9D0". The prefix is 0x02 for instrCode "C" and a
                                // fixed value for PLS, PLF, the edge forms, SET and RST. Otherwise
                                // it is 0x01C0 plus instrCode read as a decimal number, so
                                // instrCode "3" gives "01C3".
                                int prefixvalue = 0;
                                if (instrCode == "C")
                                {
                                    prefixvalue = 0x02;
                                }
                                else
                                {
                                    switch (instruction[0])
                                    {
                                        case "PLS":
                                            prefixvalue = 0x08;
                                            break;
                                        case "PLF":
                                            prefixvalue = 0x09;
                                            break;
                                        //仿三菱M
                                        case "LDP":
                                            prefixvalue = 0x01CA;
                                            break;
                                        case "LDF":
                                            prefixvalue = 0x01CB;
                                            break;
                                        case "ANDP":
                                            prefixvalue = 0x01CC;
                                            break;
                                        case "ANDF":
                                            prefixvalue = 0x01CD;
                                            break;
                                        case "ORP":
                                            prefixvalue = 0x01CE;
                                            break;
                                        case "ORF":
                                            prefixvalue = 0x01CF;
                                            break;
                                        case "SET":
                                            prefixvalue = 0x03;
                                            break;
                                        case "RST":
                                            prefixvalue = 0x04;
                                            break;
                                        default:
                                            prefixvalue = 0x01C0 + int.Parse(instrCode);
                                            break;
                                    }
                                }

                                // The prefix is formatted as four hex digits, so LDP gives "01CA"
                                // and PLS gives "0008". Its pieces, taken last first, go in before
                                // the operand word.
                                foreach (string hex in Plc.ChunksUpto(string.Format("{0:X4}", prefixvalue), 2).Reverse())
                                {
                                    lstResult.Add(hex);
                                }
                                changevalue = string.Format("A{0:X3}", operandNumber + 512);
                                foreach (string hex in Plc.ChunksUpto(changevalue, 2).Reverse())
                                {
                                    lstResult.Add(hex);
                                }
                            }
                            else if (operandNumber >= 8000 && operandNumber <= 8255)
                            {
                                // M8000 to M8255 use "8F" plus two hex digits of the number minus
                                // 8000, so M8002 gives "8F02" and M8255 gives "8FFF". Numbers from
                                // 3072 to 7999, and above 8255, match none of the three ranges and
                                // add nothing for the line.
                                int settoPLC = 0;
                                if (instrCode == "C")
                                {
                                    settoPLC = 0x02;
                                    foreach (string hex in Plc.ChunksUpto(string.Format("{0:X4}", settoPLC), 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                    }
                                    // For instrCode "C", the pieces of "0002" come before the "8F"
                                    // word.
                                    changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                                }
                                else
                                {
                                    switch (instruction[0])
                                    {
                                        //仿三菱M
                                        case "LDP":
                                            lstResult.Add("CA");
                                            lstResult.Add("01");
                                            changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                                            break;
                                        case "LDF":
                                            lstResult.Add("CB");
                                            lstResult.Add("01");
                                            changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                                            break;
                                        case "ANDP":
                                            lstResult.Add("CC");
                                            lstResult.Add("01");
                                            changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                                            break;
                                        case "ANDF":
                                            lstResult.Add("CD");
                                            lstResult.Add("01");
                                            changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                                            break;
                                        case "ORP":
                                            lstResult.Add("CE");
                                            lstResult.Add("01");
                                            changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                                            break;
                                        case "ORF":
                                            lstResult.Add("CF");
                                            lstResult.Add("01");
                                            changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                                            break;
                                        case "SET":
                                            // SET and RST here have their own pairs, "03","00" and
                                            // "04","00"; in the lower M ranges SET and RST take
                                            // the default or the prefix table instead.
                                            lstResult.Add("03");
                                            lstResult.Add("00");
                                            changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                                            break;
                                        case "RST":
                                            lstResult.Add("04");
                                            lstResult.Add("00");
                                            changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                                            break;
                                        default:
                                            changevalue = string.Format("{0}F{1:X2}", instrCode, operandNumber - 8000);
                                            break;
                                    }
                                }
                                foreach (string hex in Plc.ChunksUpto(changevalue, 2).Reverse())
                                {
                                    lstResult.Add(hex);
                                }
                            }
                            break;
                        case "C":   //C寄存器，計數器
                            string writeStrD = "";
                            // Counters with instrCode "C" and a third token follow the timer
                            // layout with "0E" in place of "06": C5 with K100 gives "05", "0E",
                            // then the pieces of "0064", each followed by "80".
                            if (instrCode == "C" && instruction.Length >= 3)
                            {
                                // writeStrD is the counter number as two hex digits: C5 gives "05"
                                // and C200 gives "C8".
                                writeStrD = string.Format("{0:X2}", operandNumber);
                                lstResult.Add(writeStrD);
                                lstResult.Add("0E");
                                string kind = instruction[2].Substring(0, 1);
                                int kvalue = int.Parse(instruction[2].Substring(1));
                                if (kind == "K")
                                {
                                    foreach (string hex in Plc.ChunksUpto(string.Format("{0:X4}", kvalue), 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                        lstResult.Add("80");
                                    }
                                }
                                else if (kind == "D")
                                {
                                    Plc.Add_value(kind, kvalue, ref lstResult);
                                }
                                // C200 to C255 get two more "00","80" pairs after the set value.
                                // With the same constant they therefore add four more entries than
                                // C0 to C199.
                                if (operandNumber >= 200 && operandNumber <= 255)
                                {
                                    lstResult.Add("00");
                                    lstResult.Add("80");
                                    lstResult.Add("00");
                                    lstResult.Add("80");
                                }
                            }
                            else
                            {
                                //仿三菱C
                                switch (instruction[0])
                                {
                                    // Counters without a set value use "8E" plus two hex digits,
                                    // so C3 gives "8E03", with the same edge prefixes as timers.
                                    // RST adds "0C","00" first, and SET adds nothing.
                                    case "LDP":
                                        lstResult.Add("CA");
                                        lstResult.Add("01");
                                        writeStrD = string.Format("8E{0:X2}", operandNumber);
                                        foreach (string hex in Plc.ChunksUpto(writeStrD, 2).Reverse())
                                        {
                                            lstResult.Add(hex);
                                        }
                                        break;
                                    case "LDF":
                                        lstResult.Add("CB");
                                        lstResult.Add("01");
                                        writeStrD = string.Format("8E{0:X2}", operandNumber);
                                        foreach (string hex in Plc.ChunksUpto(writeStrD, 2).Reverse())
                                        {
                                            lstResult.Add(hex);
                                        }
                                        break;
                                    case "ANDP":
                                        lstResult.Add("CC");
                                        lstResult.Add("01");
                                        writeStrD = string.Format("8E{0:X2}", operandNumber);
                                        foreach (string hex in Plc.ChunksUpto(writeStrD, 2).Reverse())
                                        {
                                            lstResult.Add(hex);
                                        }
                                        break;
                                    case "ANDF":
                                        lstResult.Add("CD");
                                        lstResult.Add("01");
                                        writeStrD = string.Format("8E{0:X2}", operandNumber);
                                        foreach (string hex in Plc.ChunksUpto(writeStrD, 2).Reverse())
                                        {
                                            lstResult.Add(hex);
                                        }
                                        break;
                                    case "ORP":
                                        lstResult.Add("CE");
                                        lstResult.Add("01");
                                        writeStrD = string.Format("8E{0:X2}", operandNumber);
                                        foreach (string hex in Plc.ChunksUpto(writeStrD, 2).Reverse())
                                        {
                                            lstResult.Add(hex);
                                        }
                                        break;
                                    case "ORF":
                                        lstResult.Add("CF");
                                        lstResult.Add("01");
                                        writeStrD = string.Format("8E{0:X2}", operandNumber);
                                        foreach (string hex in Plc.ChunksUpto(writeStrD, 2).Reverse())
                                        {
                                            lstResult.Add(hex);
                                        }
                                        break;
                                    case "SET":
                                        break;
                                    case "RST":
                                        lstResult.Add("0C");
                                        lstResult.Add("00");
                                        writeStrD = string.Format("8E{0:X2}", operandNumber);
                                        foreach (string hex in Plc.ChunksUpto(writeStrD, 2).Reverse())
                                        {
                                            lstResult.Add(hex);
                                        }
                                        break;
                                    default:
                                        writeStrD = string.Format("{0}E{1:X2}", instrCode, operandNumber);
                                        foreach (string hex in Plc.ChunksUpto(writeStrD, 2).Reverse())
                                        {
                                            lstResult.Add(hex);
                                        }
                                        break;
                                }
                            }
                            break;
                        case "N":   //N寄存器，主控指令用的M寄存器
                            string writeStrN = "";
                            // MC with a third token writes "0A", "00", the N number as two hex
                            // digits and "80", then an M word built like the M ranges. For
                            // example, MC N1 M100 gives "0A", "00", "01", "80" and then the pieces
                            // of instrCode followed by "864".
                            if (instruction[0] == "MC" && instruction.Length >= 3)
                            {
                                writeStrN = string.Format("{0:X2}", operandNumber);

                                lstResult.Add("0A");
                                lstResult.Add("00");
                                lstResult.Add(writeStrN);
                                lstResult.Add("80");

                                // Only the digits of the third token are read; its letter is not
                                // checked.
                                int MXvalue = int.Parse(instruction[2].Substring(1));
                                string writeMN = "";
                                // M100 gives 2148 and a word of instrCode followed by "864"; M2000
                                // gives 2512 and "A9D0". A third token above M3071 leaves writeMN
                                // empty, so no M word follows.
                                if (MXvalue <= 1535)
                                {
                                    writeMN = string.Format("{0}{1:X3}", instrCode, MXvalue + 2048);
                                }
                                else if (MXvalue >= 1536 && MXvalue <= 3071)
                                {
                                    writeMN = string.Format("{0}{1:X3}", "A", MXvalue + 512);
                                }
                                foreach (string hex in Plc.ChunksUpto(writeMN, 2).Reverse())
                                {
                                    lstResult.Add(hex);
                                }
                            }
                            else if (instruction[0] == "MCR" && instruction.Length >= 2)
                            {
                                // MCR writes "0B", "00" and then the pieces of "80" plus the N
                                // number as two hex digits, so MCR N2 gives "8002".
                                lstResult.Add("0B");
                                lstResult.Add("00");

                                writeStrN = string.Format("80{0:X2}", operandNumber);
                                foreach (string hex in Plc.ChunksUpto(writeStrN, 2).Reverse())
                                {
                                    lstResult.Add(hex);
                                }
                            }
                            break;
                        case "D":
                            // Only RST has a D encoding here: "0D", "00" and whatever
                            // Plc.Add_value adds for the register. Other names with a D operand
                            // add nothing.
                            if (instruction[0] == "RST")
                            {
                                lstResult.Add("0D");
                                lstResult.Add("00");
                                Plc.Add_value(operandType, operandNumber, ref lstResult);
                            }
                            break;
                    }
                }
                else if (instruction[0] == "ANB")
                {
                    // Names without an operand get a fixed pair ending in "FF": ANB, ORB, MPS,
                    // MRD, MPP and INV map to F8 through FD, NOP maps to FF, and END below maps to
                    // "0F","00".
                    lstResult.Add("F8");
                    lstResult.Add("FF");
                }
                else if (instruction[0] == "ORB")
                {
                    lstResult.Add("F9");
                    lstResult.Add("FF");
                }
                else if (instruction[0] == "MPS")
                {
                    lstResult.Add("FA");
                    lstResult.Add("FF");
                }
                else if (instruction[0] == "MRD")
                {
                    lstResult.Add("FB");
                    lstResult.Add("FF");
                }
                else if (instruction[0] == "MPP")
                {
                    lstResult.Add("FC");
                    lstResult.Add("FF");
                }
                else if (instruction[0] == "INV")
                {
                    lstResult.Add("FD");
                    lstResult.Add("FF");
                }
                else if (instruction[0] == "NOP")
                {
                    lstResult.Add("FF");
                    lstResult.Add("FF");
                }
                else if (instruction[0] == "END")
                {
                    lstResult.Add("0F");
                    lstResult.Add("00");
                }
                //TYPE 4 command
                else if (!plccommand.Instruction_Conversion(instruction, languageS, ref lstResult))
                {
                    // Any other line is handed to Instruction_Conversion with lstResult by ref. A
                    // false result ends the whole conversion here, keeping the entries added so
                    // far and disabling Write and the COM list.
                    ChangeButtonStatus();
                    return;
                }
            }
            if (CHKFlag)
            {
                txtStatus.Text += mulitMsg.MessageLanguage(languageS, 0);
            }
            else
            {
                txtStatus.Text += mulitMsg.MessageLanguage(languageS, 1);
            }
            // Writes the image to standard output, entries separated by spaces.
            Console.WriteLine(string.Join(" ", lstResult));
        }
        /// <summary>
        /// Writes lstResult to lstResult.txt in the current directory, replacing any existing file,
        /// sixteen entries per line, each followed by a space. For example, 40 entries give lines
        /// of 16, 16 and 8 entries.
        /// </summary>
        private void testsavelstStream(List<string> lstResult)
        {

            StreamWriter sw;
            sw = new StreamWriter(new FileStream(Environment.CurrentDirectory + "\\lstResult.txt", FileMode.Create, FileAccess.Write));

            string hextxt = "";
            for (int i = 0; i < lstResult.Count; i += 16)
            {
                hextxt = "";
                for (int j = 0; j < 16; j++)
                {
                    // Ends the last line early when fewer than 16 entries remain.
                    if (i + j > lstResult.Count - 1)
                    {
                        break;
                    }
                    hextxt += lstResult[i + j] + " ";
                }
                sw.WriteLine(hextxt);
            }
            sw.Close();
        }
        /// <summary>
        /// Sends the whole image as one frame: STX, "E11805C", the entry count in hex, the entry
        /// texts, ETX and a two-digit checksum. The frame is written in 40-byte pieces with a
        /// one-second pause after each, and progress is shown in the last status line. It runs on
        /// the UI thread, so the form repaints between pieces only through the Refresh calls.
        /// </summary>
        private void btnWritePLC_Click_yuan(object sender, EventArgs e)
        {
            #region
            CmdStep = 8;
            InputArray.Where(x => !string.IsNullOrWhiteSpace(x)).ToArray();
            int bytelen = lstResult.Count;

            List<string> commlist = new List<string>();
            char stxhead = (char)0x02;
            char etxhead = (char)0x03;
            // The entry count has at least two hex digits: 10 entries give "0A". A count above 255
            // gives three digits and a header one character longer.
            string hexstrw = stxhead.ToString() + "E11805C" + string.Format("{0:X2}", bytelen);
            for (int i = 0; i < hexstrw.Length; i++)
            {
                char c = hexstrw[i];
                commlist.Add(c.ToString());
            }
            foreach (string hex in lstResult)
            {
                commlist.Add(hex);
            }
            commlist.Add(etxhead.ToString());

            // The checksum adds the ASCII codes of every character after STX, up to and including
            // ETX, and keeps the last two hex digits of the sum. The Validate frame below has a
            // worked case.
            byte[] sumbyte1 = Encoding.ASCII.GetBytes(string.Join("", commlist));
            int sum1 = 0;
            for (int i = 1; i < sumbyte1.Length; i++)
            {
                sum1 = sum1 + sumbyte1.ElementAt(i);
            }
            // A sum of 506 formats as "1FA" and keeps "FA". "{0:X2}" always gives at least two
            // digits, so the Substring start is never negative.
            string hexconvert1 = string.Format("{0:X2}", sum1);
            hexstrw = hexconvert1.Substring(hexconvert1.Length - 2);
            for (int i = 0; i < hexstrw.Length; i++)
            {
                char c = hexstrw[i];
                commlist.Add(c.ToString());
            }
            string hextxt1 = string.Join(" ", commlist);
            // The frame is encoded again, now with the checksum characters at its end.
            byte[] bytew = Encoding.ASCII.GetBytes(string.Join("", commlist));
            try
            {
                if (!serialPort1.IsOpen)
                {
                    serialPort1.Open();
                }

                #region
                //下載的命令-usb
                byte[] byte2 = new byte[10] { 0x02, 0x45, 0x38, 0x37, 0x36, 0x30, 0x45, 0x03, 0x36, 0x32 };
                byte[] byte3 = new byte[5] { 0x02, 0x42, 0x03, 0x34, 0x35 };
                #endregion

                // lenbyte counts the bytes of the whole frame, header and checksum included, so
                // the percentage covers them too.
                int lenbyte = bytew.Length;
                int sendbytelen = 40;
                // The last line of the status box is overwritten with each progress value instead
                // of adding new lines.
                string[] textlines = txtStatus.Lines;
                int lastLine = textlines.Length - 1;

                // Each pass writes 40 bytes from offset i, and the last pass writes the rest.
                // Example: a 100-byte frame is written as 40, 40 and 20 bytes, with progress "1",
                // "41" and then "100".
                for (int i = 0; i < lenbyte; i += sendbytelen)
                {
                    if (lenbyte - i < sendbytelen)
                    {
                        serialPort1.Write(bytew, i, lenbyte - i);
                        double newnumb1 = 100;
                        textlines[lastLine] = mulitMsg.MessageLanguage(languageS, 3, newnumb1.ToString("0"));
                        txtStatus.Lines = textlines;
                        txtStatus.Refresh();
                        System.Threading.Thread.Sleep(1000);
                    }
                    else
                    {
                        serialPort1.Write(bytew, i, sendbytelen);
                        int j = i + 1;

                        double newnumb2 = ((double)j / lenbyte * 100);
                        textlines[lastLine] = mulitMsg.MessageLanguage(languageS, 3, newnumb2.ToString("0"));

                        txtStatus.Lines = textlines;
                        txtStatus.Refresh();
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                // After the data, the two fixed closing frames follow with a one-second pause
                // between them.
                serialPort1.Write(byte2, 0, byte2.Length);
                System.Threading.Thread.Sleep(1000);
                serialPort1.Write(byte3, 0, byte3.Length);
            }
            catch (Exception ex)
            {
                // Errors show message 0 with the exception text; pieces already written are not
                // taken back.
                MessageBox.Show(mulitMsg.MessageLanguage(languageS, 0, ex.Message));
            }

            #endregion
        }
        /// <summary>
        /// Sends the program image in 128-character blocks on a pool thread. An empty image stops
        /// with a message. Otherwise the task opens the port, posts the start text, calls
        /// p_send.send_1, send_2 and send_3, writes one framed block every 200 ms, and ends with
        /// two fixed frames. CmdStep is set to 8 before anything is sent, so the three 0x06
        /// characters that case 8 of serialPort1_DataReceived waits for enable Validate.
        /// </summary>
        private void btnWritePLC_Click(object sender, EventArgs e)
        {
            double WritePct;
            CmdStep = 8;

            byte[] writebyte = new byte[1];
            // Each character of the joined entries becomes one byte, so entries "64" and "88" give
            // the four bytes of "6488".
            byte[] commbyte = Encoding.ASCII.GetBytes(string.Join("", lstResult));
            int bytelencount = commbyte.Length;

            char stxhead = (char)0x02;
            // Running number written into each block header; it starts at 5 and grows by 4 per
            // block.
            int toHexnum = 5; //累加
            char etxhead = (char)0x03;
            byte[] betx = Encoding.ASCII.GetBytes(etxhead.ToString());
            // textlines is taken once, on the UI thread, at click time. The task changes its last
            // element and assigns the array back, so each progress value replaces the line that
            // was last when the button was clicked.
            string[] textlines = txtStatus.Lines;
            int lastLine = textlines.Length - 1;
            #region
            // An empty image, as before any file has been converted, shows message 21, clears the
            // status box, and disables Write and the COM list through ChangeButtonStatus.
            if (bytelencount == 0)
            {
                MessageBox.Show(mulitMsg.MessageLanguage(languageS, 21));
                txtStatus.Clear();
                ChangeButtonStatus();
                return;
            }
            #endregion

            // The transfer runs on a pool thread so its pauses do not block the form. Control
            // updates inside go through BeginInvoke, which queues them for the UI thread without
            // waiting.
            Task.Run(() =>
            {
                try
                {
                    if (!serialPort1.IsOpen)
                    {
                        serialPort1.Open();
                    }
                    #region
                    // Message 18 is fetched on the pool thread and captured by the lambda, which
                    // then runs on the UI thread.
                    string start_text = mulitMsg.MessageLanguage(languageS, 18);
                    txtStatus.BeginInvoke(new Action(() =>
                    {
                        txtStatus.AppendText(start_text);
                        txtStatus.Refresh();
                    }));
                    p_send.send_1(serialPort1);
                    p_send.send_2(serialPort1);
                    p_send.send_3(serialPort1);
                    #endregion

                    for (int i = 0; i < bytelencount; i += 128)
                    {
                        string wrtstrhead = "";
                        // Below 0x100 the header is STX, "E118", two hex digits and "C40"; for 5
                        // it is STX followed by "E11805C40", ten characters. From 0x100 on, the
                        // first of three hex digits is added to 8 and written as the digit after
                        // "E11", and the other two digits follow. For 0x105: "105", 8 + 1 = 9, and
                        // STX followed by "E11905C40".
                        string toHexnum_1 = Convert.ToString(toHexnum, 16).PadLeft(3, '0').ToUpper();
                        if (Convert.ToInt16(toHexnum_1.Substring(0, 1)) > 0)
                        {
                            string tempstr = Convert.ToString(8 + Convert.ToInt16(toHexnum_1.Substring(0, 1)), 16);
                            if (toHexnum > 255)
                            {
                                string toHexnum_2 = Convert.ToString(toHexnum, 16).PadLeft(2, '0').ToUpper();
                                wrtstrhead = stxhead.ToString() +
                                "E11" +
                                tempstr +
                                toHexnum_2.Substring(1, toHexnum_2.Length - 1) +
                                  "C40";//前10個字段

                            }
                            else
                            {
                                wrtstrhead = stxhead.ToString() +
                                                  "E11" +
                                                  tempstr +
                                                  Convert.ToString(toHexnum, 16).PadLeft(2, '0').ToUpper() +
                                                  "C40";//前10個字段
                            }
                        }
                        else
                        {
                            wrtstrhead = stxhead.ToString() +
                                              "E118" +
                                              Convert.ToString(toHexnum, 16).PadLeft(2, '0').ToUpper() +
                                              "C40";//前10個字段
                        }
                        byte[] bytehead = Encoding.ASCII.GetBytes(wrtstrhead);
                        // Each block buffer holds ten header bytes, 128 data bytes and one ETX
                        // byte, 139 in all. The bytes from Plc.writeCheckSum are appended after it
                        // in writebyte.
                        byte[] writeseri = new byte[bytehead.Length + 129];
                        Array.Copy(bytehead, writeseri, bytehead.Length);
                        // A last block shorter than 128 bytes is padded with 70, the ASCII code of
                        // 'F', up to the ETX position, and progress shows 100. Example: 300 data
                        // bytes make blocks of 128, 128 and 44, the last with 84 fill bytes, and
                        // progress shows 0, 43 and 100.
                        if (commbyte.Length - i < 128)
                        {
                            // Only the remaining bytes are copied here; copying 128 would read
                            // past the end of commbyte.
                            Array.Copy(commbyte, i, writeseri, bytehead.Length, commbyte.Length - i);
                            for (int j = (bytehead.Length + (commbyte.Length - i)); j < writeseri.Length; j++)
                            {
                                writeseri[j] = 70;
                            }
                            WritePct = (100);
                        }
                        else
                        {
                            // A remainder of exactly 128 also reports 100, since no block follows
                            // it.
                            if ((commbyte.Length - i) == 128)
                            {
                                WritePct = (100);
                            }
                            else
                            {
                                int j = i + 1;
                                WritePct = ((double)j / bytelencount * 100);
                            }
                            Array.Copy(commbyte, i, writeseri, bytehead.Length, 128);
                        }
                        // ETX goes in the last of the 139 bytes, after the data or the fill.
                        Array.Copy(betx, 0, writeseri, writeseri.Length - 1, 1);
                        // Plc.writeCheckSum receives the whole 139-byte block, STX included, and
                        // its result is appended unchanged.
                        byte[] writecheck = Plc.writeCheckSum(writeseri);
                        writebyte = new byte[writeseri.Length + writecheck.Length];
                        Array.Copy(writeseri, writebyte, writeseri.Length);
                        Array.Copy(writecheck, 0, writebyte, writeseri.Length, writecheck.Length);
                        serialPort1.Write(writebyte, 0, writebyte.Length);
                        // Header numbers run 5, 9, 13 and so on; the 65th block gets 5 + 4 × 64 =
                        // 261, which is 0x105.
                        toHexnum = toHexnum + 4;

                        // BeginInvoke posts the assignment without waiting, and every post hands
                        // over the same textlines array.
                        textlines[lastLine] = mulitMsg.MessageLanguage(languageS, 3, WritePct.ToString("0"));
                        txtStatus.BeginInvoke(new Action(() =>
                        {
                            txtStatus.Lines = textlines;
                            txtStatus.Refresh();
                        }));
                        // The 200 ms pause is the only spacing between blocks; the loop does not
                        // wait for any reply.
                        System.Threading.Thread.Sleep(200);
                    }
                    #region//下載的命令-usb
                    byte[] byte2 = new byte[10] { 0x02, 0x45, 0x38, 0x37, 0x36, 0x30, 0x45, 0x03, 0x36, 0x32 };
                    byte[] byte3 = new byte[5] { 0x02, 0x42, 0x03, 0x34, 0x35 };
                    #endregion
                    // The two fixed closing frames follow the last block, 300 ms apart.
                    serialPort1.Write(byte2, 0, byte2.Length);
                    System.Threading.Thread.Sleep(300);
                    serialPort1.Write(byte3, 0, byte3.Length);
                }
                catch (Exception ex)
                {
                    // A failure anywhere in the task, such as the port not opening, shows message
                    // 0 with the exception text from the pool thread. Blocks already written are
                    // not sent again.
                    MessageBox.Show(mulitMsg.MessageLanguage(languageS, 0, ex.Message));
                }
            });
        }

        /// <summary>
        /// Always sends 250 frames, 32,000 characters in all. Once the program runs out,
        /// dataDone turns on and the remaining frames are all 'F' fill. toHexnum runs from 0x005
        /// to 0x3E9, so the header stays 10 characters.
        /// </summary>
        private void btnWritePLC_Click_all(object sender, EventArgs e)
        {
            CmdStep = 8;

            byte[] writebyte = new byte[1];

            byte[] commbyte = Encoding.ASCII.GetBytes(string.Join("", lstResult));
            int bytelencount = commbyte.Length;

            char stxhead = (char)0x02;
            int toHexnum = 0x05; //累加
            char etxhead = (char)0x03;
            byte[] betx = Encoding.ASCII.GetBytes(etxhead.ToString());
            string[] textlines = txtStatus.Lines;
            int lastLine = textlines.Length - 1;
            double WritePct = 0;
            Task.Run(() =>//任務中執行
            {
                try
                {
                    if (!serialPort1.IsOpen)
                    {
                        serialPort1.Open();
                    }
                    #region
                    string start_text = mulitMsg.MessageLanguage(languageS, 18);
                    txtStatus.BeginInvoke(new Action(() =>
                    {
                        txtStatus.AppendText(start_text);
                    }));
                    p_send.send_1(serialPort1);
                    p_send.send_2(serialPort1);
                    p_send.send_3(serialPort1);
                    #endregion
                    int len_data;

                    len_data = 0;
                    int dataDone = 0;
                    for (int i = 0; i < 250; i++)
                    {
                        #region 前段首碼處理
                        string wrtstrhead = "";
                        string toHexnum_1 = Convert.ToString(toHexnum, 16).PadLeft(3, '0').ToUpper();

                        // Same header rule as btnWritePLC_Click, but the digits are upper-cased
                        // and the last two come from the padded three-digit text. For 0x3E9 the
                        // first digit is 3, 8 + 3 = 11 is written "B", and the header is STX
                        // followed by "E11BE9C40".
                        if (Convert.ToInt16(toHexnum_1.Substring(0, 1)) > 0)
                        {
                            string tempstr = Convert.ToString(8 + Convert.ToInt16(toHexnum_1.Substring(0, 1)), 16).ToUpper();
                            string ticktoHexnum = toHexnum_1.Substring(1, 2).ToUpper();

                            wrtstrhead = stxhead.ToString() +
                                                  "E11" +
                                                  tempstr +
                                                  ticktoHexnum +
                                                  "C40";//前10個字段
                        }
                        else
                        {
                            wrtstrhead = stxhead.ToString() +
                                              "E118" +
                                              Convert.ToString(toHexnum, 16).PadLeft(2, '0').ToUpper() +
                                              "C40";//前10個字段
                        }
                        byte[] bytehead = Encoding.ASCII.GetBytes(wrtstrhead);
                        byte[] writeseri = new byte[bytehead.Length + 129];
                        Array.Copy(bytehead, writeseri, bytehead.Length);
                        #endregion
                        #region  步驟【一】
                        // Once dataDone is set, every later block is filled with 0x46 from the end
                        // of the header up to ETX.
                        if (dataDone != 0)
                        {
                            for (int j = (bytehead.Length); j < writeseri.Length; j++)
                            {
                                writeseri[j] = 0x46;
                            }
                            if (i == (writeseri.Length - 1))
                            {
                                WritePct = (100);
                            }
                            else
                            {
                                int n = i + 1;
                                WritePct = ((double)n / 249 * 100);
                            }
                        }
                        else
                        {
                            // A remainder under 128 bytes is copied, padded and marks the end of
                            // the data. A remainder of exactly 128 is copied whole and marks it
                            // too, so the next block starts the fill.
                            if (((commbyte.Length - len_data) < 128))
                            {
                                Array.Copy(commbyte, len_data, writeseri, bytehead.Length, commbyte.Length - len_data);
                                for (int j = (bytehead.Length + (commbyte.Length - len_data)); j < writeseri.Length; j++)
                                {
                                    writeseri[j] = 0x46;
                                }
                                dataDone = 0x01;
                            }
                            else
                            {
                                if ((commbyte.Length - len_data) == 128)
                                {
                                    dataDone = 0x01;
                                }
                                else
                                {
                                    int n = i + 1;
                                    WritePct = ((double)n / bytelencount * 100);
                                }
                                Array.Copy(commbyte, len_data, writeseri, bytehead.Length, 128);
                            }

                        }

                        #endregion
                        // ETX is placed last in each of the 250 blocks, fill blocks included.
                        Array.Copy(betx, 0, writeseri, writeseri.Length - 1, 1);
                        #region  步驟【二】   發送至下位機
                        byte[] writecheck = Plc.writeCheckSum(writeseri);
                        writebyte = new byte[writeseri.Length + writecheck.Length];
                        Array.Copy(writeseri, writebyte, writeseri.Length);
                        Array.Copy(writecheck, 0, writebyte, writeseri.Length, writecheck.Length);
                        // Blocks are written without waiting for a reply; only the pause below
                        // separates them.
                        serialPort1.Write(writebyte, 0, writebyte.Length);
                        #endregion
                        toHexnum = toHexnum + 4;
                        // len_data grows by 128 per block, fill blocks included, but it is read
                        // only while dataDone is 0.
                        len_data = len_data + 128;

                        textlines[lastLine] = mulitMsg.MessageLanguage(languageS, 3, WritePct.ToString("0"));

                        txtStatus.BeginInvoke(new Action(() =>
                        {
                            txtStatus.Lines = textlines;
                        }));
                        // At 400 ms per block, the 250 blocks take at least 100 seconds.
                        System.Threading.Thread.Sleep(400);
                    }

                    #region
                    //下載的命令-usb
                    byte[] byte2 = new byte[10] { 0x02, 0x45, 0x38, 0x37, 0x36, 0x30, 0x45, 0x03, 0x36, 0x32 };
                    byte[] byte3 = new byte[5] { 0x02, 0x42, 0x03, 0x34, 0x35 };
                    #endregion

                    serialPort1.Write(byte2, 0, byte2.Length);
                    System.Threading.Thread.Sleep(300);
                    serialPort1.Write(byte3, 0, byte3.Length);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(mulitMsg.MessageLanguage(languageS, 0, ex.Message));
                }

            });
        }
        /// <summary>
        /// Builds the frame for the first 128 characters of the image with header number 5, appends
        /// the Plc.writeCheckSum bytes and returns it. The loop body runs once and leaves at break.
        /// </summary>
        private byte[] testRestbyte()
        {
            byte[] writebyte = new byte[1];
            byte[] commbyte = Encoding.ASCII.GetBytes(string.Join("", lstResult));
            int bytelencount = commbyte.Length;
            char stxhead = (char)0x02;
            int toHexnum = 0x05; //累加
            char etxhead = (char)0x03;
            byte[] betx = Encoding.ASCII.GetBytes(etxhead.ToString());
            int offset = 0;

            while (offset < bytelencount)
            {
                //前段首碼累加
                string wrtstrhead = stxhead.ToString() +
                              "E118" +
                              Convert.ToString(toHexnum, 16).PadLeft(2, '0') +
                              "C40";

                byte[] bytehead = Encoding.ASCII.GetBytes(wrtstrhead);
                byte[] writeseri = new byte[bytehead.Length + 129];

                Array.Copy(bytehead, writeseri, bytehead.Length);
                Array.Copy(commbyte, offset, writeseri, bytehead.Length, 128);
                Array.Copy(betx, 0, writeseri, writeseri.Length - 1, 1);
                byte[] writecheck = Plc.writeCheckSum(writeseri);
                writebyte = new byte[writeseri.Length + writecheck.Length];
                Array.Copy(writeseri, writebyte, writeseri.Length);
                Array.Copy(writecheck, 0, writebyte, writeseri.Length, writecheck.Length);
                break;
            }
            return writebyte;
        }
        /// <summary>
        /// Asks the controller for the stored program. It sets CmdStep 9, then sends STX,
        /// "E01805C", the entry count of lstResult in hex and ETX, followed by the checksum. Case 9
        /// of serialPort1_DataReceived compares the reply with the joined entries, so lstResult
        /// must still hold the image that was written.
        /// </summary>
        private void btnValidate_Click(object sender, EventArgs e)
        {
            CmdStep = 9;
            #region
            InputArray.Where(x => !string.IsNullOrWhiteSpace(x)).ToArray();
            int bytelen = lstResult.Count;
            List<string> commlist = new List<string>();
            char stxhead = (char)0x02;
            char etxhead = (char)0x03;

            // This frame carries no program data, only the fixed text, the count and ETX, before
            // the checksum.
            string hexstrw = stxhead.ToString() + "E01805C" + string.Format("{0:X2}", bytelen) + etxhead.ToString();
            for (int i = 0; i < hexstrw.Length; i++)
            {
                char c = hexstrw[i];
                commlist.Add(c.ToString());
            }
            // Worked checksum for 10 entries: the characters after STX are E, 0, 1, 8, 0, 5, C, 0,
            // A and ETX. Their codes 69, 48, 49, 56, 48, 53, 67, 48, 65 and 3 sum to 506, which is
            // 0x1FA, so "FA" is appended.
            byte[] sumbyte = Encoding.ASCII.GetBytes(string.Join("", commlist));
            int sum = 0;
            for (int i = 1; i < sumbyte.Length; i++)
            {
                sum = sum + sumbyte.ElementAt(i);
            }
            string hexconvert = string.Format("{0:X2}", sum);
            hexstrw = hexconvert.Substring(hexconvert.Length - 2);
            for (int i = 0; i < hexstrw.Length; i++)
            {
                char c = hexstrw[i];
                commlist.Add(c.ToString());
            }


            byte[] bytew = Encoding.ASCII.GetBytes(string.Join("", commlist));
            try
            {
                if (!serialPort1.IsOpen)
                {
                    serialPort1.Open();
                }
                // Only the request is written; the reply is read later on the serial event thread,
                // and this handler does not wait for it.
                serialPort1.Write(bytew, 0, bytew.Length);
            }
            catch (Exception ex)
            {
                MessageBox.Show(mulitMsg.MessageLanguage(languageS, 0, ex.Message));
            }

            #endregion
        }
        #region   回復訊息
        /// <summary>
        /// Runs on the serial port's event thread, not the UI thread, each time data arrives. It
        /// appends what has arrived to inBuffer, copies the whole buffer into cAllData, and lets
        /// CmdStep choose the case that reads it. MessageBox calls in the cases run on this thread;
        /// status text goes through SetText.
        /// </summary>
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            //暫停線程          
            System.Threading.Thread.Sleep(200);
            // The 200 ms wait before reading lets a whole reply gather. Every test below reads
            // fixed positions from the start of the buffer; a model reply with fewer than five
            // characters there waits for the next read.
            string inData = serialPort1.ReadExisting();
            // ReadExisting returns only what has arrived so far, so appending to inBuffer keeps
            // the earlier parts of a reply.
            inBuffer += inData;

            //PLC响应数据
            char[] cAllData = new char[inBuffer.Length];
            for (int i = 0; i < inBuffer.Length; i++)
            {
                cAllData[i] = inBuffer[i];
            }
            //处理命令执行后返回的信息.
            switch (CmdStep)
            {
                // After ENQ, a single 0x06 at the start sets RespInt 1, so SetText enables Write
                // once a file is chosen. Anything else stays in the buffer, and its first
                // character is tested again on the next read.
                case 0: //開始 0x05
                    if (cAllData[0] == 0x06)
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 3);
                        RespInt = 1;
                        inBuffer = string.Empty;
                        // SetText receives inData, the part read in this event, but it only shows
                        // RespString.
                        SetText(inData);
                    }
                    break;
                case 1: //開始 SOLLAZO 指令
                    if (cAllData.Length < 5 && cAllData[0] == 0x02)
                    {
                        break;
                    }
                    // Each model reply is STX plus four characters, and those characters pick the
                    // name: STX "A042" stores JKB-10R, STX "B143" stores JKCM-16T. A match clears
                    // the buffer. RespInt is not changed here, so SetText acts on the value left
                    // by the ENQ reply.
                    if (cAllData[0] == 0x02 && cAllData[1] == 'F' && cAllData[2] == '6' && cAllData[3] == '5' && cAllData[4] == 'E')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JK16");//連接l裝置成功,可以下載
                        // JK16 is stored with two trailing spaces; the warning below trims them
                        // before showing the name.
                        plcModelConnected = "JK16  ";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'A' && cAllData[2] == '0' && cAllData[3] == '4' && cAllData[4] == '2')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKB-10R");//連接l裝置成功,可以下載
                        plcModelConnected = "JKB-10R";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'A' && cAllData[2] == '1' && cAllData[3] == '4' && cAllData[4] == '2')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKB-10T");//連接l裝置成功,可以下載
                        plcModelConnected = "JKB-10T";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'B' && cAllData[2] == '0' && cAllData[3] == '4' && cAllData[4] == '2')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKB-16R");//連接l裝置成功,可以下載
                        plcModelConnected = "JKB-16R";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'B' && cAllData[2] == '1' && cAllData[3] == '4' && cAllData[4] == '2')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKB-16T");//連接l裝置成功,可以下載
                        plcModelConnected = "JKB-16T";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'C' && cAllData[2] == '0' && cAllData[3] == '4' && cAllData[4] == '2')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKB-24R");//連接l裝置成功,可以下載
                        plcModelConnected = "JKB-24R";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'C' && cAllData[2] == '1' && cAllData[3] == '4' && cAllData[4] == '2')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKB-24T");//連接l裝置成功,可以下載
                        plcModelConnected = "JKB-24T";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'D' && cAllData[2] == '0' && cAllData[3] == '4' && cAllData[4] == '2')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKB-32R");//連接l裝置成功,可以下載
                        plcModelConnected = "JKB-32R";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'D' && cAllData[2] == '1' && cAllData[3] == '4' && cAllData[4] == '2')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKB-32T");//連接l裝置成功,可以下載
                        plcModelConnected = "JKB-32T";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'E' && cAllData[2] == '0' && cAllData[3] == '4' && cAllData[4] == '2')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKB-48R");//連接l裝置成功,可以下載
                        plcModelConnected = "JKB-48R";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'E' && cAllData[2] == '1' && cAllData[3] == '4' && cAllData[4] == '2')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKB-48T");//連接l裝置成功,可以下載
                        plcModelConnected = "JKB-48T";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'F' && cAllData[2] == '0' && cAllData[3] == '4' && cAllData[4] == '2')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKB-64R");//連接l裝置成功,可以下載
                        plcModelConnected = "JKB-64R";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'F' && cAllData[2] == '1' && cAllData[3] == '4' && cAllData[4] == '2')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKB-64T");//連接l裝置成功,可以下載
                        plcModelConnected = "JKB-64T";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }

                    /*新增仿三菱型號連接反回*/
                    if (cAllData[0] == 0x02 && cAllData[1] == 'B' && cAllData[2] == '1' && cAllData[3] == '4' && cAllData[4] == '3')
                    {
                        // The JKCM replies end in '3' where the JKB replies end in '2'. There is
                        // no 10-point JKCM reply, and for 16 and 24 points only the T forms exist.
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKCM-16T");//連接l裝置成功,可以下載
                        plcModelConnected = "JKCM-16T";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'C' && cAllData[2] == '1' && cAllData[3] == '4' && cAllData[4] == '3')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKCM-24T");//連接l裝置成功,可以下載
                        plcModelConnected = "JKCM-24T";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'D' && cAllData[2] == '1' && cAllData[3] == '4' && cAllData[4] == '3')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKCM-32T");//連接l裝置成功,可以下載
                        plcModelConnected = "JKCM-32T";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'D' && cAllData[2] == '0' && cAllData[3] == '4' && cAllData[4] == '3')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKCM-32R");//連接l裝置成功,可以下載
                        plcModelConnected = "JKCM-32R";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'E' && cAllData[2] == '0' && cAllData[3] == '4' && cAllData[4] == '3')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKCM-48R");//連接l裝置成功,可以下載
                        plcModelConnected = "JKCM-48R";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'E' && cAllData[2] == '1' && cAllData[3] == '4' && cAllData[4] == '3')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKCM-48T");//連接l裝置成功,可以下載
                        plcModelConnected = "JKCM-48T";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'F' && cAllData[2] == '0' && cAllData[3] == '4' && cAllData[4] == '3')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKCM-64R");//連接l裝置成功,可以下載
                        plcModelConnected = "JKCM-64R";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == 'F' && cAllData[2] == '1' && cAllData[3] == '4' && cAllData[4] == '3')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 4, "JKCM-64T");//連接l裝置成功,可以下載
                        plcModelConnected = "JKCM-64T";
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    // After the match tests: no model chosen shows message 4, no reply recognised
                    // so far shows message 5, and a connected name that does not contain the
                    // chosen model text shows a warning naming it. Example: chosen "JKB-16" with
                    // connected "JKB-16R" passes, while connected "JKCM-16T" warns.
                    if (plcModelSelected == "")//沒有選型號
                    {
                        MessageBox.Show(mulitMsg.MessageLanguage(languageS, 4));//沒有選型號
                        break;
                    }
                    else if (plcModelConnected == "")//沒有聯接裝置
                    {
                        MessageBox.Show(mulitMsg.MessageLanguage(languageS, 5));//連接端口出錯,請選正確的端口
                        break;
                    }
                    else if (plcModelConnected != "" && plcModelConnected.Contains(plcModelSelected) == false)
                    {
                        MessageBox.Show

                           ( mulitMsg.MessageLanguage(languageS, 5, plcModelConnected.TrimEnd()),
                            "WARNING",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        break;
                    }
                    break;
                // Any reply in this step clears the buffer and updates the status. Only STX "09"
                // or STX "0A" at the start sets a new RespString; otherwise the previous text is
                // appended again.
                case 2:
                    if (cAllData[0] == 0x02 && cAllData[1] == '0' && cAllData[2] == '9')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 6);
                    }
                    if (cAllData[0] == 0x02 && cAllData[1] == '0' && cAllData[2] == 'A')
                    {
                        RespString = mulitMsg.MessageLanguage(languageS, 7);
                    }
                    inBuffer = string.Empty;
                    SetText(inData);
                    break;
                case 3:
                    if (cAllData[0] == 0x06)
                    {
                        // RespInt 3, like 1, makes SetText enable Write.
                        RespString = mulitMsg.MessageLanguage(languageS, 8);
                        RespInt = 3;
                        inBuffer = string.Empty;
                        SetText(inData);
                    }
                    break;
                case 4:
                    if (cAllData[0] == 0x06)
                    {
                        // This acknowledgement only shows message 9. SetText is not called, so no
                        // button changes.
                        MessageBox.Show(mulitMsg.MessageLanguage(languageS, 9));
                        inBuffer = string.Empty;
                    }
                    break;
                case 5:
                    if (cAllData[0] == 0x06)
                    {
                        // 0x06 shows message 10 and 0x21 shows message 11; the buffer is cleared
                        // whatever arrived.
                        MessageBox.Show(mulitMsg.MessageLanguage(languageS, 10));
                    }
                    if (cAllData[0] == 0x21)
                    {
                        MessageBox.Show(mulitMsg.MessageLanguage(languageS, 11));
                    }
                    inBuffer = string.Empty;
                    break;
                case 6:
                    // Steps 6 and 7 only clear the buffer after a 0x06; nothing is shown.
                    if (cAllData[0] == 0x06)
                    {
                        inBuffer = string.Empty;
                    }
                    break;
                case 7:
                    if (cAllData[0] == 0x06)
                    {
                        inBuffer = string.Empty;
                    }
                    break;
                case 8:

                    // Only a buffer of exactly three 0x06 characters counts. Until then it is
                    // kept, so acknowledgements that arrive in separate reads add up to the match.
                    if (cAllData.Length == 3 && cAllData[0] == 0x06 && cAllData[1] == 0x06 && cAllData[2] == 0x06)
                    {
                        // RespInt 8 makes SetText enable Validate.
                        RespString = mulitMsg.MessageLanguage(languageS, 12);
                        RespInt = 8;
                        inBuffer = string.Empty;
                        SetText(inData);
                    }

                    break;

                case 9:  //compare
                    // A long reply comes over more than one read: until its ETX and two check
                    // characters are in, it waits in inBuffer for the rest.
                    int etxAt = inBuffer.IndexOf((char)0x03);
                    if (cAllData[0] == 0x02 && (etxAt < 0 || etxAt > inBuffer.Length - 3))
                    {
                        break;
                    }
                    if (cAllData[0] == 0x02)
                    {
                        string programdata = string.Join("", lstResult);
                        // The reply is compared as text with the joined lstResult after dropping
                        // the first character and the last three (ETX and two check characters).
                        // STX + "0A80" + ETX + two check characters leaves "0A80".
                        string returndata = inBuffer.Substring(1, inBuffer.Length - 4);

                        // The comparison is exact and case-sensitive: a different entry count or
                        // any differing digit reports failure.
                        if (string.Equals(programdata, returndata))
                        {
                            // The two result texts are fixed English strings, not taken from
                            // mulitMsg.
                            MessageBox.Show("PLC is verified and programmed correctly.");
                            RespString = Environment.NewLine + "PLC is verified and programmed correctly.";
                        }
                        else
                        {
                            MessageBox.Show("PLC programming failed.");
                            RespString = Environment.NewLine + "PLC programming failed.";
                        }
                    }
                    // A reply that does not start with STX skips the comparison but still clears
                    // the buffer.
                    inBuffer = string.Empty;
                    SetText(inData);
                    break;

                default:
                    // Any other CmdStep reacts only to 0x21, with message 11.
                    if (cAllData[0] == 0x21)
                    {
                        MessageBox.Show(mulitMsg.MessageLanguage(languageS, 11));
                        inBuffer = string.Empty;

                    }
                    break;
            }
        }
        /// <summary>
        /// With the path box empty nothing changes, so replies that arrive before a file is chosen
        /// leave the buttons and status as they are. Otherwise RespInt 1 or 3 enables Write, 8
        /// enables Validate, and RespString is appended.
        /// </summary>
        private void SetText(string text)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (this.txtStatus.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetText);
                // Invoke waits until the UI thread has run SetText, so the serial event thread is
                // held for that time.
                this.Invoke(d, new object[] { text });
            }
            else
            {
                if (txtFilePath.Text != "")
                {
                    switch (RespInt)
                    {
                        case 1:
                            btnWritePLC.Enabled = true;
                            break;
                        case 3:
                            btnWritePLC.Enabled = true;
                            break;
                        case 8:
                            btnValidate.Enabled = true;
                            break;
                    }

                    txtStatus.Text += RespString;

                }
            }
        }
        #endregion
        /// <summary>
        /// Hides the conversion tab by detaching it from its TabControl and lists the COM port
        /// names present at load time, so ports plugged in later do not appear. It then fills the
        /// model list and keeps Browse disabled until a model is chosen. VersionVerify is started
        /// last, and Load does not wait for it.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            tabPage2.Parent = null;

            //顯示可用的com port
            string[] ports = SerialPort.GetPortNames();
            foreach (string port in ports)
            {
                cmbComPort.Items.Add(port);
            }
            //選PLC型號
            plcModel.Add("JKB-10");
            plcModel.Add("JKB-16");
            plcModel.Add("JKB-24");
            plcModel.Add("JKB-32");
            plcModel.Add("JKB-48");
            plcModel.Add("JKB-64");
            /*新增仿三菱型號*/
            plcModel.Add("JKCM-16");
            plcModel.Add("JKCM-24");
            plcModel.Add("JKCM-32");
            plcModel.Add("JKCM-48");
            plcModel.Add("JKCM-64");
            foreach (string m in plcModel)
            {
                cmbModel.Items.Add(m);
            }
            btnBrowse.Enabled = false;
            VersionVerify();
        }

        /// <summary>
        /// Looks for ccvf.db in _npath or the current directory; if p_verify.CheckVerifyFile
        /// returns a value that AppProgram_verify accepts, nothing more happens. Otherwise it sends
        /// a GET to the CompanyServer setting and closes the form unless the reply is HTTP 200 with
        /// comAllowStatus true; only then is SetVerifyValue called with the path. The await returns
        /// to the UI thread, so the MessageBox and Close calls run there.
        /// </summary>
        private async void VersionVerify()
        {
            string path;
            if (string.IsNullOrEmpty(_npath))
            {
                // The working directory can differ from the program's own folder, depending on how
                // the process was started.
                path = "" + Environment.CurrentDirectory + "\\ccvf.db";
            }
            else
            {
                path = "" + _npath + "\\ccvf.db";
            }

            //取app验证,打开读取的
            string valSeverVer = p_verify.CheckVerifyFile(path);
            // IsNullOrEmpty is tested first, so AppProgram_verify is never called with a null or
            // empty value.
            if (string.IsNullOrEmpty(valSeverVer) || !p_verify.AppProgram_verify(valSeverVer))
            {
                // using Json For API 
                String Companyserver = Settings.Default.CompanyServer;
                var client = new RestClient(Companyserver);
                var request = new RestRequest(Method.GET);
                var response = await client.ExecuteAsync(request);

                // Any status other than 200 counts as refusal and closes the form with Err101.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var CompanyResult = JsonConvert.DeserializeObject<CompanyModel>(response.Content);
                    // A 200 reply with comAllowStatus false closes the form with Err102.
                    if (!CompanyResult.comAllowStatus)
                    {
                        MessageBox.Show( mulitMsg.MessageLanguage(languageS, 10,"Err102："));
                        Dispose();
                        Close();
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(mulitMsg.MessageLanguage(languageS, 10, "Err101："));
                    Dispose();
                    Close();
                    return;
                }
                // Neither refusal reaches this call.
                p_verify.SetVerifyValue(path);
            }
        }



        /// <summary>
        /// Sets CmdStep 0 before writing so the reply is read by case 0, and opens the port if it
        /// is closed. It writes one byte of cmdBytes, the 0x05; the count of 1 leaves the 0x00
        /// unsent. An open or write failure shows message 6.
        /// </summary>
        private void cmdENQ()
        {
            byte[] cmdBytes = { 0x05, 0x00 };
            CmdStep = 0;
            try
            {
                if (!serialPort1.IsOpen)
                {
                    serialPort1.Open();
                }
                serialPort1.Write(cmdBytes, 0, 1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(mulitMsg.MessageLanguage(languageS, 6, ex.Message));
            }
        }
        /// <summary>
        /// Sets CmdStep 0 and hands the opened port to p_send.sendStartTwice; failures show message
        /// 6.
        /// </summary>
        private void cmdStartsend()
        {
            CmdStep = 0;
            try
            {
                if (!serialPort1.IsOpen)
                {
                    serialPort1.Open();
                }

                p_send.sendStartTwice(serialPort1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(mulitMsg.MessageLanguage(languageS, 6, ex.Message));
            }
        }

        /// <summary>
        /// Sets CmdStep 1, then writes the fixed 11-byte model query, so the reply is matched
        /// against the model codes in case 1. Failures show message 7.
        /// </summary>
        private void cmdModelJKB()
        {
            byte[] byte2 = new byte[11] { 0x02, 0x30, 0x30, 0x45, 0x32, 0x41, 0x30, 0x32, 0x03, 0x37, 0x44 };
            CmdStep = 1;
            try
            {
                if (!serialPort1.IsOpen)
                {
                    serialPort1.Open();
                }
                serialPort1.Write(byte2, 0, byte2.Length);
            }
            catch (Exception ex)
            {
                MessageBox.Show( mulitMsg.MessageLanguage(languageS, 7, ex.Message));

            }
        }
        /// <summary>
        /// Each new port choice disables Write and Validate and closes the port, since SerialPort
        /// does not let PortName change while it is open. It then sends ENQ and, 300 ms later, the
        /// model query. An empty text, as after cmbModel_SelectedIndexChanged sets the index to -1,
        /// only closes the port.
        /// </summary>
        private void cmbComPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnWritePLC.Enabled = false;
            btnValidate.Enabled = false;

            if (serialPort1.IsOpen)
            {
                serialPort1.Close();
            }
            if (cmbComPort.Text != "")
            {
                cmbSelectedCommPort = cmbComPort.Text;
                serialPort1.PortName = cmbComPort.Text;
                CmdStep = 0;

                cmdENQ();
                // This wait runs on the UI thread and gives a reply that arrives within it time to
                // be handled while CmdStep is still 0. A later ENQ reply is read as step 1.
                System.Threading.Thread.Sleep(300);  //增加延迟时间
                cmdModelJKB();
            }
        }

        /// <summary>
        /// Reads the chosen file, refuses more than 45000 lines with message 19, stores the
        /// non-blank lines in InputArray, and checks every line but the last. A command the model
        /// rejects, an X operand on an output instruction, or a missing or non-numeric operand
        /// shows a message and returns false at once. An unsupported name or an operand out of the
        /// model's range shows a message and clears CHKFlag, and checking goes on, so each such
        /// line gets its own message box.
        /// </summary>
        private bool checkInstrSupport()
        {
            string[] data = File.ReadAllLines(txtFilePath.Text);

            // The limit counts every line of the file, blank ones included, because it is tested
            // before blank lines are dropped.
            if (data.Length > 45000)
            {
                MessageBox.Show(mulitMsg.MessageLanguage(languageS, 19));
                return false;
            }
            else
            {
                bool CHKFlag = true;
                // Blank and whitespace-only lines are dropped here, so the line index i passed to
                // the messages counts non-blank lines from 0.
                InputArray = data.Where(x => !string.IsNullOrWhiteSpace(x)).ToArray();
                try
                {
                    // The bound Length - 1 leaves the last non-blank line unchecked, so an
                    // operand-less last line such as END never reaches the operand test.
                    for (int i = 0; i < InputArray.Length - 1; i++)
                    {
                        string operandType = "";
                        string full_comm = InputArray[i];
                        // These names are compared with the raw line, before upper-casing and
                        // splitting, so only a line that is exactly the name, with no spaces and
                        // no lower case, is skipped.
                        if (full_comm == "MPS" ||
                            full_comm == "MRD" ||
                            full_comm == "MPP" ||
                            full_comm == "ANB" ||
                            full_comm == "ORB" ||
                            full_comm == "INV" ||
                            full_comm == "NOP"
                            )
                        {
                            continue;
                        }

                        // Same tokenising as ConvertFile, so both methods see the same tokens for
                        // a line.
                        string[] instruction = full_comm.ToUpper().Replace("\t\t", "\t").Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);


                        string operandDigits = "";
                        bool hasOperand = true;
                        // JKB_CheckCommand runs before the operand tests. Its message names the
                        // instruction, and the status box is cleared rather than added to.
                        if (!JKB_CheckCommand(cmbModel.Text, instruction))
                        {
                            string cmdErr = mulitMsg.MessageLanguage(languageS, 8, instruction[0]);
                            MessageBox.Show(cmdErr);
                            txtStatus.Clear();
                            ChangeButtonStatus();
                            return false;
                        }
                        // A single token means no operand. With two or three tokens, the operand
                        // letter and digits come from the second token, and a third token is not
                        // checked here.
                        if (instruction.Length < 2)
                        {
                            hasOperand = false;
                        }
                        else if (instruction.Length < 3)
                        {
                            operandType = instruction[1].Substring(0, 1);
                            operandDigits = instruction[1].Substring(1, instruction[1].Length - 1);
                        }
                        else
                        {
                            operandType = instruction[1].Substring(0, 1);
                            operandDigits = instruction[1].Substring(1, instruction[1].Length - 1);
                        }

                        //check duplicate use X instruction
                        if (Plc.outputElement.Exists(element => element == instruction[0]))
                        {
                            // For a name in Plc.outputElement, any later token starting with X is
                            // rejected with message 20, so "X0" and "X10" both stop the check at
                            // once.
                            for (int i1 = 1; i1 < instruction.Length; i1++)
                            {
                                if (instruction[i1].Substring(0, 1) == "X")
                                {
                                    string dup_err = mulitMsg.MessageLanguage(languageS, 20);
                                    MessageBox.Show(dup_err);
                                    txtStatus.Text += dup_err;
                                    ChangeButtonStatus();
                                    return false;
                                }

                            }
                        }

                        int n = 0;
                        // int.TryParse reads the digits after the letter as a decimal number:
                        // "X10" gives n 10, "XA" fails with message 1, and a name alone such as
                        // "MCR" fails with message 2.
                        if (int.TryParse(operandDigits, out n) != true || !hasOperand)
                        {
                            string ErrMsg;
                            if (!hasOperand)
                            {
                                ErrMsg = mulitMsg.MessageLanguage(languageS, 2, i, instruction, operandType, "");
                            }
                            else
                            {
                                ErrMsg = mulitMsg.MessageLanguage(languageS, 1, i, instruction, operandType, "");
                            }
                            MessageBox.Show(ErrMsg);
                            txtStatus.Text += ErrMsg;
                            ChangeButtonStatus();
                            return false;
                        }
                        else
                        {
                            bool errcheckflg = true;
                            // A name missing from Plc.SupportedInstr shows message 8 and disables
                            // Write and the COM list, but the loop goes on to the next line.
                            if (!Plc.SupportedInstr.ContainsKey(instruction[0]))
                            {
                                string instrErr = mulitMsg.MessageLanguage(languageS, 8, instruction[0]);
                                MessageBox.Show(instrErr);
                                txtStatus.Text += instrErr;
                                ChangeButtonStatus();
                                CHKFlag = false;
                            }
                            else if (Plc.SupportedInstr.ContainsKey(instruction[0]) && instruction.Length >= 2)
                            {
                                // Range limits depend on the model text and compare n, the digits
                                // read as decimal, with fixed bounds for X and Y: JKB-10 up to 5
                                // and 3, 16-point models up to 7 and 7, 24-point up to 15 and 11,
                                // 32-point up to 21 and 15, 48-point up to 33 and 23, and 64-point
                                // up to 43 and 33. Model text matching none of these skips the
                                // range check.
                                if (cmbModel.Text == "JKB-10")
                                {
                                    switch (operandType)
                                    {
                                        case "X":
                                            if (errcheckflg)
                                            {
                                                if (n > 5)
                                                {
                                                    // Range errors clear CHKFlag without returning and
                                                    // without ChangeButtonStatus, so Write and the COM
                                                    // list keep their state while later lines are still
                                                    // checked.
                                                    string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, "X000", "X005");
                                                    MessageBox.Show(ErrMsg);
                                                    txtStatus.Text += ErrMsg;
                                                    CHKFlag = false;
                                                }
                                            }
                                            else
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction);
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                        case "Y":
                                            if (errcheckflg)
                                            {
                                                // commTrue gates the Y bound: for names where it
                                                // returns false, any Y number passes this check.
                                                if (n > 3 && plccommand.commTrue(instruction[0]))
                                                {
                                                    string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, "Y000", "Y003");
                                                    MessageBox.Show(ErrMsg);
                                                    txtStatus.Text += ErrMsg;
                                                    CHKFlag = false;
                                                }
                                            }
                                            else
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction);
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                        case "T":
                                        case "C":
                                            // T and C numbers go to Plc.CheckT_C_RangeValue, and
                                            // the message shows 000 and 255 as the bounds, so T300
                                            // is reported as outside T000 to T255.
                                            if (Plc.CheckT_C_RangeValue(n) != true)
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, operandType + "000", operandType + "255");
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                    }
                                }
                                else if (cmbModel.Text == "JKB-16" || cmbModel.Text == "JKCM-16")
                                {
                                    switch (operandType)
                                    {
                                        case "X":
                                            if (errcheckflg)
                                            {
                                                if (n > 7)
                                                {
                                                    // On 16-point models X8 is rejected and X7 passes.
                                                    string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, "X000", "X007");
                                                    MessageBox.Show(ErrMsg);
                                                    txtStatus.Text += ErrMsg;
                                                    CHKFlag = false;
                                                }
                                            }
                                            else
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction);
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                        case "Y":
                                            if (errcheckflg)
                                            {
                                                if (n > 7 && plccommand.commTrue(instruction[0]))
                                                {
                                                    string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, "Y000", "Y007");
                                                    MessageBox.Show(ErrMsg);
                                                    txtStatus.Text += ErrMsg;
                                                    CHKFlag = false;
                                                }
                                            }
                                            else
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction);
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                        case "T":
                                        case "C":
                                            if (Plc.CheckT_C_RangeValue(n) != true)
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, operandType + "000", operandType + "255");
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                    }
                                }
                                else if (cmbModel.Text == "JKB-24" || cmbModel.Text == "JKCM-24")
                                {
                                    switch (operandType)
                                    {
                                        case "X":
                                            if (errcheckflg)
                                            {
                                                if (n > 15)
                                                {
                                                    // On 24-point models X16 gives n 16 > 15 and is
                                                    // rejected, while X15 passes.
                                                    string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, "X000", "X015 (Octal)");
                                                    MessageBox.Show(ErrMsg);
                                                    txtStatus.Text += ErrMsg;
                                                    CHKFlag = false;
                                                }
                                            }
                                            else
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction);
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                        case "Y":
                                            if (errcheckflg)
                                            {
                                                if (n > 11 && plccommand.commTrue(instruction[0]))
                                                {
                                                    string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, "Y000", "Y011 (Octal)");
                                                    MessageBox.Show(ErrMsg);
                                                    txtStatus.Text += ErrMsg;
                                                    CHKFlag = false;
                                                }
                                            }
                                            else
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction);
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                        case "T":
                                        case "C":
                                            if (Plc.CheckT_C_RangeValue(n) != true)
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, operandType + "000", operandType + "255");
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                    }
                                }
                                else if (cmbModel.Text == "JKB-32" || cmbModel.Text == "JKCM-32")
                                {
                                    switch (operandType)
                                    {
                                        case "X":
                                            if (errcheckflg)
                                            {
                                                if (n > 21)
                                                {
                                                    // On 32-point models the X bound is 21 and the Y
                                                    // bound 15, so Y16 is rejected when commTrue holds.
                                                    string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, "X000", "X021 (Octal)");
                                                    MessageBox.Show(ErrMsg);
                                                    txtStatus.Text += ErrMsg;
                                                    CHKFlag = false;
                                                }
                                            }
                                            else
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction);
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                        case "Y":
                                            if (errcheckflg)
                                            {
                                                if (n > 15 && plccommand.commTrue(instruction[0]))
                                                {
                                                    string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, "Y000", "Y015 (Octal)");
                                                    MessageBox.Show(ErrMsg);
                                                    txtStatus.Text += ErrMsg;
                                                    CHKFlag = false;
                                                }
                                            }
                                            else
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction);
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                        case "T":
                                        case "C":
                                            if (Plc.CheckT_C_RangeValue(n) != true)
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, operandType + "000", operandType + "255");
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                    }
                                }
                                else if (cmbModel.Text == "JKB-48" || cmbModel.Text == "JKCM-48")
                                {
                                    switch (operandType)
                                    {
                                        case "X":
                                            if (errcheckflg)
                                            {
                                                if (n > 33)
                                                {
                                                    // On 48-point models X34 and above are rejected, and
                                                    // Y24 and above when commTrue holds.
                                                    string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, "X000", "X033 (Octal)");
                                                    MessageBox.Show(ErrMsg);
                                                    txtStatus.Text += ErrMsg;
                                                    CHKFlag = false;
                                                }
                                            }
                                            else
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction);
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                        case "Y":
                                            if (errcheckflg)
                                            {
                                                if (n > 23 && plccommand.commTrue(instruction[0]))
                                                {
                                                    string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, "Y000", "Y023 (Octal)");
                                                    MessageBox.Show(ErrMsg);
                                                    txtStatus.Text += ErrMsg;
                                                    CHKFlag = false;
                                                }
                                            }
                                            else
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction);
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                        case "T":
                                        case "C":
                                            if (Plc.CheckT_C_RangeValue(n) != true)
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, operandType + "000", operandType + "255");
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                    }
                                }
                                else if (cmbModel.Text == "JKB-64" || cmbModel.Text == "JKCM-64")
                                {
                                    switch (operandType)
                                    {
                                        case "X":
                                            if (errcheckflg)
                                            {
                                                if (n > 43)
                                                {
                                                    // On 64-point models X44 and above are rejected, and
                                                    // Y34 and above when commTrue holds.
                                                    string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, "X000", "X043 (Octal)");
                                                    MessageBox.Show(ErrMsg);
                                                    txtStatus.Text += ErrMsg;
                                                    CHKFlag = false;
                                                }
                                            }
                                            else
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction);
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                        case "Y":
                                            if (errcheckflg)
                                            {
                                                if (n > 33 && plccommand.commTrue(instruction[0]))
                                                {
                                                    string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, "Y000", "Y033 (Octal)");
                                                    MessageBox.Show(ErrMsg);
                                                    txtStatus.Text += ErrMsg;
                                                    CHKFlag = false;
                                                }
                                            }
                                            else
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction);
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                        case "T":
                                        case "C":
                                            if (Plc.CheckT_C_RangeValue(n) != true)
                                            {
                                                string ErrMsg = mulitMsg.MessageLanguage(languageS, 0, i, instruction, operandType + "000", operandType + "255");
                                                MessageBox.Show(ErrMsg);
                                                txtStatus.Text += ErrMsg;
                                                CHKFlag = false;
                                            }
                                            break;
                                    }
                                }

                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception inside the line loop shows its full text and returns false; the
                    // file read above the try is not covered by this handler.
                    MessageBox.Show(ex.ToString());
                    return false;
                }
                // True unless an unsupported name or range error was found; every other error has
                // already returned false.
                return CHKFlag;
            }
        }
        /// <summary>
        /// Needs a selected port and shows message 15 without one. Otherwise it resends ENQ, whose
        /// 0x06 reply sets RespInt 1 and enables Write once a file is chosen.
        /// </summary>
        private void btnTestPort_Click(object sender, EventArgs e)
        {
            if (cmbComPort.SelectedIndex == -1)
            {
                MessageBox.Show( mulitMsg.MessageLanguage(languageS, 15));
                return;
            }
            cmdENQ();
        }

        /// <summary>
        /// Builds a fixed 42-entry image: "0F", "00", 23 entries of "FF" and 17 of "00". It sends
        /// the image in one frame laid out like btnWritePLC_Click_yuan's: STX, "E11805C", the count
        /// "2A", the entries, ETX and a two-digit checksum, followed by the two fixed closing
        /// frames. CmdStep becomes 8 only after all three writes succeed.
        /// </summary>
        private void btnErasePLC_Click(object sender, EventArgs e)
        {
            List<string> erase = new List<string>();
            erase.Add("0F");
            erase.Add("00");
            for (int i = 0; i < 23; i++)
            {
                erase.Add("FF");
            }
            // i runs from 23 to 39, so this loop adds 17 entries.
            for (int i = 23; i < 40; i++)
            {
                erase.Add("00");
            }
            #region
            int bytelen = erase.Count;

            List<string> commlist = new List<string>();
            char stxhead = (char)0x02;
            char etxhead = (char)0x03;

            // The count is the number of entries, 42, written "2A", while the frame carries their
            // 84 characters.
            string hexstrw = stxhead.ToString() + "E11805C" + string.Format("{0:X2}", bytelen);
            for (int i = 0; i < hexstrw.Length; i++)
            {
                char c = hexstrw[i];
                commlist.Add(c.ToString());
            }
            foreach (string hex in erase)
            {
                commlist.Add(hex);
            }
            commlist.Add(etxhead.ToString());

            // Same checksum rule as the other one-frame sends: the ASCII codes after STX through
            // ETX are added, and the last two hex digits are kept.
            byte[] sumbyte1 = Encoding.ASCII.GetBytes(string.Join("", commlist));
            int sum1 = 0;
            for (int i = 1; i < sumbyte1.Length; i++)
            {
                sum1 = sum1 + sumbyte1.ElementAt(i);
            }
            string hexconvert1 = string.Format("{0:X2}", sum1);
            hexstrw = hexconvert1.Substring(hexconvert1.Length - 2);
            for (int i = 0; i < hexstrw.Length; i++)
            {
                char c = hexstrw[i];
                commlist.Add(c.ToString());
            }

            byte[] bytew = Encoding.ASCII.GetBytes(string.Join("", commlist));
            try
            {
                if (!serialPort1.IsOpen)
                {
                    serialPort1.Open();
                }

                serialPort1.Write(bytew, 0, bytew.Length);

                //下載的命令-usb
                byte[] byte2 = new byte[10] { 0x02, 0x45, 0x38, 0x37, 0x36, 0x30, 0x45, 0x03, 0x36, 0x32 };
                byte[] byte3 = new byte[5] { 0x02, 0x42, 0x03, 0x34, 0x35 };
                // No pause separates the two closing frames here.
                serialPort1.Write(byte2, 0, byte2.Length);
                serialPort1.Write(byte3, 0, byte3.Length);

                #endregion
                CmdStep = 8;
            }
            catch (Exception ex)
            {
                MessageBox.Show(mulitMsg.MessageLanguage(languageS, 0, ex.Message));
            }
        }

        #region   轉換區塊
        /// <summary>
        /// Converts one line typed on the conversion tab and shows its entries separated by spaces.
        /// It clears lstResult first, so converting here discards any program image from a file.
        /// Tokens are read as in ConvertFile, with the operand digits parsed by int.Parse. There is
        /// no D case and no Instruction_Conversion fallback, so a name outside the listed cases
        /// shows an empty result.
        /// </summary>
        private void btnConvertInstr_Click(object sender, EventArgs e)
        {
            txtPMWOut.Text = "";
            lstResult.Clear();

            string[] data;
            data = txtInstrInput.Text.ToUpper().Replace("\t\t", "\t").Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            #region
            if (Plc.PLCInstr.ContainsKey(data[0]) && data.Length >= 2)
            {
                string instrCode = Plc.PLCInstr[data[0]];
                string operandType = data[1].Substring(0, 1);
                int operandNumber = int.Parse(data[1].Substring(1));

                switch (operandType)
                {
                    // On an S operand, SET adds no prefix and leaves addvalue empty. RST adds
                    // "07","00" and then "8" plus three hex digits, so RST S10 gives "800A".
                    case "S":
                        string addvalue = "";
                        int firstvalue = 0;
                        if (instrCode == "C")
                        {
                            firstvalue = 0x05;
                            foreach (string hex in Plc.ChunksUpto(string.Format("{0:X4}", firstvalue), 2).Reverse())
                            {
                                lstResult.Add(hex);
                            }
                            addvalue = string.Format("8{0:X3}", operandNumber);
                        }
                        else
                        {
                            switch (data[0])
                            {
                                case "LDP":
                                    lstResult.Add("CA");
                                    lstResult.Add("01");
                                    addvalue = string.Format("8{0:X3}", operandNumber);
                                    break;
                                case "LDF":
                                    lstResult.Add("CB");
                                    lstResult.Add("01");
                                    addvalue = string.Format("8{0:X3}", operandNumber);
                                    break;
                                case "ANDP":
                                    lstResult.Add("CC");
                                    lstResult.Add("01");
                                    addvalue = string.Format("8{0:X3}", operandNumber);
                                    break;
                                case "ANDF":
                                    lstResult.Add("CD");
                                    lstResult.Add("01");
                                    addvalue = string.Format("8{0:X3}", operandNumber);
                                    break;
                                case "ORP":
                                    lstResult.Add("CE");
                                    lstResult.Add("01");
                                    addvalue = string.Format("8{0:X3}", operandNumber);
                                    break;
                                case "ORF":
                                    lstResult.Add("CF");
                                    lstResult.Add("01");
                                    addvalue = string.Format("8{0:X3}", operandNumber);
                                    break;
                                //TYPE1 COMMAND
                                case "SET":
                                    break;
                                case "RST":
                                    lstResult.Add("07");
                                    lstResult.Add("00");
                                    addvalue = string.Format("8{0:X3}", operandNumber);
                                    break;
                                default:
                                    addvalue = string.Format("{0}{1:X3}", instrCode, operandNumber);
                                    break;
                            }
                        }
                        foreach (string hex in Plc.ChunksUpto(addvalue, 2).Reverse())
                        {
                            lstResult.Add(hex);
                        }
                        break;
                    case "X":
                        // Same X layout as ConvertFile: the default puts 4 between instrCode and
                        // two hex digits of checkval.
                        int checkval = Plc.OctalToDecimal(operandNumber);
                        string writebyte = "";
                        switch (data[0])
                        {
                            //仿三菱X
                            case "LDP":
                                lstResult.Add("CA");
                                lstResult.Add("01");
                                writebyte = string.Format("84{0:X2}", checkval);
                                break;
                            case "LDF":
                                lstResult.Add("CB");
                                lstResult.Add("01");
                                writebyte = string.Format("84{0:X2}", checkval);
                                break;
                            case "ANDP":
                                lstResult.Add("CC");
                                lstResult.Add("01");
                                writebyte = string.Format("84{0:X2}", checkval);
                                break;
                            case "ANDF":
                                lstResult.Add("CD");
                                lstResult.Add("01");
                                writebyte = string.Format("84{0:X2}", checkval);
                                break;
                            case "ORP":
                                lstResult.Add("CE");
                                lstResult.Add("01");
                                writebyte = string.Format("84{0:X2}", checkval);
                                break;
                            case "ORF":
                                lstResult.Add("CF");
                                lstResult.Add("01");
                                writebyte = string.Format("84{0:X2}", checkval);
                                break;
                            // SET and RST on X leave writebyte empty, as in ConvertFile.
                            case "SET":
                            case "RST":
                                break;
                            default:
                                writebyte = string.Format("{0}4{1:X2}", instrCode, checkval);
                                break;
                        }

                        foreach (string hex in Plc.ChunksUpto(writebyte, 2).Reverse())
                        {
                            lstResult.Add(hex);
                        }
                        break;
                    case "Y":
                        int checkY = Plc.OctalToDecimal(operandNumber);
                        string writecontext = "";
                        switch (data[0])
                        {
                            //TYPE2 COMMAND
                            case "PLS":
                                lstResult.Add("08");
                                lstResult.Add("00");
                                // PLS Y with a checkY of 5 gives "08", "00" and the pieces of
                                // "8505".
                                writecontext = string.Format("85{0:X2}", checkY);
                                break;
                            case "PLF":
                                lstResult.Add("09");
                                lstResult.Add("00");
                                writecontext = string.Format("85{0:X2}", checkY);
                                break;
                            //仿三菱Y
                            case "LDP":
                                lstResult.Add("CA");
                                lstResult.Add("01");
                                writecontext = string.Format("85{0:X2}", checkY);
                                break;
                            case "LDF":
                                lstResult.Add("CB");
                                lstResult.Add("01");
                                writecontext = string.Format("85{0:X2}", checkY);
                                break;
                            case "ANDP":
                                lstResult.Add("CC");
                                lstResult.Add("01");
                                writecontext = string.Format("85{0:X2}", checkY);
                                break;
                            case "ANDF":
                                lstResult.Add("CD");
                                lstResult.Add("01");
                                writecontext = string.Format("85{0:X2}", checkY);
                                break;
                            case "ORP":
                                lstResult.Add("CE");
                                lstResult.Add("01");
                                writecontext = string.Format("85{0:X2}", checkY);
                                break;
                            case "ORF":
                                lstResult.Add("CF");
                                lstResult.Add("01");
                                writecontext = string.Format("85{0:X2}", checkY);
                                break;
                            //TYPE 1 COMMAND
                            default:
                                writecontext = string.Format("{0}5{1:X2}", instrCode, checkY);
                                break;
                        }
                        foreach (string hex in Plc.ChunksUpto(writecontext, 2).Reverse())
                        {
                            lstResult.Add(hex);
                        }
                        break;
                    case "T":
                        string writeStrT = "";
                        // The set value is always taken as a constant: the third token's letter is
                        // not looked at, so "D10" is encoded like "K10", as the pieces of "000A"
                        // each followed by "80".
                        if (instrCode == "C" && data.Length >= 3)
                        {
                            writeStrT = string.Format("{0:X2}", operandNumber);

                            int kvalue = int.Parse(data[2].Substring(1));
                            var checktK = Plc.ChunksUpto(string.Format("{0:X4}", kvalue), 2);
                            lstResult.Add(writeStrT);
                            lstResult.Add("06");
                            foreach (string hex in checktK.Reverse())
                            {
                                lstResult.Add(hex);
                                lstResult.Add("80");
                            }
                        }
                        else
                        {
                            //仿三菱T
                            switch (data[0])
                            {
                                case "LDP":
                                    lstResult.Add("CA");
                                    lstResult.Add("01");
                                    writeStrT = string.Format("86{0:X2}", operandNumber);
                                    foreach (string hex in Plc.ChunksUpto(writeStrT, 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                    }
                                    break;
                                case "LDF":
                                    lstResult.Add("CB");
                                    lstResult.Add("01");
                                    writeStrT = string.Format("86{0:X2}", operandNumber);
                                    foreach (string hex in Plc.ChunksUpto(writeStrT, 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                    }
                                    break;
                                case "ANDP":
                                    lstResult.Add("CC");
                                    lstResult.Add("01");
                                    writeStrT = string.Format("86{0:X2}", operandNumber);
                                    foreach (string hex in Plc.ChunksUpto(writeStrT, 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                    }
                                    break;
                                case "ANDF":
                                    lstResult.Add("CD");
                                    lstResult.Add("01");
                                    writeStrT = string.Format("86{0:X2}", operandNumber);
                                    foreach (string hex in Plc.ChunksUpto(writeStrT, 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                    }
                                    break;

                                case "ORP":
                                    lstResult.Add("CE");
                                    lstResult.Add("01");
                                    writeStrT = string.Format("86{0:X2}", operandNumber);
                                    foreach (string hex in Plc.ChunksUpto(writeStrT, 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                    }
                                    break;
                                case "ORF":
                                    lstResult.Add("CF");
                                    lstResult.Add("01");
                                    writeStrT = string.Format("86{0:X2}", operandNumber);
                                    foreach (string hex in Plc.ChunksUpto(writeStrT, 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                    }
                                    break;

                                case "SET":
                                    break;
                                case "RST":
                                    lstResult.Add("0C");
                                    lstResult.Add("00");
                                    writeStrT = string.Format("86{0:X2}", operandNumber);
                                    foreach (string hex in Plc.ChunksUpto(writeStrT, 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                    }
                                    break;
                                default:
                                    writeStrT = string.Format("{0}6{1:X2}", instrCode, operandNumber);
                                    foreach (string hex in Plc.ChunksUpto(writeStrT, 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                    }
                                    break;
                            }
                        }
                        break;
                    case "M":  //M寄存器，位信號，
                        string changevalue = "";
                        // Same three M ranges and offsets as ConvertFile: M1535 gives 1535 + 2048
                        // = 3583, written "DFF", and M1536 gives 1536 + 512 = 2048, written
                        // "A800".
                        if (operandNumber <= 1535)
                        {
                            switch (data[0])
                            {
                                //TYPE2 COMMAND
                                case "PLS":
                                    lstResult.Add("08");
                                    lstResult.Add("00");
                                    changevalue = string.Format("8{0:X3}", operandNumber + 2048);
                                    break;
                                case "PLF":
                                    lstResult.Add("09");
                                    lstResult.Add("00");
                                    changevalue = string.Format("8{0:X3}", operandNumber + 2048);
                                    break;
                                //仿三菱M
                                case "LDP":
                                    lstResult.Add("CA");
                                    lstResult.Add("01");
                                    changevalue = string.Format("8{0:X3}", operandNumber + 2048);
                                    break;
                                case "LDF":
                                    lstResult.Add("CB");
                                    lstResult.Add("01");
                                    changevalue = string.Format("8{0:X3}", operandNumber + 2048);
                                    break;
                                case "ANDP":
                                    lstResult.Add("CC");
                                    lstResult.Add("01");
                                    changevalue = string.Format("8{0:X3}", operandNumber + 2048);
                                    break;
                                case "ANDF":
                                    lstResult.Add("CD");
                                    lstResult.Add("01");
                                    changevalue = string.Format("8{0:X3}", operandNumber + 2048);
                                    break;
                                case "ORP":
                                    lstResult.Add("CE");
                                    lstResult.Add("01");
                                    changevalue = string.Format("8{0:X3}", operandNumber + 2048);
                                    break;
                                case "ORF":
                                    lstResult.Add("CF");
                                    lstResult.Add("01");
                                    changevalue = string.Format("8{0:X3}", operandNumber + 2048);
                                    break;
                                default:
                                    changevalue = string.Format("{0}{1:X3}", instrCode, operandNumber + 2048);
                                    break;
                            }
                            foreach (string hex in Plc.ChunksUpto(changevalue, 2).Reverse())
                            {
                                lstResult.Add(hex);
                            }
                        }
                        else if (operandNumber >= 1536 && operandNumber <= 3071)
                        {
                            int prefixvalue = 0;
                            if (instrCode == "C")
                            {
                                prefixvalue = 0x02;
                            }
                            else
                            {
                                switch (data[0])
                                {
                                    case "PLS":
                                        prefixvalue = 0x08;
                                        break;
                                    case "PLF":
                                        prefixvalue = 0x09;
                                        break;
                                    //仿三菱M
                                    case "LDP":
                                        prefixvalue = 0x01CA;
                                        break;
                                    case "LDF":
                                        prefixvalue = 0x01CB;
                                        break;
                                    case "ANDP":
                                        prefixvalue = 0x01CC;
                                        break;
                                    case "ANDF":
                                        prefixvalue = 0x01CD;
                                        break;
                                    case "ORP":
                                        prefixvalue = 0x01CE;
                                        break;
                                    case "ORF":
                                        prefixvalue = 0x01CF;
                                        break;
                                    case "SET":
                                        prefixvalue = 0x03;
                                        break;
                                    case "RST":
                                        prefixvalue = 0x04;
                                        break;
                                    default:
                                        prefixvalue = 0x01C0 + int.Parse(instrCode);
                                        break;
                                }
                            }
                      
                            foreach (string hex in Plc.ChunksUpto(string.Format("{0:X4}", prefixvalue), 2).Reverse())
                            {
                                lstResult.Add(hex);
                            }
                            changevalue = string.Format("A{0:X3}", operandNumber + 512);
                            foreach (string hex in Plc.ChunksUpto(changevalue, 2).Reverse())
                            {
                                lstResult.Add(hex);
                            }
                        }
                        else if (operandNumber >= 8000 && operandNumber <= 8255)
                        {
                            int settoPLC = 0;
                            if (instrCode == "C")
                            {
                                settoPLC = 0x02;
                                foreach (string hex in Plc.ChunksUpto(string.Format("{0:X4}", settoPLC), 2).Reverse())
                                {
                                    lstResult.Add(hex);
                                }
                                // M8255 gives 255, so the word is "8FFF".
                                changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                            }
                            else
                            {
                                switch (data[0])
                                {
                                    //仿三菱M
                                    case "LDP":
                                        lstResult.Add("CA");
                                        lstResult.Add("01");
                                        changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                                        break;
                                    case "LDF":
                                        lstResult.Add("CB");
                                        lstResult.Add("01");
                                        changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                                        break;
                                    case "ANDP":
                                        lstResult.Add("CC");
                                        lstResult.Add("01");
                                        changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                                        break;
                                    case "ANDF":
                                        lstResult.Add("CD");
                                        lstResult.Add("01");
                                        changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                                        break;
                                    case "ORP":
                                        lstResult.Add("CE");
                                        lstResult.Add("01");
                                        changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                                        break;
                                    case "ORF":
                                        lstResult.Add("CF");
                                        lstResult.Add("01");
                                        changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                                        break;
                                    case "SET":
                                        lstResult.Add("03");
                                        lstResult.Add("00");
                                        changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                                        break;
                                    case "RST":
                                        lstResult.Add("04");
                                        lstResult.Add("00");
                                        changevalue = string.Format("8F{0:X2}", operandNumber - 8000);
                                        break;
                                    default:
                                        changevalue = string.Format("{0}F{1:X2}", instrCode, operandNumber - 8000);
                                        break;
                                }
                            }
                            foreach (string hex in Plc.ChunksUpto(changevalue, 2).Reverse())
                            {
                                lstResult.Add(hex);
                            }
                        }
                        break;
                    case "C":   //C寄存器，計數器
                        string writeStrD = "";
                        if (instrCode == "C" && data.Length >= 3)
                        {
                            writeStrD = string.Format("{0:X2}", operandNumber);
                            int kvalue = int.Parse(data[2].Substring(1));
                            var checktK = Plc.ChunksUpto(string.Format("{0:X4}", kvalue), 2);
                            lstResult.Add(writeStrD);
                            lstResult.Add("0E");
                            foreach (string hex in checktK.Reverse())
                            {
                                lstResult.Add(hex);
                                lstResult.Add("80");
                            }
                            // C200 to C255 get the two extra "00","80" pairs, as in ConvertFile;
                            // C199 does not.
                            if (operandNumber >= 200 && operandNumber <= 255)
                            {
                                lstResult.Add("00");
                                lstResult.Add("80");
                                lstResult.Add("00");
                                lstResult.Add("80");
                            }
                        }
                        else
                        {
                            //仿三菱C
                            switch (data[0])
                            {
                                case "LDP":
                                    lstResult.Add("CA");
                                    lstResult.Add("01");
                                    writeStrD = string.Format("8E{0:X2}", operandNumber);
                                    foreach (string hex in Plc.ChunksUpto(writeStrD, 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                    }
                                    break;
                                case "LDF":
                                    lstResult.Add("CB");
                                    lstResult.Add("01");
                                    writeStrD = string.Format("8E{0:X2}", operandNumber);
                                    foreach (string hex in Plc.ChunksUpto(writeStrD, 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                    }
                                    break;
                                case "ANDP":
                                    lstResult.Add("CC");
                                    lstResult.Add("01");
                                    writeStrD = string.Format("8E{0:X2}", operandNumber);
                                    foreach (string hex in Plc.ChunksUpto(writeStrD, 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                    }
                                    break;
                                case "ANDF":
                                    lstResult.Add("CD");
                                    lstResult.Add("01");
                                    writeStrD = string.Format("8E{0:X2}", operandNumber);
                                    foreach (string hex in Plc.ChunksUpto(writeStrD, 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                    }
                                    break;
                                case "ORP":
                                    lstResult.Add("CE");
                                    lstResult.Add("01");
                                    writeStrD = string.Format("8E{0:X2}", operandNumber);
                                    foreach (string hex in Plc.ChunksUpto(writeStrD, 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                    }
                                    break;
                                case "ORF":
                                    lstResult.Add("CF");
                                    lstResult.Add("01");
                                    writeStrD = string.Format("8E{0:X2}", operandNumber);
                                    foreach (string hex in Plc.ChunksUpto(writeStrD, 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                    }
                                    break;

                                case "SET":
                                    break;
                                case "RST":
                                    lstResult.Add("0C");
                                    lstResult.Add("00");
                                    writeStrD = string.Format("8E{0:X2}", operandNumber);
                                    foreach (string hex in Plc.ChunksUpto(writeStrD, 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                    }
                                    break;

                           
                                default:
                                    writeStrD = string.Format("{0}E{1:X2}", instrCode, operandNumber);
                                    foreach (string hex in Plc.ChunksUpto(writeStrD, 2).Reverse())
                                    {
                                        lstResult.Add(hex);
                                    }
                                    break;
                            }
                        }
                        break;
                    case "N":   //N寄存器，主控指令用的M寄存器
                        string writeStrN = "";
                        // MC N1 M2000 gives "0A", "00", "01", "80" and then the pieces of "A9D0".
                        if (data[0] == "MC" && data.Length >= 3)
                        {
                            writeStrN = string.Format("{0:X2}", operandNumber);

                            lstResult.Add("0A");
                            lstResult.Add("00");
                            lstResult.Add(writeStrN);
                            lstResult.Add("80");

                            int MXvalue = int.Parse(data[2].Substring(1));
                            string writeMN = "";
                            if (MXvalue <= 1535)
                            {
                                writeMN = string.Format("{0}{1:X3}", instrCode, MXvalue + 2048);
                            }
                            else if (MXvalue >= 1536 && MXvalue <= 3071)
                            {
                                writeMN = string.Format("{0}{1:X3}", "A", MXvalue + 512);
                            }
                            foreach (string hex in Plc.ChunksUpto(writeMN, 2).Reverse())
                            {
                                lstResult.Add(hex);
                            }
                        }
                        else if (data[0] == "MCR" && data.Length >= 2)
                        {
                            // MCR N2 gives "0B", "00" and the pieces of "8002".
                            lstResult.Add("0B");
                            lstResult.Add("00");

                            writeStrN = string.Format("80{0:X2}", operandNumber);
                            foreach (string hex in Plc.ChunksUpto(writeStrN, 2).Reverse())
                            {
                                lstResult.Add(hex);
                            }
                        }
                        break;
                }
            }
            else if (data[0] == "ANB")
            {
                // The operand-less names get the same fixed pairs as in ConvertFile.
                lstResult.Add("F8");
                lstResult.Add("FF");
            }
            else if (data[0] == "ORB")
            {
                lstResult.Add("F9");
                lstResult.Add("FF");
            }
            else if (data[0] == "MPS")
            {
                lstResult.Add("FA");
                lstResult.Add("FF");
            }
            else if (data[0] == "MRD")
            {
                lstResult.Add("FB");
                lstResult.Add("FF");
            }
            else if (data[0] == "MPP")
            {
                lstResult.Add("FC");
                lstResult.Add("FF");
            }
            else if (data[0] == "INV")
            {
                lstResult.Add("FD");
                lstResult.Add("FF");
            }
            else if (data[0] == "NOP")
            {
                lstResult.Add("FF");
                lstResult.Add("FF");
            }
            else if (data[0] == "END")
            {
                lstResult.Add("0F");
                lstResult.Add("00");
            }
            #endregion

            // lstResult keeps these entries after they are shown.
            txtPMWOut.Text = string.Join(" ", lstResult);
        }
        #endregion

        /// <summary>
        /// Choosing a model starts the sequence again. It records the model, clears the buffer,
        /// image, path and status, and deselects the COM port. Write, Validate and the port list
        /// are disabled and Browse is enabled. The port list comes back only when a non-empty path
        /// is set.
        /// </summary>
        private void cmbModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbModel.SelectedItem != null)
            {
                plcModelSelected = cmbModel.Text;
                inBuffer = string.Empty;
                lstResult.Clear();
                // Clearing the path raises txtFilePath_TextChanged_1, which does nothing for empty
                // text.
                txtFilePath.Text = "";
                cmbComPort.ResetText();
                cmbSelectedCommPort = "";
                // If a port was selected, setting the index to -1 raises
                // cmbComPort_SelectedIndexChanged; with the text empty there, that handler only
                // closes the port.
                cmbComPort.SelectedIndex = -1;
                txtStatus.Text = "";

                btnWritePLC.Enabled = false;
                btnValidate.Enabled = false;
                btnBrowse.Enabled = true;
                cmbComPort.Enabled = false;
            }
        }

        /// <summary>
        /// Enables the port list for any non-empty path, including one set before the file is
        /// checked. It never disables it; ChangeButtonStatus and cmbModel_SelectedIndexChanged do
        /// that.
        /// </summary>
        private void txtFilePath_TextChanged_1(object sender, EventArgs e)
        {
            if (txtFilePath.Text != "")
            {
                cmbComPort.Enabled = true;
            }
        }
        /// <summary>
        /// Builds the same one-frame byte array as btnWritePLC_Click_yuan and sets CmdStep 8.
        /// </summary>
        private void btnCheckStream_Click(object sender, EventArgs e)
        {
            #region
            CmdStep = 8;
            InputArray.Where(x => !string.IsNullOrWhiteSpace(x)).ToArray();
            int bytelen = lstResult.Count;

            List<string> commlist = new List<string>();
            char stxhead = (char)0x02;
            char etxhead = (char)0x03;
            // The header puts the entry count in hex after "E11805C", and the checksum is the last
            // two hex digits of the ASCII sum after STX.
            string hexstrw = stxhead.ToString() + "E11805C" + string.Format("{0:X2}", bytelen);
            for (int i = 0; i < hexstrw.Length; i++)
            {
                char c = hexstrw[i];
                commlist.Add(c.ToString());
            }
            foreach (string hex in lstResult)
            {
                commlist.Add(hex);
            }
            commlist.Add(etxhead.ToString());

            byte[] sumbyte1 = Encoding.ASCII.GetBytes(string.Join("", commlist));
            int sum1 = 0;
            for (int i = 1; i < sumbyte1.Length; i++)
            {
                sum1 = sum1 + sumbyte1.ElementAt(i);
            }
            string hexconvert1 = string.Format("{0:X2}", sum1);
            hexstrw = hexconvert1.Substring(hexconvert1.Length - 2);
            for (int i = 0; i < hexstrw.Length; i++)
            {
                char c = hexstrw[i];
                commlist.Add(c.ToString());
            }
            byte[] bytew = Encoding.ASCII.GetBytes(string.Join("", commlist));
            #endregion
        }
        private void ErrMessage(string type, string s, int n)
        {
            ChangeButtonStatus();
        }
        /// <summary>
        /// Error paths call this to disable Write and the port list while leaving Validate and
        /// Browse as they are. The port list returns through txtFilePath_TextChanged_1 when the
        /// path changes to a non-empty value, or after a new model is chosen and a file is browsed.
        /// </summary>
        private void ChangeButtonStatus()
        {
            btnWritePLC.Enabled = false;
            cmbComPort.Enabled = false;
        }

        /// <summary>
        /// Kills the process as soon as the form closes, which also ends any transfer task still
        /// writing to the port.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            Process.GetCurrentProcess().Kill();
        }
        /// <summary>
        /// Writes the two fixed frames that follow the data blocks in btnWritePLC_Click, one second
        /// apart, on the UI thread. It does not open the port first, so it relies on a port already
        /// opened by an earlier command.
        /// </summary>
        private void endbutton_Click(object sender, EventArgs e)
        {
            byte[] byte2 = new byte[10] { 0x02, 0x45, 0x38, 0x37, 0x36, 0x30, 0x45, 0x03, 0x36, 0x32 };
            serialPort1.Write(byte2, 0, byte2.Length);
            System.Threading.Thread.Sleep(1000);
            byte[] byte3 = new byte[5] { 0x02, 0x42, 0x03, 0x34, 0x35 };
            serialPort1.Write(byte3, 0, byte3.Length);
        }

        /// <summary>
        /// Returns false for PLSY and PWM when the model text contains "JKB", and true in every
        /// other case, JKCM models included.
        /// </summary>
        bool JKB_CheckCommand(string model, string[] comm)
        {
            if (model.Contains("JKB"))
            {
                if (comm[0] == "PLSY" || comm[0] == "PWM")
                {
                    return false;
                }
            }
            return true;
        }
    }
}
