/*
 * Turns a language code and a message number into the text shown to the user, with overloads that
 * splice in one string, two strings, numbers or a source line's tokens. Code 0 selects the
 * Simplified Chinese texts, 1 the English ones and 2 the Traditional Chinese ones; any other code,
 * or a message number an overload has no case for, returns an empty string. Message numbers are
 * local to each overload, so number 0 in one means nothing in another. No state is kept, so the
 * calls can be made in any order.
 */
using System;
using System.Linq;

namespace JKPLC_Programmer
{
    class MulitMessageLang
    {
        /// <summary>
        /// Fixed messages with no inserted value. The three switches use the same number for the
        /// same message, so a new message needs a case in each of them; a number missing from one
        /// language returns an empty string for that language only.
        /// </summary>
        public String MessageLanguage(int languagetype, int mtype)
        {
            String reMsg = "";
            if (languagetype == 0)
            {
                // There is no default case and mtype is not range-checked, so a negative or too
                // large number leaves reMsg empty rather than failing.
                switch (mtype)
                {
                    case 0:
                        reMsg = "文件已加载并准备编译.\r\n";
                        break;
                    case 1:
                        reMsg = "无法处理文件中的PLC指令.\r\n";
                        break;
                    case 2:
                        // This progress text is fixed at 0%; a progress value is inserted by
                        // message 3 of the overload that takes a string.
                        reMsg = "程序已完成 0% .\r\n";
                        break;
                    case 3:
                        reMsg = "PLC 准备就绪.\r\n";
                        break;
                    case 4:
                        reMsg = "请回到 步骤1 重新选择型号!\r\n";
                        break;
                    case 5:
                        reMsg = "请重新从 步骤1 开始!\r\n";
                        break;
                    case 6:
                        reMsg = "PLC 状态 【运行】!\r\n";
                        break;
                    case 7:
                        reMsg = "PLC 状态 【停止】.\r\n";
                        break;
                    case 8:
                        reMsg = "PLC 已成功停止.\r\n";
                        break;
                    case 9:
                        reMsg = "PLC 准备运行.\r\n";
                        break;
                    case 10:
                        reMsg = "PLC 开始运行.\r\n";
                        break;
                    case 11:
                        reMsg = "命令 NACK.\r\n";
                        break;
                    case 12:
                        reMsg = "PLC 编程成功!\r\n";
                        break;
                    case 13:
                        reMsg = "JKB系列不支持PLSY、PWM!\r\n";
                        break;
                    // No case 14 exists in any language, so number 14 returns an empty string.
                    case 15:
                        reMsg = "请选择串口!\r\n";
                        break;
                    // Messages 16 to 21 end without a CR LF, unlike the earlier ones in this
                    // switch, so text appended after them continues on the same line.
                    case 16:
                        reMsg = "下载器已打开，请勿重复打开";
                        break;
                    case 17:
                        reMsg = "超出指令元件个数";
                        break;
                    case 18:
                        // The embedded CR LF splits this message over two lines.
                        reMsg = "准备下载中，请勿操作……\r\n正在下载数据……";
                        break;
                    case 19:
                        reMsg = "文件受损请重新编译";
                        break;
                    case 20:
                        reMsg = "输出端不可包含X元件!";
                        break;
                    case 21:
                        reMsg = "文档读取失败，请重新选择文档!";
                        break;
                }
            }
            else if (languagetype == 1)
            {
                switch (mtype)
                {
                    case 0:
                        // Language 1 texts, each the English counterpart of the Chinese message
                        // with the same number.
                        reMsg = "File loaded and ready to compile.\r\n";
                        break;
                    case 1:
                        reMsg = "Cannot process PLC instruction in file.\r\n";
                        break;
                    case 2:
                        reMsg = "0% program done.\r\n";
                        break;
                    case 3:
                        reMsg = "PLC is ready.\r\n";
                        break;
                    case 4:
                        reMsg = "Please select a model at Step 1!\r\n";
                        break;
                    case 5:
                        reMsg = "Please begin from Step1 again!\r\n";
                        break;
                    case 6:
                        reMsg = "PLC status is RUNNING.\r\n";
                        break;
                    case 7:
                        reMsg = "PLC status is STOP.\r\n";
                        break;
                    case 8:
                        reMsg = "PLC Stopped successfully.\r\n";
                        break;
                    case 9:
                        reMsg = "PLC Prepared RUNNING.\r\n";
                        break;
                    case 10:
                        reMsg = "PLC Started RUNNING.\r\n";
                        break;
                    case 11:
                        reMsg = "Command NACK.\r\n";
                        break;
                    case 12:
                        reMsg = "PLC is successfully programmed!\r\n";
                        break;
                    case 13:
                        reMsg = "The JKB series does not support PLSY、PWM!\r\n";
                        break;
                    case 15:
                        reMsg = "Please select a COM port!\r\n";
                        break;
                    case 16:
                        reMsg = "Download is open";
                        break;
                    case 17:
                        reMsg = "The Number of Instruction Elements Exceeded";
                        break;
                    case 18:
                        reMsg = "Ready to Download,do not operate……\r\nDownloading data……";
                        break;
                    case 19:
                        reMsg = "The file is Damaged,Please Recomplie";
                        break;
                    case 20:
                        reMsg = "The output must not contain X Element!";
                        break;
                    case 21:
                        reMsg = "Failed to read the Document,Please reselect the Document!";
                        break;
                }
            }
            else if (languagetype == 2)
            {
                // Traditional Chinese uses its own character forms throughout, so editing a text
                // in the Simplified Chinese switch does not update this one.
                switch (mtype)
                {
                    case 0:
                        reMsg = "文件已加載並準備编译.\r\n";
                        break;
                    case 1:
                        reMsg = "無法處理文件中的PLC指令.\r\n";
                        break;
                    case 2:        
                        reMsg = "程序已完成 0% .\r\n";
                        break;
                    case 3: 
                        reMsg = "PLC 準備就緒.\r\n";
                        break;
                    case 4:
                        reMsg = "請回到 步驟1 重新選擇型號!\r\n";
                        break;
                    case 5:
                        reMsg = "請重新從 步驟1 開始!\r\n";
                        break;
                    case 6:
                        reMsg = "PLC 狀態 【運行】.\r\n";

                        break;
                    case 7:
                        reMsg = "PLC 狀態 【停止】.\r\n";

                        break;
                    case 8:
                        reMsg = "PLC 已成功停止.\r\n";
                        break;
                    case 9:
                        reMsg = "PLC 準備運行.\r\n";

                        break;
                    case 10:
                        reMsg = "PLC 開始運行.\r\n";
                        break;
                    case 11:
                        reMsg = "命令 NACK.\r\n";

                        break;
                    case 12:
                        reMsg = "PLC 編程成功!\r\n";

                        break;
                    case 13:
                        reMsg = "JKB系列不支持PLSY、PWM!\r\n";

                        break;
                    case 15:
                        reMsg = "請選擇串口!\r\n";

                        break;
                    case 16:
                        reMsg = "下載器已打開，請勿重複打開";
                        break;
                    case 17:
                        reMsg = "超出指令元件個數";
                        break;
                    case 18:
                        reMsg = "準備下載中，請勿操作……\r\n正在下載數據……";
                        break;
                    case 19:
                        reMsg = "文件受損請重新編譯";
                        break;
                    case 20:
                        reMsg = "輸出端不可包含X元件!";
                        break;
                    case 21:
                        reMsg = "文檔讀取失敗，請重新選擇文檔!";
                        break;
                }
            }
            // When no branch matched, reMsg is still the empty string here, so callers get "" and
            // never null.
            return reMsg;
        }

