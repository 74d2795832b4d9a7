// Example: named shared memory, an event between two threads, a periodic timer and a process,
// all through the RTX library.
using System;
using System.IO;
using System.Text;
using System.Threading;
using RTX.Diagnostics;
using RTX.IO;
using RTX.Threading;

namespace RtxExample
{
    internal static class Program
    {
        private static int Main()
        {
            // A fresh GUID in the name keeps this run's shared memory and event apart from any
            // other object of the same name.
            string name = "RtxExample." + Guid.NewGuid().ToString("N");

            using (var created = new RTSharedMemory(64, name))
            using (var opened = RTSharedMemory.OpenExisting(name))
            {
                byte[] text = Encoding.ASCII.GetBytes("hello shared memory");
                created.Write(text, 0, text.Length);
                byte[] back = new byte[text.Length];
                // Reading at offset 0 through the second handle returns the 19 bytes written
                // through the first.
                opened.Read(back, 0, back.Length);
                Console.WriteLine("Shared memory '{0}' read back by name: {1}", name, Encoding.ASCII.GetString(back));
            }

            using (var ready = new RTEventWaitHandle(false, EventResetMode.AutoReset, name + ".event"))
            {
                bool seen = false;
                var waiter = new Thread(() => seen = ready.WaitOne(2000));
                waiter.Start();
                // Set can run before the waiter reaches WaitOne; an auto-reset event keeps the
                // signal until one wait takes it.
                ready.Set();
                // Join makes the thread's write to seen finish before it is printed.
                waiter.Join();
                Console.WriteLine("Event seen by the waiting thread: {0}", seen);
            }

            // Interlocked keeps the count exact if callbacks overlap; only the fifth tick sets
            // done, and later ticks pass 5 and leave it alone.
            int ticks = 0;
            using (var done = new RTEventWaitHandle(false, EventResetMode.ManualReset))
            using (var timer = new RTTimer(Clock.System, state => { if (Interlocked.Increment(ref ticks) == 5) done.Set(); },
                                           null, 100000, 100000)) // 10 ms in 100 ns ticks
            {
                // WaitOne returns false when five ticks have not come within 2000 ms.
                Console.WriteLine("Periodic timer fired 5 times: {0}", done.WaitOne(2000));
            }

            string script = Path.Combine(Path.GetTempPath(), name + ".rtss");
            File.WriteAllText(script, "echo \"process says: $*\"\nexit 7\n");
            using (RTProcess process = RTProcess.Start(script, "one two"))
            {
                // WaitForExit returns false after 5000 ms; the script ends with exit 7, so a
                // finished run prints code 7.
                bool exited = process.WaitForExit(5000);
                Console.WriteLine("Process {0} exited: {1}, exit code {2}", process.Id, exited, process.ExitCode);
            }
            File.Delete(script);
            return 0;
        }
    }
}
