/*
 * Sends fixed command frames to a device over a serial port. Each private method stores a step
 * number in CmdStep, opens the port if it is closed, and writes its whole byte array in one call.
 * Failures to open or write are caught and shown in a message box rather than thrown.
 */
using System;
using System.Windows.Forms;

namespace JKPLC_Programmer
{
    internal class CommonTEST
    {
        /// <summary>
        /// Set to 1 by both model commands, 2 by the status command and 3 by the stop command. It
        /// is assigned before the port is touched, so it changes even when sending fails.
        /// </summary>
        private int CmdStep;

        private System.IO.Ports.SerialPort serialPort1;

        
        MulitLanguage mulit = new MulitLanguage();
        MulitMessageLang mulitMsg = new MulitMessageLang();
        int languageS;



        private void cmdModel()
        {
            byte[] command = new byte[] { 2, 48, 48, 69, 48, 50, 48, 50, 3, 54, 67 };
            CmdStep = 1;
            try
            {
                if (!serialPort1.IsOpen)
                {
                    serialPort1.Open();
                }
                serialPort1.Write(command, 0, command.Length);
            }
            catch (Exception ex)
            {
                // The error text comes from MessageLanguage and depends on languageS, unlike the
                // fixed English messages in cmdStatus and cmdStop.
                MessageBox.Show(mulitMsg.MessageLanguage(languageS, 7, ex.Message));
            }
        }

        private void cmdModel2()
        {
            // Same length as the frame in cmdModel, differing only in a few bytes, and it sets the
            // same step value.
            byte[] command = new byte[] { 2, 48, 48, 69, 67, 65, 48, 50, 3, 56, 69 };
            CmdStep = 1;
            try
            {
                if (!serialPort1.IsOpen)
                {
                    serialPort1.Open();
                }
                serialPort1.Write(command, 0, command.Length);
            }
            catch (Exception ex)
            {
                MessageBox.Show(mulitMsg.MessageLanguage(languageS, 7, ex.Message));
            }
        }

        private void cmdStatus()
        {
            byte[] command = new byte[] { 2, 69, 48, 48, 48, 49, 67, 48, 48, 49, 3, 68, 68 };
            CmdStep = 2;
            try
            {
                if (!serialPort1.IsOpen)
                {
                    serialPort1.Open();
                }
                serialPort1.Write(command, 0, command.Length);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error reading status: " + ex.Message);
            }
        }

        private void cmdStop()
        {
            byte[] command = new byte[] { 2, 69, 55, 50, 53, 48, 69, 3, 53, 66 };
            CmdStep = 3;
            try
            {
                if (!serialPort1.IsOpen)
                {
                    serialPort1.Open();
                }
                serialPort1.Write(command, 0, command.Length);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error stoping: " + ex.Message);
            }
        }
    }
}