        /// <summary>
        /// Messages that insert one caller string, msg, either concatenated before or after fixed
        /// text or placed through String.Format. There is no case 2 in any language, so number 2
        /// returns an empty string.
        /// </summary>
        public String MessageLanguage(int languagetype, int mtype, String msg)
        {
            String reMsg = "";
            if (languagetype == 0)
            {
                switch (mtype)
                {
                    case 0:
                        reMsg = "读取程序数据出错：" + msg + "\r\n";
                        break;
                    case 1:
                        reMsg = msg + " 非数值\r\n";
                        break;
                    case 3:
                        // msg is a string, so the :0 format specifier does not round or reformat
                        // it; it is inserted exactly as passed.
                        reMsg = String.Format("程序已完成 {0:0}% .\r\n", msg);
                        break;
                    case 4:
                        reMsg = String.Format("PLC型号 {0}.\r\n", msg);
                        break;
                    case 5:
                        // The Chinese and English texts of message 5 end without CR LF; only the
                        // language 2 text ends with one.
                        reMsg = String.Format("连接型号为 {0} 与 步骤1 选择的型号不同! 如果继续写入，PLC可能无法工作.", msg);
                        break;
                    case 6:
                        reMsg = "打开/写入 串口报错: " + msg + "\r\n";
                        break;
                    case 7:
                        reMsg = "读取PLC型号报错: " + msg + "\r\n";
                        break;
                    case 8:
                        reMsg = msg + " 不支持.\r\n";
                        break;
                    case 9:
                        reMsg = msg + "  Y值只能设置100、177、277、377.\r\n";
                        break;
                    case 10:
                        // msg is joined to the fixed text with no separator, so any spacing has to
                        // come from msg itself.
                        reMsg = msg + "请更新软件，如更新后还无法使用，请联系相关人员！\r\n";
                        break;
                }
            }
            else if (languagetype == 1)
            {
                switch (mtype)
                {
                    case 0:
                        reMsg = "Error reading program data: " + msg + "\r\n";
                        break;
                    case 1:
                        reMsg = msg + " Value Non-numberic\r\n";
                        break;
                    case 3:
                        // With msg "45" this gives "45% program done." followed by CR LF.
                        reMsg = String.Format("{0:0}% program done.\r\n", msg);
                        break;
                    case 4:
                        reMsg = String.Format("PLC model is {0}.\r\n", msg);
                        break;
                    case 5:
                        reMsg = String.Format("The connected {0} is different from model selection at Step 1! The PLC may not work if you proceed to write.", msg);
                        break;
                    case 6:
                        reMsg = "Error opening/writing to serial port: " + msg + "\r\n";
                        break;
                    case 7:
                        reMsg = "Error reading PLC model: " + msg + "\r\n";
                        break;
                    case 8:
                        // Environment.NewLine after the CR LF leaves a blank line after this
                        // English message; the two Chinese versions end with a single CR LF.
                        reMsg = msg + " is not supported.\r\n" + Environment.NewLine;
                        break;
                    case 9:
                        reMsg = msg + "  Y Value Must be Set 100、177、277 or 377.\r\n";
                        break;
                    case 10:
                        reMsg = msg + "Please Update The Software，If it still cannot be used after the update,Please contact the developer！\r\n";
                        break;
                }
            }
            else if (languagetype == 2)
            {
                switch (mtype)
                {
                    case 0:
                        reMsg = "讀取程序數據出錯: " + msg + "\r\n";
                        break;
                    case 1:
                        reMsg = msg + " 非數值\r\n";
                        break;
                    case 3:
                        reMsg = String.Format("程序已完成 {0:0}% .\r\n", msg);
                        break;
                    case 4:
                        reMsg = String.Format("PLC型號 {0}.\r\n", msg);
                        break;
                    case 5:
                        reMsg = String.Format("連接型號為 {0} 與 步驟1 選擇的型號不同! 如果繼續寫入，PLC可能無法工作.\r\n", msg);
                        break;
                    case 6:
                        reMsg = "打開/寫入 串口報錯: " + msg + "\r\n";
                        break;
                    case 7:
                        reMsg = "讀取PLC型號報錯: " + msg + "\r\n";
                        break;
                    case 8:
                        reMsg = msg + " 不支持.\r\n";
                        break;
                    case 9:
                        reMsg = msg + "  Y值只能設置100、177、277、377.\r\n";
                        break;
                    case 10:
                        reMsg = msg + "請更新軟件，如更新軟件後還無法使用，請聯繫相關人員！\r\n";
                        break;
                }
            }
            return reMsg;
        }



