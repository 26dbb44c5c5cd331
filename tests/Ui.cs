using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace JKPLC_Programmer.Tests
{
    /// <summary>
    /// Runs the forms of the tests on one thread with its own message loop, as Program.Main does,
    /// and closes every message box the jobs show, from any thread, keeping its text in Boxes.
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
                Form[] open;
                try
                {
                    open = new Form[Application.OpenForms.Count];
                    ((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (Form form in open)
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
