/*
 * Starts the Windows Forms application on an STA thread. It first hooks two global exception
 * handlers and then runs Form1, passing the command-line arguments through, until that form
 * closes. Both handlers only show the exception details in a MessageBox.
 */
using System;
using System.Windows.Forms;

namespace JKPLC_Programmer
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Both handlers are attached before Application.Run, so exceptions thrown while Form1
            // is built are also caught.
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1( args ));
        }
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception error = e.ExceptionObject as Exception;
           
            // IsTerminating shows whether the runtime will end the process once this handler
            // returns.
            MessageBox.Show($"Error：{error.GetType()}\r\nError Message：{error.Message}\r\nError Stacks：{error.StackTrace}\r\nCLR Exit：{e.IsTerminating}");
        }
        /// <summary>
        /// Raised for exceptions left unhandled on the UI thread's message loop. After the message
        /// box, the application keeps running.
        /// </summary>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            var error = e.Exception;
            MessageBox.Show($"Error：{error.GetType()}\r\nError Message：{error.Message}\r\nError Stacks：{error.StackTrace}");          
        }
    }
}
