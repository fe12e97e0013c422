// Part of the screen (stand-in for the Android renderers): runs the screen loop on a thread of
// its own and lets a test type commands and read what the screen printed for each. One session
// at a time per process (Xamarin.Forms keeps one current application).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Threading;

namespace Xamarin.Forms.Platform.Android
{
    public sealed class ScreenSession : IDisposable
    {
        readonly Input m_Input = new Input();
        readonly StringBuilder m_Output = new StringBuilder();
        readonly Thread m_Thread;
        int m_ExitCode = -1;

        ScreenSession(Action startup)
        {
            var writer = TextWriter.Synchronized(new StringWriter(m_Output));
            m_Thread = new Thread(() => m_ExitCode = Screen.Run(m_Input, writer, startup)) { IsBackground = true, Name = "screen UI" };
            m_Thread.Start();
            WaitForScreen();
        }

        /// <summary>
        /// How long Send waits for the screen to settle.
        /// </summary>
        public static TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(120);

        /// <summary>
        /// Everything printed so far.
        /// </summary>
        public string Output
        {
            get
            {
                lock (m_Output)
                    return m_Output.ToString();
            }
        }

        /// <summary>
        /// The loop's exit code once it has ended, else -1.
        /// </summary>
        public int ExitCode => m_ExitCode;

        public bool Running => m_Thread.IsAlive;

        /// <summary>
        /// Launches TActivity and returns once its first screen is printed.
        /// </summary>
        public static ScreenSession Start<TActivity>() where TActivity : global::Android.App.Activity, new()
        {
            return new ScreenSession(() => Screen.Launch<TActivity>());
        }

        public static ScreenSession Start(Action startup)
        {
            return new ScreenSession(startup);
        }

        /// <summary>
        /// Types one input line and returns what the screen printed until it waited for the next
        /// line (or ended).
        /// </summary>
        public string Send(string line)
        {
            int start;
            lock (m_Output)
                start = m_Output.Length;

            m_Input.Push(line);
            WaitForScreen();

            lock (m_Output)
                return m_Output.ToString(start, m_Output.Length - start);
        }

        void WaitForScreen()
        {
            var deadline = DateTime.UtcNow + Timeout;
            while (m_Thread.IsAlive)
            {
                if (m_Input.Waiting.Wait(50))
                    return;
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException("the screen did not settle:\n" + Output);
            }
        }

        public void Dispose()
        {
            if (m_Thread.IsAlive)
            {
                m_Input.Push("quit");
                m_Thread.Join(Timeout);
            }
        }

        /// <summary>
        /// Lines typed by the test; Waiting is set while the loop waits for the next one.
        /// </summary>
        sealed class Input : TextReader
        {
            readonly BlockingCollection<string> m_Lines = new BlockingCollection<string>();

            public ManualResetEventSlim Waiting { get; } = new ManualResetEventSlim();

            public void Push(string line)
            {
                Waiting.Reset();
                m_Lines.Add(line);
            }

            public override string ReadLine()
            {
                if (m_Lines.Count == 0)
                    Waiting.Set();
                return m_Lines.Take();
            }
        }
    }
}