        /// <summary>
        /// Messages that place two caller strings. Number 0 puts v1 and v2 after "PLC" separated by
        /// spaces: with v1 "A" and v2 "B" the English text reads "The PLC A B is Error, Please
        /// Check File." followed by CR LF. Number 1 joins v1 directly to the fixed text and puts v2
        /// after it, with no line break at the end.
        /// </summary>
        public String MessageLanguage(int languagetype, int mtype, String v1, String v2)
        {
            String reMsg = "";
            if (languagetype == 0)
            {
                switch (mtype)
                {
                    case 0:
                        reMsg = String.Format("PLC {0} {1} 格式错误, 请检查文档.\r\n", v1, v2);
                        break;
                    case 1:
                        reMsg = v1 + "Y值只能设置 " + v2;
                        break;
                }
            }
            else if (languagetype == 1)
            {
                switch (mtype)
                {
                    case 0:
                        reMsg = String.Format("The PLC {0} {1} is Error, Please Check File.\r\n", v1, v2);
                        break;
                    case 1:
                        reMsg = v1 + "Y value is " + v2;
                        break;
                }
            }
            else if (languagetype == 2)
            {
                switch (mtype)
                {
                    case 0:
                        reMsg = String.Format("PLC {0} {1} 格式錯誤, 請檢查文檔.\r\n", v1, v2);
                        break;
                    case 1:
                        reMsg = v1 + "Y值是能設置 " + v2;
                        break;
                }
            }
            return reMsg;
        }

