/*
 * Exercises the RTX wrappers for shared and mapped memory, event and mutex wait handles, a
 * periodic timer, process start and kill, and PCI slot packing. Named objects get a fresh unique
 * name each time, so tests cannot open one another's objects. Tests that use wait handles run
 * inside OnOwnThread.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using RTX.Diagnostics;
using RTX.IO;
using RTX.Threading;
using Xunit;

namespace EVRELIO.Tests
{
    // The RTX classes run against the stand-in native library (stubs/rtx) copied beside them.
    public class RtxTests
    {
        /// <summary>
        /// Guid format N gives 32 hex digits with no dashes, so each call yields a name not used
        /// before.
        /// </summary>
        static string NewName() { return "RtxTests." + Guid.NewGuid().ToString("N"); }

        // RTX objects refuse thread-pool threads, so each test body runs on its own thread.
        static void OnOwnThread(Action body)
        {
            Exception error = null;
            // The body runs on a thread created with new Thread, not one from the pool. Any
            // exception is caught so it can be raised again on the test thread.
            var thread = new Thread(() => { try { body(); } catch (Exception e) { error = e; } });
            thread.Start();
            thread.Join();
            // The thread's exception is wrapped and rethrown here, so xUnit reports it as this
            // test's failure.
            if (error != null) throw new Exception("RTX test body failed", error);
        }

        [Fact]
        public void SharedMemoryWrittenUnderANameIsReadThroughThatName()
        {
            string name = NewName();
            using (var created = new RTSharedMemory(32, name))
            using (var opened = RTSharedMemory.OpenExisting(name))
            {
                byte[] data = Encoding.ASCII.GetBytes("round trip");
                // The write starts at offset 4 of the 32-byte block, and the read through the
                // second handle seeks to the same offset.
                created.Position = 4;
                created.Write(data, 0, data.Length);

                byte[] back = new byte[data.Length];
                opened.Seek(4, SeekOrigin.Begin);
                opened.Read(back, 0, back.Length);

                Assert.Equal("round trip", Encoding.ASCII.GetString(back));

                // Seeking 2 before the end of 32 bytes gives position 30, so the read returns 2
                // bytes; the next read, at the end, returns 0.
                created.Seek(-2, SeekOrigin.End);
                Assert.Equal(2, created.Read(back, 0, back.Length));
                Assert.Equal(0, created.Read(back, 0, back.Length));
            }
        }

        [Fact]
        public void MappedMemoryWrittenAtAPhysicalAddressIsReadThroughAnotherMapping()
        {
            // Both objects map the same physical address and length, so bytes written through
            // first are visible through second.
            using (var first = new RTMappedMemory(0x100000, 64, MemoryCachingType.NonCached))
            using (var second = new RTMappedMemory(0x100000, 64, MemoryCachingType.NonCached))
            {
                byte[] data = Encoding.ASCII.GetBytes("physical");
                first.Position = 8;
                first.Write(data, 0, data.Length);

                byte[] back = new byte[data.Length];
                second.Seek(8, SeekOrigin.Begin);
                Assert.Equal(data.Length, second.Read(back, 0, back.Length));

                Assert.Equal("physical", Encoding.ASCII.GetString(back));
            }
        }

        [Fact]
        public void WaitAllTimesOutUntilEveryEventIsSet()
        {
            OnOwnThread(() =>
            {
                using (var set = new RTEventWaitHandle(true, EventResetMode.ManualReset))
                using (var unset = new RTEventWaitHandle(false, EventResetMode.ManualReset))
                {
                    var both = new[] { set.SafeWaitHandle, unset.SafeWaitHandle };
                    // With one of the two events unset, waiting for all of them times out after 20
                    // ms.
                    Assert.False(RTWaitHandle.WaitAll(both, 20, false));

                    Assert.True(unset.Set());
                    Assert.True(RTWaitHandle.WaitAll(both, 20, false));
                }
            });
        }

        [Fact]
        public void EventWakesItsWaiterResetsItselfAndTimesOut()
        {
            OnOwnThread(() =>
            {
                string name = NewName();
                bool createdNew, secondNew;
                // Creating an event with the same name a second time opens the existing event, so
                // createdNew is true only for the first.
                using (var ev = new RTEventWaitHandle(false, EventResetMode.AutoReset, name, out createdNew))
                using (var again = new RTEventWaitHandle(false, EventResetMode.AutoReset, name, out secondNew))
                using (var opened = RTEventWaitHandle.OpenExisting(name))
                {
                    Assert.True(createdNew);
                    Assert.False(secondNew);
                    // The event starts unset, so a 20 ms wait fails.
                    Assert.False(ev.WaitOne(20));

                    bool woken = false;
                    var waiter = new Thread(() => woken = opened.WaitOne(5000));
                    waiter.Start();
                    // Gives the waiter time to block before the event is set.
                    Thread.Sleep(20);
                    Assert.True(again.Set());
                    waiter.Join();

                    Assert.True(woken);
                    // The wake reset the auto-reset event, so it is unset again.
                    Assert.False(ev.WaitOne(20));
                }
                // After all three handles are disposed, no object with this name remains to open.
                Assert.Throws<WaitHandleCannotBeOpenedException>(() => RTEventWaitHandle.OpenExisting(name));
            });
        }

        [Fact]
        public void MutexIsHeldByItsOwnerUntilReleased()
        {
            OnOwnThread(() =>
            {
                string name = NewName();
                using (var mutex = new RTMutex(true, name))
                using (var other = RTMutex.OpenExisting(name))
                {
                    // Each flag starts at the opposite of its expected result, so the asserts fail
                    // if the thread never runs.
                    bool takenWhileOwned = true, released = true, takenAfter = false;
                    var gate = new AutoResetEvent(false);
                    var done = new AutoResetEvent(false);
                    var thread = new Thread(() =>
                    {
                        // The mutex is created owned by the test thread, so this wait from another
                        // thread times out.
                        takenWhileOwned = other.WaitOne(20);
                        // Releasing a mutex the thread does not own throws ApplicationException,
                        // which clears released.
                        try { other.ReleaseMutex(); } catch (ApplicationException) { released = false; }
                        done.Set();
                        gate.WaitOne();
                        takenAfter = other.WaitOne(5000);
                        other.ReleaseMutex();
                        done.Set();
                    });
                    thread.Start();
                    // The test thread waits here until the other thread's first attempts are done.
                    done.WaitOne();
                    // The owner's wait succeeds at once and raises its hold count to two. Both
                    // holds must be released before another thread can take the mutex.
                    Assert.True(mutex.WaitOne(0)); // recursive for its owner
                    mutex.ReleaseMutex();
                    mutex.ReleaseMutex();
                    // Lets the other thread try again, now that the mutex is free.
                    gate.Set();
                    done.WaitOne();
                    thread.Join();

                    Assert.False(takenWhileOwned);
                    Assert.False(released);
                    Assert.True(takenAfter);
                }
            });
        }

        [Fact]
        public void PeriodicTimerCallsBackWithItsContextUntilStopped()
        {
            int calls = 0;
            object seen = null;
            var context = new object();
            var third = new ManualResetEvent(false);
            // The callback keeps the last state it was handed and sets third when the count
            // reaches 3. Interlocked keeps the count exact across callback threads.
            using (var timer = new RTTimer(Clock.System, state => { seen = state; if (Interlocked.Increment(ref calls) == 3) third.Set(); },
                                           context, 20000, 20000))
            {
                Assert.True(third.WaitOne(5000));
                // Passing -1 for both times stops the timer.
                Assert.True(timer.Change(-1, -1));
                Thread.Sleep(20); // lets a callback already under way finish
                // Volatile.Read gets the count the callback thread last wrote. An equal count 30
                // ms later shows no callback came after the stop.
                int stopped = Volatile.Read(ref calls);
                Thread.Sleep(30);
                Assert.Equal(stopped, Volatile.Read(ref calls));
            }
            Assert.Same(context, seen);
        }

        [Fact]
        public void ProcessRunsToItsExitCodeOrIsKilled()
        {
            string script = Path.Combine(Path.GetTempPath(), NewName() + ".rtss");
            // The script exits with its first argument, or, when that argument is wait, replaces
            // itself with a 30-second sleep.
            File.WriteAllText(script, "[ \"$1\" = wait ] && exec sleep 30\nexit $1\n");
            try
            {
                using (RTProcess process = RTProcess.Start(script, "3"))
                {
                    Assert.True(process.WaitForExit(5000));
                    Assert.Equal(3, process.ExitCode);
                }
                using (RTProcess process = RTProcess.Start(script, "wait"))
                {
                    // The sleeping process has not exited after 20 ms, so Kill is what ends it.
                    Assert.False(process.WaitForExit(20));
                    process.Kill();
                    Assert.True(process.WaitForExit(5000));
                }
                // Starting a path with the .exe extension is refused with ArgumentException.
                Assert.Throws<ArgumentException>(() => RTProcess.Start(Path.ChangeExtension(script, ".exe")));
            }
            finally
            {
                // Runs whether or not an assert failed, so the script never stays in the temp
                // folder.
                File.Delete(script);
            }
        }

        [Fact]
        public void PciSlotsOfDifferentDeviceAndFunctionDiffer()
        {
            Assert.NotEqual(new RTPCISlot(8, 0).AsInt(), new RTPCISlot(0, 1).AsInt());
            // Device 31 fills the low 5 bits and function 7 is shifted up 5, giving 31 | 224 =
            // 255. That is why slot (8,0), packed as 8, differs from (0,1), packed as 32.
            Assert.Equal(31 | 7 << 5, new RTPCISlot(31, 7).AsInt());
        }
    }
}
