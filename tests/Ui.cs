using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace JKPLC_Programmer.Tests
{
    /// <summary>
    /// Runs the forms of the tests on one thread with its own message loop, as Program.Main does,
    /// and closes every message box the jobs show, from any thread, keeping its text for TakeBoxes.
    /// </summary>
    static class Ui
    {
        static Control marshal;
        static readonly List<string> boxes = new List<string>();

        static void Start()
        {
            var ready = new ManualResetEvent(false);
            var ui = new Thread(() =>
            {
                marshal = new Control();
                marshal.CreateControl();
                ready.Set();
                Application.Run();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            ready.WaitOne();
            new Thread(CloseBoxes) { IsBackground = true }.Start();
        }

        public static void Run(Action action)
        {
            Run<object>(() => { action(); return null; });
        }

        public static T Run<T>(Func<T> func)
        {
            // Started here, not in a static constructor: the UI thread reads this class's fields,
            // and would wait for a static constructor that waits for it.
            lock (boxes)
            {
                if (marshal == null)
                {
                    Start();
                }
            }
            return (T)marshal.Invoke(func);
        }

        /// <summary>Texts of the message boxes closed since the last call.</summary>
        public static List<string> TakeBoxes()
        {
            lock (boxes)
            {
                var taken = new List<string>(boxes);
                boxes.Clear();
                return taken;
            }
        }

        /// <summary>Waits for message boxes and returns their texts.</summary>
        public static List<string> WaitForBox(int seconds)
        {
            List<string> taken = null;
            Xunit.Assert.True(WaitFor(() => (taken = TakeBoxes()).Count > 0, seconds));
            return taken;
        }

        public static string Status(Form1 form)
        {
            return Run(() => Field<TextBox>(form, "txtStatus").Text);
        }

        /// <summary>Waits until the condition, read on the UI thread, holds.</summary>
        public static bool WaitFor(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                if (Run(condition))
                {
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>
        /// Shows an English Form1 and picks the model in step 1, as a user does.
        /// </summary>
        public static Form1 Open(string model)
        {
            return Run(() =>
            {
                var form = new Form1(new[] { "1" });
                form.Show();
                Field<ComboBox>(form, "cmbModel").SelectedItem = model;
                return form;
            });
        }

        /// <summary>
        /// Step 2 as btnBrowse_Click runs it once its dialog has given the file: the lines go to a
        /// .plc file, which is checked and, when it passes, converted. Returns the check's result.
        /// </summary>
        public static bool Load(Form1 form, params string[] lines)
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".plc");
            System.IO.File.WriteAllLines(path, lines);
            return Run(() =>
            {
                Field<TextBox>(form, "txtFilePath").Text = path;
                bool passed = (bool)Call(form, "checkInstrSupport");
                if (passed)
                {
                    Call(form, "ConvertFile");
                }
                return passed;
            });
        }

        public static void Close(Form1 form)
        {
            Run(() => form.Dispose());
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        static void CloseBoxes()
        {
            FieldInfo text = null;
            while (true)
            {
                Thread.Sleep(100);
                foreach (Form form in Stubs.SerialHost.OpenForms())
                {
                    if (form == null || form.GetType().Name != "MessageBoxForm" || !form.Visible)
                    {
                        continue;
                    }
                    text = text ?? form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    lock (boxes)
                    {
                        boxes.Add((string)text.GetValue(form));
                    }
                    form.Invoke(new Action(form.Close));
                }
            }
        }
    }
}