        /// <summary>
        /// Messages built from a count n, a limit range and two strings. In number 0, {1}{2} writes
        /// v2 immediately followed by n, and {1} is used a second time before the limit: with v1
        /// "MOV", v2 "D", n 8000 and range 8000 the English text is "[ MOV   D8000 ] value out of
        /// range 0 &lt; D &lt; 8000, Please Check File." plus CR LF.
        /// </summary>
        public String MessageLanguage(int languagetype, int mtype, int n, int range, String v1, String v2)
        {
            String reMsg = "";
            if (languagetype == 0)
            {
                switch (mtype)
                {
                    case 0:
                        reMsg = String.Format("[ {0}   {1}{2} ]值超出范围 0 < {1} < {3} , 请检查文件.\r\n", v1, v2, n, range);
                        break;
                    case 1:
                        // Placeholder {2} comes before {1}, so n is printed before v2; in English,
                        // v1 "PLSY", v2 "Y" and n 2 give "PLSY instruction operand 2 can use
                        // elements Y". No CR LF is added.
                        reMsg = String.Format("{0} 指令第 {2} 位可使用元件为 {1}", v1, v2, n);
                        break;
                }
            }
            else if (languagetype == 1)
            {
                switch (mtype)
                {
                    case 0:
                        reMsg = String.Format("[ {0}   {1}{2} ] value out of range 0 < {1} < {3}, Please Check File.\r\n", v1, v2, n, range);
                        break;
                    case 1:
                        reMsg = String.Format("{0} instruction operand {2} can use elements {1}", v1, v2, n);
                        break;
                }
            }
            else if (languagetype == 2)
            {
                switch (mtype)
                {
                    case 0:
                        reMsg = String.Format("[ {0}   {1}{2} ]值超出範圍 0 < {1} < {3} , 請檢查文件.\r\n", v1, v2, n, range);
                        break;
                    case 1:
                        reMsg = String.Format("{0} 指令第 {2} 位可使用元件為 {1}", v1, v2, n);
                        break;
                }
            }

            return reMsg;
        }

