using JKPLC_Programmer.Stubs;

namespace JKPLC_Programmer.Tests
{
    /// <summary>
    /// The stand-ins joined as stubs/start joins them: the PLC stand-in (a JKB-16R) on the port
    /// Port and the serial-events host. The pseudo-terminal library is preloaded by the test
    /// command.
    /// </summary>
    static class Stand
    {
        public const string Port = "/dev/ttyUSB7";
        static PlcDevice device;

        /// <summary>Steps 1 and 2 with the PLC stand-in running: the model, then the program.</summary>
        public static Form1 Open(string model, params string[] program)
        {
            Device();
            Form1 form = Ui.Open(model);
            Xunit.Assert.True(Ui.Load(form, program));
            Ui.TakeBoxes();
            return form;
        }

        /// <summary>Step 3: picks the stand-in's port.</summary>
        public static void ChoosePort(Form1 form)
        {
            Ui.Run(() => Ui.Field<System.Windows.Forms.ComboBox>(form, "cmbComPort").SelectedItem = Port);
        }

        public static PlcDevice Device()
        {
            lock (typeof(Stand))
            {
                if (device == null)
                {
                    device = new PlcDevice("B042");
                    device.Start(Port);
                    SerialHost.StartEvents();
                }
                return device;
            }
        }
    }
}
