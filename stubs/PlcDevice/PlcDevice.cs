using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace JKPLC_Programmer.Stubs
{
    /// <summary>
    /// Stand-in for the PLC on the serial line: a device on a pseudo-terminal whose slave side is
    /// linked at a port path (default /dev/ttyUSB0), so the program lists and opens it as a serial
    /// port. It speaks the frames the program sends: STX, ASCII body, ETX, two hex digits of the
    /// sum of the bytes after STX up to and including ETX. It ACKs every ENQ, answers the model
    /// read (0E2A) with its model word and program-area reads (E01 from 805C) from its memory,
    /// stores every E11 write, and answers no other read. After E7760E, which ends the write start
    /// sequence, it stays silent until B closes the download; outside a download it ACKs each E11,
    /// E8760E and B. A frame whose sum is wrong is dropped. It answers at the pace of the
    /// program's 19200-baud line.
    /// </summary>
    public class PlcDevice
    {
        const byte STX = 0x02, ETX = 0x03, ENQ = 0x05, ACK = 0x06;
        const int O_RDWR = 2, O_NOCTTY = 0x100;

        [DllImport("libc", SetLastError = true)]
        static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)]
        static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)]
        static extern int unlockpt(int fd);
        [DllImport("libc")]
        static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)]
        static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)]
        static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)]
        static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)]
        static extern int symlink(string target, string link);
        [DllImport("libc")]
        static extern int unlink(string path);

        private readonly string model;
        private readonly byte[] memory = new byte[0x10000];
        private bool downloading;
        private int master;

        /// <param name="model">The four characters of the model word, such as B042 (JKB-16R).</param>
        public PlcDevice(string model)
        {
            this.model = model;
        }

        /// <summary>
        /// Opens the pseudo-terminal, links its slave side at link and answers on a background
        /// thread from then on.
        /// </summary>
        public void Start(string link)
        {
            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
            {
                throw new InvalidOperationException("No pseudo-terminal: error " + Marshal.GetLastWin32Error());
            }
            string slave = Marshal.PtrToStringAnsi(ptsname(master));
            // Kept open so that reading the master side does not fail while the program has
            // the port closed.
            open(slave, O_RDWR | O_NOCTTY);
            unlink(link);
            if (symlink(slave, link) != 0)
            {
                throw new InvalidOperationException("Cannot link " + link + ": error " + Marshal.GetLastWin32Error());
            }
            new Thread(Listen) { IsBackground = true }.Start();
        }

        /// <summary>The memory from address on, count bytes, as two hex digits a byte.</summary>
        public string Read(int address, int count)
        {
            lock (memory)
            {
                var text = new StringBuilder();
                for (int i = 0; i < count; i++)
                {
                    text.AppendFormat("{0:X2}", memory[address + i]);
                }
                return text.ToString();
            }
        }

        private void Listen()
        {
            byte[] buffer = new byte[4096];
            List<byte> frame = null;
            int etx = -1;
            while (true)
            {
                int n = (int)read(master, buffer, (IntPtr)buffer.Length);
                if (n <= 0)
                {
                    Thread.Sleep(50);
                    continue;
                }
                for (int i = 0; i < n; i++)
                {
                    byte b = buffer[i];
                    if (frame == null)
                    {
                        if (b == ENQ)
                        {
                            Send(new[] { ACK });
                        }
                        else if (b == STX)
                        {
                            frame = new List<byte>();
                        }
                        continue;
                    }
                    frame.Add(b);
                    if (etx < 0 && b == ETX)
                    {
                        etx = frame.Count - 1;
                    }
                    if (etx >= 0 && frame.Count == etx + 3)
                    {
                        string sum = Encoding.ASCII.GetString(frame.ToArray(), etx + 1, 2);
                        if (sum == Sum(frame.GetRange(0, etx + 1)))
                        {
                            Handle(Encoding.ASCII.GetString(frame.ToArray(), 0, etx));
                        }
                        frame = null;
                        etx = -1;
                    }
                }
            }
        }

        private void Handle(string body)
        {
            if (body.StartsWith("0") && body.Length == 7)
            {
                // A read: "0", address, count. Only the model word is answered.
                if (body.Substring(1, 4) == "0E2A")
                {
                    Reply(model);
                }
            }
            else if (body.StartsWith("E01") && body.Length == 9)
            {
                int address = Convert.ToInt32(body.Substring(3, 4), 16);
                if (address >= 0x805C)
                {
                    Reply(Read(address, Convert.ToInt32(body.Substring(7, 2), 16)));
                }
            }
            else if (body.StartsWith("E11") && body.Length >= 9)
            {
                int address = Convert.ToInt32(body.Substring(3, 4), 16);
                int count = Convert.ToInt32(body.Substring(7, 2), 16);
                lock (memory)
                {
                    for (int i = 0; i < count && 9 + 2 * i + 2 <= body.Length; i++)
                    {
                        memory[address + i] = Convert.ToByte(body.Substring(9 + 2 * i, 2), 16);
                    }
                }
                Acknowledge();
            }
            else if (body == "E7760E")
            {
                downloading = true;
            }
            else if (body == "E8760E")
            {
                Acknowledge();
            }
            else if (body == "B")
            {
                Acknowledge();
                downloading = false;
            }
        }

        private void Acknowledge()
        {
            if (!downloading)
            {
                Send(new[] { ACK });
            }
        }

        private void Reply(string text)
        {
            var bytes = new List<byte>(Encoding.ASCII.GetBytes(text));
            bytes.Add(ETX);
            string sum = Sum(bytes);
            bytes.Insert(0, STX);
            bytes.AddRange(Encoding.ASCII.GetBytes(sum));
            Send(bytes.ToArray());
        }

        private static string Sum(List<byte> bytes)
        {
            int sum = 0;
            foreach (byte b in bytes)
            {
                sum += b;
            }
            return string.Format("{0:X2}", sum & 0xFF);
        }

        /// <summary>
        /// Writes at about the pace of the program's 19200-baud line, 16 characters of ten bits
        /// each 8 ms, so a long reply reaches the program over more than one read, as a PLC's does.
        /// </summary>
        private void Send(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i += 16)
            {
                byte[] piece = new byte[Math.Min(16, bytes.Length - i)];
                Array.Copy(bytes, i, piece, 0, piece.Length);
                write(master, piece, (IntPtr)piece.Length);
                Thread.Sleep(8);
            }
        }

        /// <summary>Arguments: the model word (default B042) and the port path (default /dev/ttyUSB0).</summary>
        static void Main(string[] args)
        {
            string link = args.Length > 1 ? args[1] : "/dev/ttyUSB0";
            new PlcDevice(args.Length > 0 ? args[0] : "B042").Start(link);
            Console.WriteLine("PLC stand-in on " + link);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