        /// <summary>
        /// The line number is i + 1, so i is a zero-based source line index; instruction holds that
        /// line's tokens and is joined with tabs.
        /// </summary>
        public String MessageLanguage(int languagetype, int mtype, int i, String[] instruction)
        {
            // Separate ifs stand in for a switch: only message 0 exists, and any other language or
            // number leaves the empty string. In English, i 4 and tokens {"OUT", "Y400"} give
            // "LINE5: OUT", a tab, "Y400 is out of octal range." then CR LF and
            // Environment.NewLine, so a blank line follows. A null instruction array makes
            // String.Join throw ArgumentNullException.
            String reMsg = "";

            if (languagetype == 0 && mtype == 0)
                reMsg = (i + 1).ToString() + "行: " + String.Join("\t", instruction) + " 超出八进制范围.\r\n" + Environment.NewLine;
            if (languagetype == 1 && mtype == 0)
                reMsg = "LINE" + (i + 1).ToString() + ": " + String.Join("\t", instruction) + " is out of octal range.\r\n" + Environment.NewLine;
            if (languagetype == 2 && mtype == 0)
                reMsg = (i + 1).ToString() + "行: " + String.Join("\t", instruction) + " 超出八進制範圍.\r\n" + Environment.NewLine;

            return reMsg;
        }

        /// <summary>
        /// Messages about one source line that also carry v1 and v2, with the same line prefix as
        /// the overload above. Number 0 reports a range from v1 to v2: in English, i 0, tokens
        /// {"LD", "X10"}, v1 "0" and v2 "7" give "LINE1: LD", a tab, "X10 is not within 0 - 7." and
        /// CR LF. Numbers 1 and 2 ignore v2 and put v1 on a line of its own.
        /// </summary>
        public String MessageLanguage(int languagetype, int mtype, int i, String[] instruction, String v1, String v2)
        {
            String reMsg = "";
            if (languagetype == 0)
            {
                switch (mtype)
                {
                    case 0:
                        reMsg = (i + 1).ToString() + "行: " + String.Join("\t", instruction) + " 不在 " + v1 + " - " + v2 + "范围内.\r\n";
                        break;
                    case 1:
                        // Environment.NewLine, not a literal CR LF, moves v1 to its own line, so
                        // this break follows the platform's newline.
                        reMsg = (i + 1).ToString() + "行: " + String.Join("\t", instruction) + Environment.NewLine + v1 + " 值非数值\r\n";
                        break;
                    case 2:
                        reMsg = (i + 1).ToString() + "行: " + String.Join("\t", instruction) + Environment.NewLine + v1 + " 数据有误\r\n";
                        break;
                }

            }
            else if (languagetype == 1)
            {
                switch (mtype)
                {
                    case 0:
                        // The English texts put "LINE" before the number; the Chinese texts put
                        // the number first with a fixed suffix after it.
                        reMsg = "LINE" + (i + 1).ToString() + ": " + String.Join("\t", instruction) + " is not within " + v1 + " - " + v2 + ".\r\n";
                        break;
                    case 1:
                        reMsg = "LINE" + (i + 1).ToString() + ": " + String.Join("\t", instruction) + Environment.NewLine + v1 + " Value is Non-numeric\r\n";
                        break;
                    case 2:
                        reMsg = "LINE" + (i + 1).ToString() + ": " + String.Join("\t", instruction) + Environment.NewLine + v1 + " Error in data\r\n";
                        break;
                }
            }
            else if (languagetype == 2)
            {
                switch (mtype)
                {
                    case 0:
                        reMsg = (i + 1).ToString() + "行: " + String.Join("\t", instruction) + " 不在 " + v1 + " - " + v2 + "範圍內.\r\n";
                        break;
                    case 1:
                        reMsg = (i + 1).ToString() + "行: " + String.Join("\t", instruction) + Environment.NewLine + v1 + " 值非數值\r\n";
                        break;
                    case 2:
                        reMsg = (i + 1).ToString() + "行: " + String.Join("\t", instruction) + Environment.NewLine + v1 + " 數據有誤\r\n";
                        break;
                }
            }

            return reMsg;
        }
    }
}
