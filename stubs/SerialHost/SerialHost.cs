using System;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace JKPLC_Programmer.Stubs
{
    /// <summary>
    /// Stand-in for the part of Windows' serial support that Mono lacks: Mono's SerialPort never
    /// raises DataReceived. This launcher watches the SerialPort fields of the open forms and
    /// raises DataReceived whenever bytes wait, one call at a time, as .NET Framework does on
    /// Windows. Otherwise it only runs the program's own entry point with the user's arguments.
    /// </summary>
    public static class SerialHost
    {
        private static Thread watcher;

        [STAThread]
        static void Main(string[] args)
        {
            StartEvents();
            typeof(Form1).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        /// <summary>Starts the watching thread once.</summary>
        public static void StartEvents()
        {
            lock (typeof(SerialHost))
            {
                if (watcher == null)
                {
                    watcher = new Thread(Watch) { IsBackground = true };
                    watcher.Start();
                }
            }
        }

        /// <summary>A copy of Application.OpenForms, taken from any thread; empty when it changed meanwhile.</summary>
        public static Form[] OpenForms()
        {
            try
            {
                var forms = new Form[Application.OpenForms.Count];
                ((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
                return forms;
            }
            catch (Exception)
            {
                return new Form[0];
            }
        }

        private static void Watch()
        {
            // Internal members of Mono's System.dll, picked by their parameter types.
            MethodInfo raise = typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.NonPublic | BindingFlags.Instance,
                null, new[] { typeof(SerialDataReceivedEventArgs) }, null);
            ConstructorInfo args = typeof(SerialDataReceivedEventArgs).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance,
                null, new[] { typeof(SerialData) }, null);
            while (true)
            {
                Thread.Sleep(20);
                foreach (Form form in OpenForms())
                {
                    foreach (FieldInfo field in form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance))
                    {
                        var port = field.GetValue(form) as SerialPort;
                        try
                        {
                            if (port == null || !port.IsOpen || port.BytesToRead == 0)
                            {
                                continue;
                            }
                            raise.Invoke(port, new[] { args.Invoke(new object[] { SerialData.Chars }) });
                        }
                        catch (Exception ex)
                        {
                            Console.Error.WriteLine(ex.InnerException ?? ex);
                        }
                    }
                }
            }
        }
    }
}
