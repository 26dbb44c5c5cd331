/*
 * Converts one tokenized PLC instruction into a list of opcode and operand strings. The mnemonic
 * is the first element and operands such as "K100" or "D5" follow it. Instruction_Conversion first
 * appends two opcode entries. It then checks each operand's letter against the letters allowed at
 * its position and its number against a fixed range, and passes each accepted operand to
 * Plc.Add_value, which appends to the same list. At the first rejected operand it shows a warning
 * dialog with text from the shared message table and returns false, and entries already appended
 * stay in the list. The model given to the constructor limits PLSY and PWM, and the range helpers
 * at the end hold the numeric bounds for each operand letter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace JKPLC_Programmer
{
    /// <summary>
    /// The model string is fixed at construction and no member changes it later, so one instance
    /// serves one model for all its conversions.
    /// </summary>
    class PLC_Command
    {
        /// <summary>
        /// Message table used for every warning. The integer after the language selects the text,
        /// and one index can take different argument lists. Index 0 is used both for an unparsable
        /// operand (mnemonic, operand) and for a range failure (number, limit, mnemonic, letter).
        /// Index 1 is used both for a wrong letter and for a disallowed output.
        /// </summary>
        private MulitMessageLang mulitMsg = new MulitMessageLang();
        /// <summary>
        /// Result of the current operand's checks. Any failing check sets it false, and it is
        /// tested after every operand's switch. Because it is an instance field, each conversion
        /// must reset it before use.
        /// </summary>
        private bool flag = true;
        /// <summary>
        /// Model name. y_range compares it against exact names and modelistrue searches it for a
        /// substring. It stays empty when the parameterless constructor is used.
        /// </summary>
        private string modeltype = "";

        /// <summary>
        /// The model string is stored as given. A null here would make modelistrue throw from
        /// Contains as soon as a PLSY or PWM instruction is converted.
        /// </summary>
        public PLC_Command(string model)
        {
            modeltype = model;
        }
        /// <summary>
        /// Leaves modeltype empty. PLSY and PWM then pass modelistrue, but y_range matches no model
        /// name, so a Y third operand is always rejected for those two instructions.
        /// </summary>
        public PLC_Command()
        {

        }

        /// <summary>
        /// 将PLC_Protocol转换为字节码
        /// </summary>
        /// <returns></returns>
        public bool Instruction_Conversion(string[] instruction, int languageS, ref List<string> lstResult)
        {
            // flag outlives a call, so it is reset here. A false left from an earlier failed call
            // would otherwise make the first operand of this call return false at the common check
            // without any warning.
            flag = true;
            // kflag marks a range failure, and limitValue then holds the upper limit quoted in the
            // warning. typeAllowed false marks an operand letter that is not allowed at this
            // position, and allowedTypes then holds the allowed letters. Neither is reset between
            // operands, because any failure returns at once.
            bool kflag = true;
            int limitValue = 0;
            bool typeAllowed = true;
            string allowedTypes = null;

            // Only the compare, zone-compare, arithmetic and increment groups fill opcode, from
            // the DandP table. The other groups append literal opcode entries.
            string opcode = null;
            // The mnemonic selects a case. A mnemonic with no case appends nothing and falls
            // through to return true, so the caller sees success with no new entries.
            switch (instruction[0])
            {
                case "PLSY":
                    // The model gate runs before anything is appended, so a rejected model leaves
                    // lstResult unchanged by this call.
                    if (!modelistrue())
                    {
                        ErrvalueRange(mulitMsg.MessageLanguage(languageS, 13));
                        return false;
                    }
                    // Every case of this switch appends two opcode entries before its operands.
                    // The first depends on the mnemonic and the second is "10" or "00".
                    lstResult.Add("82");
                    lstResult.Add("00");

                    // i is the operand position, starting at 1 because element 0 is the mnemonic.
                    // The position, not the letter, decides which letters and ranges apply.
                    for (int i = 1; i < instruction.Length; i++)
                    {
                        string temp = "";
                        // The first character is the operand letter and the rest is the number, so
                        // "K100" gives letter K and number 100. An empty element makes
                        // Substring(0, 1) throw ArgumentOutOfRangeException.
                        string elemtype = instruction[i].Substring(0, 1);
                        string strValue = instruction[i].Substring(1);

                        int decValue;
                        // A ";" element ends the operand list, and no element after it is read.
                        if (elemtype == ";")
                        {
                            break;
                        }
                        else if (!int.TryParse(strValue, out decValue))
                        {
                            // TryParse fails on an empty number, as with "K" alone, and on
                            // non-digit text. A leading minus does parse, so "K-5" gets past this
                            // point and is rejected by k_range instead.
                            temp = mulitMsg.MessageLanguage(languageS, 0, instruction[0], instruction[i]);
                            ErrvalueRange(temp);
                            return false;
                        }

                        switch (i)
                        {
                            // Positions 1 and 2 each take a K constant or a D register, checked
                            // the same way.
                            case 1:
                            case 2:
                                if (elemtype == "K")
                                {
                                    if (!k_range(decValue))
                                    {
                                        // limitValue has to match the bound in k_range, because
                                        // the warning shows only this number. K40000 fails here
                                        // and the warning quotes 32767.
                                        limitValue = 32767;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "D")
                                {
                                    if (!dm_range(decValue))
                                    {
                                        // Same pairing for D. D9000 fails dm_range and the warning
                                        // quotes 8255.
                                        limitValue = 8255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    // allowedTypes is the text shown to the user listing the
                                    // permitted letters, joined by the ideographic comma used
                                    // elsewhere in these messages.
                                    allowedTypes = "K、D";
                                    typeAllowed = false;
                                    flag = false;
                                }
                                break;
                            // Position 3 must be a Y output allowed by the current model. y_range
                            // fills str with that model's allowed outputs so the warning can list
                            // them.
                            case 3:
                                if (elemtype == "Y")
                                {
                                    string str = "";
                                    if (!y_range(decValue, modeltype, ref str))
                                    {
                                        temp = mulitMsg.MessageLanguage(languageS, 1, modeltype, str);
                                        ErrvalueRange(temp);
                                        return false;
                                    }
                                }
                                else
                                {
                                    allowedTypes = "Y";
                                    typeAllowed = false;
                                    flag = false;
                                }
                                break;
                            // Any operand after the third and before ";" lands here. Message 17 is
                            // shown at once, and flag false then returns at the common check with
                            // no second warning.
                            default:
                                temp = mulitMsg.MessageLanguage(languageS, 17);
                                ErrvalueRange(temp);
                                flag = false;
                                break;
                        }
                        // The range checks and the PLSY/PWM letter checks only record flags. The
                        // warning is built here after the switch, so it can name the position i,
                        // the mnemonic and the stored limit or letters.
                        if (!flag || !kflag || !typeAllowed)
                        {
                            if (!kflag)
                            {
                                // The range warning receives the number, mnemonic, letter and the
                                // limit set above. For example, PLSY K1 D9000 reports 9000 against
                                // 8255.
                                ErrvalueRange(languageS, 0, decValue, instruction[0], elemtype, limitValue);
                            }
                            if (!typeAllowed)
                            {
                                // Message 1 with the position lists the letters allowed there. For
                                // a wrong letter at position 2, i is 2 and allowedTypes is "K、D".
                                temp = mulitMsg.MessageLanguage(languageS, 1, i, 0, instruction[0], allowedTypes);
                                ErrvalueRange(temp);
                            }
                            return false;
                        }

                        // Operands are appended one at a time. When a later operand fails, the
                        // entries for the earlier ones are already in lstResult.
                        Plc.Add_value(elemtype, decValue, ref lstResult);
                    }

                    break;
                case "PWM":
                    // Same model gate and message 13 as PLSY, checked before the opcode entries
                    // are appended.
                    if (!modelistrue())
                    {
                        ErrvalueRange(mulitMsg.MessageLanguage(languageS, 13));
                        return false;
                    }

                    // PWM differs from PLSY only in its first opcode entry. The letters and ranges
                    // for all three positions are the same.
                    lstResult.Add("84");
                    lstResult.Add("00");
                    // As in PLSY, this loop runs to the end of instruction, so an item after the
                    // third operand is also read. Only ";" ends the loop cleanly there.
                    for (int i = 1; i < instruction.Length; i++)
                    {
                        string temp = "";
                        string elemtype = instruction[i].Substring(0, 1);
                        string strValue = instruction[i].Substring(1);

                        int decValue;
                        if (elemtype == ";")
                        {
                            break;
                        }
                        else if (!int.TryParse(strValue, out decValue))
                        {
                            temp = mulitMsg.MessageLanguage(languageS, 0, instruction[0], instruction[i]);
                            ErrvalueRange(temp);
                            return false;
                        }

                        switch (i)
                        {
                            case 1:
                            case 2:
                                if (elemtype == "K")
                                {
                                    if (!k_range(decValue))
                                    {
                                        // Same K limit as in PLSY. K32768 at position 1 or 2 is
                                        // reported against 32767.
                                        limitValue = 32767;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "D")
                                {
                                    if (!dm_range(decValue))
                                    {
                                        limitValue = 8255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    allowedTypes = "K、D";
                                    typeAllowed = false;
                                    flag = false;
                                }
                                break;
                            case 3:
                                if (elemtype == "Y")
                                {
                                    string str = "";
                                    if (!y_range(decValue, modeltype, ref str))
                                    {
                                        // Message index 1 takes the model and the allowed
                                        // outputs, as in PLSY.
                                        temp = mulitMsg.MessageLanguage(languageS, 1, modeltype, str);
                                        ErrvalueRange(temp);
                                        return false;
                                    }
                                }
                                else
                                {
                                    allowedTypes = "Y";
                                    typeAllowed = false;
                                    flag = false;
                                }
                                break;
                            default:
                                temp = mulitMsg.MessageLanguage(languageS, 17);
                                ErrvalueRange(temp);
                                flag = false;
                                break;
                        }
                        if (!flag || !kflag || !typeAllowed)
                        {
                            if (!kflag)
                            {
                                ErrvalueRange(languageS, 0, decValue, instruction[0], elemtype, limitValue);
                            }
                            if (!typeAllowed)
                            {
                                temp = mulitMsg.MessageLanguage(languageS, 1, i, 0, instruction[0], allowedTypes);
                                ErrvalueRange(temp);
                            }
                            return false;
                        }

                        Plc.Add_value(elemtype, decValue, ref lstResult);
                    }

                    break;
                // MOV has no model gate and no pulse or D variant handled here. Its opcode entries
                // are fixed literals.
                case "MOV":
                    lstResult.Add("28");
                    lstResult.Add("00");

                    for (int i = 1; i < instruction.Length; i++)
                    {
                        string temp = "";
                        string elemtype = instruction[i].Substring(0, 1);
                        string strValue = instruction[i].Substring(1);

                        int decValue;
                        if (elemtype == ";")
                        {
                            break;
                        }
                        else if (!int.TryParse(strValue, out decValue))
                        {
                            temp = mulitMsg.MessageLanguage(languageS, 0, instruction[0], instruction[i]);
                            // This calls MessageBox.Show directly and gives the same warning
                            // dialog that ErrvalueRange(string) shows.
                            System.Windows.Forms.MessageBox.Show(temp, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                        switch (i)
                        {
                            // Position 1 accepts K, D, C or T, the same rule as the first two
                            // positions of the compare and arithmetic groups.
                            case 1:
                                if (elemtype == "K")
                                {
                                    if (!k_range(decValue))
                                    {
                                        limitValue = 32767;
                                        kflag = false;
                                        flag = false;
                                    }

                                }
                                else if (elemtype == "D")
                                {
                                    if (!dm_range(decValue))
                                    {
                                        limitValue = 8255;
                                        kflag = false;
                                        flag = false;
                                    }

                                }
                                else if (elemtype == "C" || elemtype == "T")
                                {
                                    // C and T share tc_range and the limit 255, so C256 or T300 is
                                    // rejected here.
                                    if (!tc_range(decValue))
                                    {
                                        limitValue = 255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    allowedTypes = "K、D、C、T";
                                    typeAllowed = false;
                                    flag = false;
                                }

                                break;
                            // Position 2 excludes K, so MOV K5 K6 fails at its second operand with
                            // a letter warning listing D、C、T.
                            case 2:
                                if (elemtype == "T" || elemtype == "C")
                                {
                                    if (!tc_range(decValue))
                                    {
                                        limitValue = 255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "D")
                                {
                                    if (!dm_range(decValue))
                                    {
                                        limitValue = 8255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    allowedTypes = "D、C、T";
                                    typeAllowed = false;
                                    flag = false;
                                }
                                break;
                            default:
                                temp = mulitMsg.MessageLanguage(languageS, 17);
                                ErrvalueRange(temp);
                                flag = false;
                                break;
                        }
                        if (!flag || !kflag || !typeAllowed)
                        {
                            if (!kflag)
                            {
                                ErrvalueRange(languageS, 0, decValue, instruction[0], elemtype, limitValue);
                            }
                            if (!typeAllowed)
                            {
                                temp = mulitMsg.MessageLanguage(languageS, 1, i, 0, instruction[0], allowedTypes);
                                ErrvalueRange(temp);
                            }
                            return false;
                        }
                        Plc.Add_value(elemtype, decValue, ref lstResult);
                    }
                    break;
                case "CMPP":
                case "DCMP":
                case "CMP":
                    opcode = "";
                    // The opcode comes from the shared DandP table. If the mnemonic is missing
                    // from that table, TryGetValue leaves opcode null and a null entry is added.
                    Plc.DandP.TryGetValue(instruction[0], out opcode);
                    lstResult.Add(opcode);
                    // Only the P form gets "10" as the second entry, and CMP and DCMP both get
                    // "00". DCMP is told apart later by the extra entries after each operand.
                    if (instruction[0] == "CMPP")
                    {
                        lstResult.Add("10");
                    }
                    else
                    {
                        lstResult.Add("00");
                    }
                    // Positions 1 and 2 take K, D, C or T, and position 3 takes Y, M or S. A
                    // fourth operand before ";" fails in the default case.
                    for (int i = 1; i < instruction.Length; i++)
                    {
                        string temp = "";
                        string elemtype = instruction[i].Substring(0, 1);
                        string strValue = instruction[i].Substring(1);
                        int decValue;
                        if (elemtype == ";")
                        {
                            break;
                        }
                        else if (!int.TryParse(strValue, out decValue))
                        {
                            temp = mulitMsg.MessageLanguage(languageS, 0, instruction[0], instruction[i]);
                            MessageBox.Show(temp, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }

                        switch (i)
                        {
                            case 1:
                            case 2:
                                if (elemtype == "K")
                                {
                                    if (!k_range(decValue))
                                    {
                                        limitValue = 32767;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "D")
                                {
                                    if (!dm_range(decValue))
                                    {
                                        limitValue = 8255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "C" || elemtype == "T")
                                {
                                    if (!tc_range(decValue))
                                    {
                                        limitValue = 255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    allowedTypes = "K、D、C、T";
                                    typeAllowed = false;
                                    flag = false;
                                }
                                break;
                            case 3:
                                if (elemtype == "Y")
                                {
                                    // This failure uses its own message with the mnemonic only and
                                    // returns at once, so limitValue is not used for Y here.
                                    if (!y_logicRange(decValue, 0))
                                    {
                                        temp = mulitMsg.MessageLanguage(languageS, 9, instruction[0]);
                                        ErrvalueRange(temp);
                                        return false;
                                    }
                                }
                                else if (elemtype == "M")
                                {
                                    // m_range also accepts 8000 to 8255, but the warning quotes
                                    // only 3071. So M5000 is reported against 3071 even though
                                    // M8100 would pass.
                                    if (!m_range(decValue))
                                    {
                                        limitValue = 3071;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "S")
                                {
                                    // S numbers are limited to 0 to 999, and S1000 is reported
                                    // against 999.
                                    if (!s_range(decValue))
                                    {
                                        limitValue = 999;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    allowedTypes = "Y、M、S";
                                    typeAllowed = false;
                                    flag = false;
                                }
                                break;
                            default:
                                temp = mulitMsg.MessageLanguage(languageS, 17);
                                ErrvalueRange(temp);
                                flag = false;
                                break;
                        }
                        if (!flag || !kflag || !typeAllowed)
                        {
                            if (!kflag)
                            {
                                ErrvalueRange(languageS, 0, decValue, instruction[0], elemtype, limitValue);
                            }
                            if (!typeAllowed)
                            {
                                temp = mulitMsg.MessageLanguage(languageS, 1, i, 0, instruction[0], allowedTypes);
                                ErrvalueRange(temp);
                            }
                            return false;
                        }
                        Plc.Add_value(elemtype, decValue, ref lstResult);
                        // For DCMP, four entries are appended after every accepted operand. DCMP
                        // D0 D1 M0 gives 2 opcode entries, the three Add_value outputs and 12
                        // extra entries.
                        if (instruction[0] == "DCMP")
                        {
                            lstResult.Add("00");
                            lstResult.Add("80");
                            lstResult.Add("00");
                            lstResult.Add("80");
                        }
                    }
                    break;
                case "ZCPP":
                case "DZCP":
                case "ZCP":
                    opcode = "";
                    Plc.DandP.TryGetValue(instruction[0], out opcode);
                    lstResult.Add(opcode);
                    // ZCPP gets "10" as its second entry, and ZCP and DZCP get "00".
                    if (instruction[0] == "ZCPP")
                    {
                        lstResult.Add("10");
                    }
                    else
                    {
                        lstResult.Add("00");
                    }
                    // This group has four positions. The first three are checked alike with K, D,
                    // C or T, and the fourth takes Y, M or S.
                    for (int i = 1; i < instruction.Length; i++)
                    {
                        string temp = "";
                        string elemtype = instruction[i].Substring(0, 1);
                        string strValue = instruction[i].Substring(1);
                        int decValue;
                        if (elemtype == ";")
                        {
                            break;
                        }
                        else if (!int.TryParse(strValue, out decValue))
                        {
                            temp = mulitMsg.MessageLanguage(languageS, 0, instruction[0], instruction[i]);
                            MessageBox.Show(temp, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                        switch (i)
                        {
                            case 1:
                            case 2:
                            case 3:
                                if (elemtype == "K")
                                {
                                    if (!k_range(decValue))
                                    {
                                        limitValue = 32767;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "D")
                                {
                                    if (!dm_range(decValue))
                                    {
                                        limitValue = 8255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "C" || elemtype == "T")
                                {
                                    if (!tc_range(decValue))
                                    {
                                        limitValue = 255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    // An invalid type here is reported immediately with the
                                    // operand letter rather than the mnemonic. typeAllowed stays
                                    // true, so the common block below does not show a second
                                    // message.
                                    allowedTypes = "K、D、C、T";
                                    temp = mulitMsg.MessageLanguage(languageS, 1, i, 0, elemtype, allowedTypes);
                                    ErrvalueRange(temp);
                                    flag = false;
                                }
                                break;
                            case 4:
                                if (elemtype == "Y")
                                {
                                    // Here a failed Y check goes through the common range warning
                                    // with the limit 377, unlike the CMP group, which shows
                                    // message 9 with the mnemonic only.
                                    if (!y_logicRange(decValue, 0))
                                    {
                                        limitValue = 377;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "M")
                                {
                                    if (!m_range(decValue))
                                    {
                                        limitValue = 3071;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "S")
                                {
                                    if (!s_range(decValue))
                                    {
                                        limitValue = 999;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    allowedTypes = "Y、M、S";
                                    // Position 4 reports a wrong letter at once in the same way as
                                    // positions 1 to 3, this time listing Y、M、S.
                                    temp = mulitMsg.MessageLanguage(languageS, 1, i, 0, elemtype, allowedTypes);
                                    ErrvalueRange(temp);
                                    flag = false;
                                }
                                break;
                            default:
                                temp = mulitMsg.MessageLanguage(languageS, 17);
                                ErrvalueRange(temp);
                                flag = false;
                                break;
                        }
                        if (!flag || !kflag || !typeAllowed)
                        {
                            if (!kflag)
                            {
                                ErrvalueRange(languageS, 0, decValue, instruction[0], elemtype, limitValue);
                            }
                            if (!typeAllowed)
                            {
                                temp = mulitMsg.MessageLanguage(languageS, 1, i, 0, instruction[0], allowedTypes);
                                ErrvalueRange(temp);
                            }
                            return false;
                        }

                        Plc.Add_value(elemtype, decValue, ref lstResult);
                        // DZCP appends the four entries after each of its operands, so four
                        // operands add 16 extra entries.
                        if (instruction[0] == "DZCP")
                        {
                            lstResult.Add("00");
                            lstResult.Add("80");
                            lstResult.Add("00");
                            lstResult.Add("80");
                        }
                    }
                    break;
                case "DMUL":
                case "ADDP":
                case "DDIV":
                case "DADD":
                case "SUBP":
                case "MULP":
                case "DSUB":
                case "DIVP":
                case "MUL":
                case "ADD":
                case "SUB":
                case "DIV":
                    // Twelve mnemonics share one operand scheme here. Only the second opcode entry
                    // and the trailing entries differ between them.
                    opcode = "";
                    Plc.DandP.TryGetValue(instruction[0], out opcode);
                    lstResult.Add(opcode);
                    // Only the four P forms get "10". The plain and D forms get "00", the D forms
                    // included.
                    if (instruction[0] == "ADDP" || instruction[0] == "SUBP" || instruction[0] == "MULP" || instruction[0] == "DIVP")
                    {
                        lstResult.Add("10");
                    }
                    else
                    {
                        lstResult.Add("00");
                    }
                    // Positions 1 and 2 may be constants, but position 3 accepts only D, C or T.
                    // So a K third operand, as in ADD D0 D1 K2, is rejected.
                    for (int i = 1; i < instruction.Length; i++)
                    {
                        string temp = "";
                        string elemtype = instruction[i].Substring(0, 1);
                        string strValue = instruction[i].Substring(1);
                        int decValue;
                        if (elemtype == ";")
                        {
                            break;
                        }
                        else if (!int.TryParse(strValue, out decValue))
                        {
                            temp = mulitMsg.MessageLanguage(languageS, 0, instruction[0], instruction[i]);
                            MessageBox.Show(temp, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                        switch (i)
                        {
                            case 1:
                            case 2:
                                if (elemtype == "K")
                                {
                                    if (!k_range(decValue))
                                    {
                                        limitValue = 32767;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "D")
                                {
                                    if (!dm_range(decValue))
                                    {
                                        limitValue = 8255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "C" || elemtype == "T")
                                {
                                    if (!tc_range(decValue))
                                    {
                                        limitValue = 255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    // A wrong letter is shown at once with the operand letter, and
                                    // typeAllowed stays true, so the common block adds only a
                                    // range message if one applies.
                                    allowedTypes = "K、D、C、T";
                                    temp = mulitMsg.MessageLanguage(languageS, 1, i, 0, elemtype, allowedTypes);
                                    ErrvalueRange(temp);
                                    flag = false;
                                }
                                break;
                            case 3:
                                if (elemtype == "D")
                                {
                                    if (!dm_range(decValue))
                                    {
                                        limitValue = 8255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "C" || elemtype == "T")
                                {
                                    if (!tc_range(decValue))
                                    {
                                        limitValue = 255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    // The third position repeats the MOV destination rule: D, C or
                                    // T, and no K.
                                    allowedTypes = "D、C、T";
                                    temp = mulitMsg.MessageLanguage(languageS, 1, i, 0, elemtype, allowedTypes);
                                    ErrvalueRange(temp);
                                    flag = false;
                                }
                                break;
                            default:
                                temp = mulitMsg.MessageLanguage(languageS, 17);
                                ErrvalueRange(temp);
                                flag = false;
                                break;
                        }
                        if (!flag || !kflag || !typeAllowed)
                        {
                            if (!kflag)
                            {
                                ErrvalueRange(languageS, 0, decValue, instruction[0], elemtype, limitValue);
                            }
                            if (!typeAllowed)
                            {
                                temp = mulitMsg.MessageLanguage(languageS, 1, i, 0, instruction[0], allowedTypes);
                                ErrvalueRange(temp);
                            }
                            return false;
                        }
                        Plc.Add_value(elemtype, decValue, ref lstResult);

                        // The D forms append four entries after every operand, not once per
                        // instruction. A D-form instruction with three operands gets 12 extra
                        // entries.
                        if (instruction[0] == "DADD" || instruction[0] == "DSUB" || instruction[0] == "DMUL" || instruction[0] == "DDIV")
                        {
                            lstResult.Add("00");
                            lstResult.Add("80");
                            lstResult.Add("00");
                            lstResult.Add("80");
                        }
                    }
                    break;
                case "DINC":
                case "DDEC":
                case "INCP":
                case "DECP":
                case "INC":
                case "DEC":
                    opcode = "";
                    Plc.DandP.TryGetValue(instruction[0], out opcode);
                    lstResult.Add(opcode);
                    // INCP and DECP get "10", and INC, DEC, DINC and DDEC get "00".
                    if (instruction[0] == "INCP" || instruction[0] == "DECP")
                    {
                        lstResult.Add("10");
                    }
                    else
                    {
                        lstResult.Add("00");
                    }
                    // Only position 1 exists. A second operand before ";" reaches the default case
                    // and fails with message 17, after the first operand's entries have already
                    // been appended.
                    for (int i = 1; i < instruction.Length; i++)
                    {
                        string temp = "";
                        string elemtype = instruction[i].Substring(0, 1);
                        string strValue = instruction[i].Substring(1);
                        int decValue;
                        if (elemtype == ";")
                        {
                            break;
                        }
                        else if (!int.TryParse(strValue, out decValue))
                        {
                            temp = mulitMsg.MessageLanguage(languageS, 0, instruction[0], instruction[i]);
                            MessageBox.Show(temp, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                        switch (i)
                        {
                            case 1:
                                if (elemtype == "D")
                                {
                                    if (!dm_range(decValue))
                                    {
                                        limitValue = 8255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "C" || elemtype == "T")
                                {
                                    if (!tc_range(decValue))
                                    {
                                        limitValue = 255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    allowedTypes = "D、C、T";
                                    temp = mulitMsg.MessageLanguage(languageS, 1, i, 0, elemtype, allowedTypes);
                                    ErrvalueRange(temp);
                                    flag = false;
                                }
                                break;
                            default:
                                temp = mulitMsg.MessageLanguage(languageS, 17);
                                ErrvalueRange(temp);
                                flag = false;
                                break;
                        }
                        if (!flag || !kflag || !typeAllowed)
                        {
                            if (!kflag)
                            {
                                ErrvalueRange(languageS, 0, decValue, instruction[0], elemtype, limitValue);
                            }
                            if (!typeAllowed)
                            {
                                temp = mulitMsg.MessageLanguage(languageS, 1, i, 0, instruction[0], allowedTypes);
                                ErrvalueRange(temp);
                            }
                            return false;
                        }
                        Plc.Add_value(elemtype, decValue, ref lstResult);
                        // DINC and DDEC append the four entries after their single operand.
                        if (instruction[0] == "DINC" || instruction[0] == "DDEC")
                        {
                            lstResult.Add("00");
                            lstResult.Add("80");
                            lstResult.Add("00");
                            lstResult.Add("80");
                        }
                    }
                    break;
                case "WAND":
                case "WXOR":
                case "WOR":
                    // These opcodes are literals, not DandP lookups. All three then get "00" as
                    // their second entry.
                    if (instruction[0] == "WAND")
                    {
                        lstResult.Add("44");
                    }
                    else if (instruction[0] == "WOR")
                    {
                        lstResult.Add("46");
                    }
                    else if (instruction[0] == "WXOR")
                    {
                        lstResult.Add("48");
                    }
                    lstResult.Add("00");
                    // Same positions as the arithmetic group: K, D, C or T at positions 1 and 2,
                    // and only D, C or T at position 3.
                    for (int i = 1; i < instruction.Length; i++)
                    {
                        string temp = "";
                        string elemtype = instruction[i].Substring(0, 1);
                        string strValue = instruction[i].Substring(1);
                        int decValue;
                        if (elemtype == ";")
                        {
                            break;
                        }
                        else if (!int.TryParse(strValue, out decValue))
                        {
                            temp = mulitMsg.MessageLanguage(languageS, 0, instruction[0], instruction[i]);
                            MessageBox.Show(temp, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                        switch (i)
                        {
                            case 1:
                            case 2:
                                if (elemtype == "K")
                                {
                                    if (!k_range(decValue))
                                    {
                                        limitValue = 32767;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "D")
                                {
                                    if (!dm_range(decValue))
                                    {
                                        limitValue = 8255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "C" || elemtype == "T")
                                {
                                    if (!tc_range(decValue))
                                    {
                                        limitValue = 255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    allowedTypes = "K、D、C、T";
                                    temp = mulitMsg.MessageLanguage(languageS, 1, i, 0, elemtype, allowedTypes);
                                    ErrvalueRange(temp);
                                    flag = false;
                                }
                                break;
                            case 3:
                                if (elemtype == "D")
                                {
                                    if (!dm_range(decValue))
                                    {
                                        limitValue = 8255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "C" || elemtype == "T")
                                {
                                    if (!tc_range(decValue))
                                    {
                                        limitValue = 255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    allowedTypes = "D、C、T";
                                    temp = mulitMsg.MessageLanguage(languageS, 1, i, 0, elemtype, allowedTypes);
                                    ErrvalueRange(temp);
                                    flag = false;
                                }
                                break;
                            default:
                                temp = mulitMsg.MessageLanguage(languageS, 17);
                                ErrvalueRange(temp);
                                flag = false;
                                break;
                        }
                        if (!flag || !kflag || !typeAllowed)
                        {
                            if (!kflag)
                            {
                                ErrvalueRange(languageS, 0, decValue, instruction[0], elemtype, limitValue);
                            }
                            if (!typeAllowed)
                            {
                                temp = mulitMsg.MessageLanguage(languageS, 1, i, 0, instruction[0], allowedTypes);
                                ErrvalueRange(temp);
                            }
                            return false;
                        }

                        Plc.Add_value(elemtype, decValue, ref lstResult);
                    }
                    break;
                case "ZRST":
                    lstResult.Add("60");
                    lstResult.Add("00");
                    // Number of the first operand, kept so that the second can be checked against
                    // it.
                    int StartValueZ=0;
                    for (int i = 1; i < instruction.Length; i++)
                    {
                        string temp = "";
                        int decValue;

                        string elemtype = instruction[i].Substring(0, 1);
                        string strValue = instruction[i].Substring(1);

                        if (elemtype == ";")
                        {
                            break;
                        }
                        else if (!int.TryParse(strValue, out decValue))
                        {
                            temp = mulitMsg.MessageLanguage(languageS, 0, instruction[0], instruction[i]);
                            ErrvalueRange(temp);
                            return false;
                        }
                        // The order check compares numbers only and runs before the letter check.
                        // So ZRST M5 D3 is rejected as reversed although the letters differ, and a
                        // third operand is also compared with the start before it reaches the
                        // default case.
                        if(i==1)
                        {
                            StartValueZ=decValue;
                        }
                        else
                        {
                            // Equal numbers pass, so ZRST M5 M5 is accepted, while ZRST M10 M5
                            // fails here with the format message naming M5.
                            if(StartValueZ>decValue)
                            {
                                // The end below the start is shown as a format error. The two
                                // opcode entries and the first operand remain in the list.
                                temp = mulitMsg.MessageLanguage(languageS, 0, instruction[0], instruction[i]);
                                ErrvalueRange(temp);
                                return false;
                            }
                        }
                        switch (i)
                        {
                            case 1:
                            case 2:
                                if (elemtype == "Y")
                                {
                                    // Y numbers must have only digits 0 to 7 and be at most 377.
                                    // Y8 fails here and the warning quotes 377.
                                    if (!y_logicRange(decValue, 1))
                                    {
                                        limitValue = 377;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "M")
                                {
                                    if (!m_range(decValue))
                                    {
                                        limitValue = 3071;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "D")
                                {
                                    if (!dm_range(decValue))
                                    {
                                        limitValue = 8255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "S")
                                {
                                    if (!s_range(decValue))
                                    {
                                        limitValue = 999;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else if (elemtype == "C" || elemtype == "T")
                                {
                                    if (!tc_range(decValue))
                                    {
                                        limitValue = 255;
                                        kflag = false;
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    // ZRST is the only group that accepts all six letters Y, M, D,
                                    // S, C and T, and it accepts them at both positions. K is not
                                    // accepted.
                                    allowedTypes = "Y、M、D、C、T、S";
                                    typeAllowed = false;
                                    flag = false;
                                }
                                break;
                            default:
                                temp = mulitMsg.MessageLanguage(languageS, 17);
                                ErrvalueRange(temp);
                                flag = false;
                                break;
                        }
                        if (!flag || !kflag || !typeAllowed)
                        {
                            if (!kflag)
                            {
                                ErrvalueRange(languageS, 0, decValue, instruction[0], elemtype, limitValue);
                            }
                            if (!typeAllowed)
                            {
                                temp = mulitMsg.MessageLanguage(languageS, 1, i, 0, instruction[0], allowedTypes);
                                ErrvalueRange(temp);
                            }
                            return false;
                        }
                        // Both ZRST operands go through Add_value with no extra entries, so a
                        // valid ZRST adds the two opcode entries and the two operands' outputs.
                        Plc.Add_value(elemtype, decValue, ref lstResult);
                    }
                    break;
            }
            // Also reached when there are fewer operands than positions, for example a bare "MOV"
            // or a ";" right after the mnemonic, because no check counts operands.
            return true;
        }

        /// <summary>
        /// Passes its arguments to MessageLanguage in a different order from its own parameters.
        /// range goes before mnemonic and ElemType, so the message table receives the number, the
        /// limit, the mnemonic and the letter.
        /// </summary>
        private void ErrvalueRange(int languageS, int v, int DecNum, string mnemonic, string ElemType, int range)
        {
            MessageBox.Show(mulitMsg.MessageLanguage(languageS, v, DecNum, range, mnemonic, ElemType), "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Shows a ready-made message in a modal warning dialog, so the conversion returns only
        /// after the user closes it.
        /// </summary>
        private void ErrvalueRange(string message)
        {
            MessageBox.Show(message, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 编程K数值范围
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private bool k_range(int num)
        {
            if (num > 32767 || num < 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 编程T，C数值范围
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private bool tc_range(int num)
        {
            if (num > 255 || num < 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 编程D数值范围
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private bool dm_range(int num)
        {
            if (num > 8255 || num < 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// m数值范围
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private bool m_range(int num)
        {
            if (num > 3071 || num < 0)
            {
                if (num < 8000 || num > 8255)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 编程S数值范围
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private bool s_range(int num)
        {
            if (num > 999 || num < 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 编程Y数值范围
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private bool y_logicRange(int num, int logic)
        {
            // A negative number keeps its minus sign in the text, passes the digit test and then
            // fails the bound check.
            string s = Convert.ToString(num);
            if (s.Contains("8") || s.Contains("9"))
            {
                return false;
            }
            if (num > 377 || num < 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 编程输出状态为机型对应的Y0范围
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private bool y_range(int num, string modeltype, ref string v)
        {
            if (modeltype == "JKCM-16")
            {
                if (num != 0)
                {
                    v = "Y0";
                    return false;
                }
            }
            else if (modeltype == "JKCM-24")
            {
                if (num > 1 || num < 0)
                {
                    v = "Y0、Y1";
                    return false;
                }
            }
            else if (modeltype == "JKCM-32")
            {
                if (num > 2 || num < 0)
                {
                    v = "Y0、Y1、Y2";
                    return false;
                }
            }
            else
            {
                // Any other model name, including an empty one, rejects every number and leaves v
                // unchanged. The caller passes an empty string, so the warning then lists no
                // outputs.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断机型为小型机，PLSY，PWM指令不能使用
        /// </summary>
        /// <returns></returns>
        private bool modelistrue()
        {
            if (modeltype.Contains("JKB"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断CMP,ZCP,ZRST可用
        /// </summary>
        /// <param name="comm"></param>
        /// <returns></returns>
        public bool commTrue(string comm)
        {
            if (comm == "CMP" || comm == "ZCP" || comm == "ZRST")
            {
                return false;
            }
            return true;
        }
    }
}
