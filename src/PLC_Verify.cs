using System;
using System.Windows.Forms;

namespace JKPLC_Programmer
{
    class PLC_Verify
    {
        /// <summary>
        /// Reads the stored verification value.
        /// </summary>
        public string CheckVerifyFile(string path)
        {
            // A missing file throws from FileMode.Open, and the exception is not caught here.
            System.IO.StreamReader sr = new System.IO.StreamReader(new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read));
            string text = sr.ReadToEnd();
            sr.Dispose();
            sr.Close();
            return text;
        }

        /// <summary>
        /// Stores the current time as the verification value.
        /// </summary>
        public void SetVerifyValue(string path)
        {
            // Create truncates any existing file, so only the latest time is kept. The time is
            // written in the current culture's format and parsed back the same way, so both calls
            // must run under the same culture.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write));
            sw.Write(DateTime.Now);
            sw.Dispose();
            sw.Close();
        }

        /// <summary>
        /// Checks that the stored time is no more than 31 days old.
        /// </summary>
        public bool AppProgram_verify(string v_content)
        {
            try
            {
                // A null string converts to DateTime.MinValue and fails the age check. An empty or
                // unparsable string throws and lands in the catch.
                DateTime dt_v_content = Convert.ToDateTime(v_content);
                TimeSpan ts = (DateTime.Now - dt_v_content);
                // Exactly 31 days still passes, but 31 days and one second does not.
                if (ts.TotalDays > 31)
                {
                    return false;
                }
                else
                {
                    return true;
                }

            }
            catch (Exception er)
            {
                MessageBox.Show(er.ToString());
                return false;
            }
        }
    }
}
