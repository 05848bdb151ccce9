/*
 * Runs Form1 on one shared STA thread and reaches its private members by reflection. Every test
 * call goes through Run, which queues work onto that thread. A 50 ms timer on that thread answers
 * message boxes, the rate dialog, print preview and print or file dialogs from the public answer
 * fields, so those fields must be set before the action that opens the dialog. Stub starts a
 * process whose pseudo-terminal link path is given to the form as its port, and test
 * parallelization is off because the thread and queue are static.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VX80App.Tests
{
    /// <summary>
    /// The program's main form on one UI thread, with its message boxes, rate dialog and file
    /// dialogs answered from a timer on that thread.
    /// </summary>
    public sealed class App : IDisposable
    {
        /// <summary>
        /// Includes NonPublic and Static so reflection reaches Form1's private fields and the
        /// dialogs' internal fields.
        /// </summary>
        const BindingFlags BF = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Shared by all App instances, so every test drives the same single UI thread.
        /// </summary>
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static Thread uiThread;

        public Form1 Form;
        /// <summary>Texts of the message boxes shown, in order.</summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>Answers for the next message boxes; without one, OK or Yes.</summary>
        public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
        /// <summary>The rate dialog's choice (index into the rate list), -1 cancels it.</summary>
        public int RateIndex = 7;
        /// <summary>Path typed into the next file dialog; null cancels it.</summary>
        public string FileAnswer;
        /// <summary>Called on each tick while a read or write runs (for example to press stop).</summary>
        public Action OnTick;
        /// <summary>Pages of the last print preview shown (closed once it has rendered).</summary>
        public int PreviewPages;
        /// <summary>
        /// Each dialog is handled once. The timer keeps ticking inside modal loops, so a form still
        /// open from an earlier tick would otherwise use up another Answers entry and log its text
        /// twice.
        /// </summary>
        readonly HashSet<Form> answered = new HashSet<Form>();
        System.Windows.Forms.Timer answerer;

        public static App Start(string portPath = null)
        {
            App app = new App();
            app.Run(() =>
            {
                // The timer is created on the UI thread, so Tick also fires inside a blocked
                // ShowDialog or MessageBox loop. That is how dialogs are answered while the call
                // that opened them waits.
                app.answerer = new System.Windows.Forms.Timer { Interval = 50 };
                app.answerer.Tick += (s, e) => app.Answer();
                app.answerer.Start();
                app.Form = new Form1();
                app.Form.Show();
                Application.DoEvents();
                if (portPath != null) ((ToolStripItem)typeof(Form1).GetField("cmbBoxPort", BF).GetValue(app.Form)).Text = portPath;
            });
            return app;
        }

        void Answer()
        {
            OnTick?.Invoke();
            // The list is copied because answering closes forms and changes OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (answered.Contains(f) || !f.Visible) continue;
                if (f.GetType().Name == "MessageBoxForm")
                {
                    answered.Add(f);
                    Messages.Add((string)f.GetType().GetField("msgbox_text", BF).GetValue(f));
                    MessageBoxButtons b = (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", BF).GetValue(f);
                    // With no queued answer the box gets OK for OK and OKCancel, and Yes for any
                    // other set, for example YesNoCancel.
                    f.DialogResult = Answers.Count > 0 ? Answers.Dequeue()
                        : (b == MessageBoxButtons.OK || b == MessageBoxButtons.OKCancel) ? DialogResult.OK : DialogResult.Yes;
                }
                else if (f is FormComSet)
                {
                    answered.Add(f);
                    // A negative index cancels without touching the combo box.
                    if (RateIndex < 0)
                    {
                        f.DialogResult = DialogResult.Cancel;
                        continue;
                    }
                    ((ComboBox)f.Controls["cmbRate"]).SelectedIndex = RateIndex;
                    // The click is posted so btnOK_Click, which sets pb_nInt, runs after this loop
                    // ends.
                    f.BeginInvoke(new Action(((Button)f.Controls["btnOK"]).PerformClick));
                }
                else if (f is PrintPreviewDialog)
                {
                    // closed once its pages are rendered
                    Array pages = (Array)typeof(PrintPreviewControl).GetField("page_infos", BF).GetValue(((PrintPreviewDialog)f).PrintPreviewControl);
                    // The field stays null until the preview has rendered, so the form is not
                    // marked and is checked again on the next tick.
                    if (pages == null) continue;
                    answered.Add(f);
                    PreviewPages = pages.Length;
                    f.BeginInvoke(new Action(f.Close));
                }
                else if (f.GetType().Name == "DialogForm" && f.GetType().GetField("owner", BF).GetValue(f) is PrintDialog)
                {
                    answered.Add(f);
                    f.DialogResult = DialogResult.OK;
                }
                else if (f.GetType().Name == "DialogForm")
                {
                    answered.Add(f);
                    // FileAnswer is never cleared, so later file dialogs get the same path.
                    if (FileAnswer == null)
                    {
                        f.DialogResult = DialogResult.Cancel;
                        continue;
                    }
                    object dlg = f.GetType().GetField("owner", BF).GetValue(f);
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BF).GetValue(dlg)).Text = FileAnswer;
                    f.BeginInvoke(new Action(((Button)typeof(FileDialog).GetField("openSaveButton", BF).GetValue(dlg)).PerformClick));
                }
            }
        }

        public void Run(Action a)
        {
            // A call already on the UI thread, such as Monitor calling Ctrl, runs directly.
            // Queuing it would deadlock, because the thread would wait on itself.
            if (Thread.CurrentThread == uiThread)
            {
                a();
                return;
            }
            // The lock stops two callers from each starting a thread.
            lock (queue)
            {
                if (uiThread == null)
                {
                    uiThread = new Thread(() =>
                    {
                        while (true)
                        {
                            Action next;
                            // An idle thread pumps messages every 20 ms, so the timer and forms
                            // stay live between calls.
                            if (queue.TryTake(out next, 20)) next();
                            else Application.DoEvents();
                        }
                    });
                    uiThread.IsBackground = true;
                    // Windows Forms needs STA, and the apartment can only be set before Start.
                    uiThread.SetApartmentState(ApartmentState.STA);
                    uiThread.Start();
                }
            }
            Exception err = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            queue.Add(() =>
            {
                try { a(); }
                catch (TargetInvocationException e) { err = e.InnerException; }
                catch (Exception e) { err = e; }
                finally { done.Set(); }
            });
            // A hang is reported as a timeout after 10 minutes and does not block the test
            // forever.
            if (!done.Wait(TimeSpan.FromMinutes(10))) throw new TimeoutException("UI thread");
            // Rethrows on the calling thread and keeps the original stack trace.
            if (err != null) ExceptionDispatchInfo.Capture(err).Throw();
        }
        public T Run<T>(Func<T> f)
        {
            T r = default(T);
            Run(() => { r = f(); });
            return r;
        }

        /// <summary>Calls a member of the form by name.</summary>
        public object Call(string name, params object[] args)
        {
            // The method is looked up by name only, so an overloaded name throws
            // AmbiguousMatchException.
            return Run(() => typeof(Form1).GetMethod(name, BF).Invoke(Form, args));
        }
        public T Get<T>(string name)
        {
            return Run(() => (T)typeof(Form1).GetField(name, BF).GetValue(Form));
        }
        public void Set(string name, object value)
        {
            Run(() => typeof(Form1).GetField(name, BF).SetValue(Form, value));
        }
        /// <summary>A control of the form by name (designer or created at load).</summary>
        public T Ctrl<T>(string name) where T : Control
        {
            // Searches child controls recursively, and a missing name throws
            // IndexOutOfRangeException.
            return Run(() => (T)Form.Controls.Find(name, true)[0]);
        }
        /// <summary>Clicks a menu item or tool button of the form by name.</summary>
        public void Click(string name)
        {
            Run(() => ((ToolStripItem)typeof(Form1).GetField(name, BF).GetValue(Form)).PerformClick());
        }
        public string Monitor
        {
            get { return Run(() => Ctrl<RichTextBox>("richTextBox1").Text); }
        }
        /// <summary>Pumps the UI thread until cond holds or 5 s pass.</summary>
        public bool WaitFor(Func<bool> cond)
        {
            // 100 checks 50 ms apart give about 5 s. The UI thread pumps messages between checks.
            for (int i = 0; i < 100; i++)
            {
                if (Run(cond)) return true;
                Thread.Sleep(50);
            }
            return false;
        }
        /// <summary>Sends one command through the form's own wait (WriteNeedResult2).</summary>
        public bool Query(string cmd, string wait, short waitNum = 0, int waitTime = 3000, int overs = 2)
        {
            // The wait fields are set before the call because WriteNeedResult2 reads them.
            Set("pb_nWaitNum", waitNum);
            Set("pb_bWaitDTMF28", wait == "DTMF28DAM");
            return (bool)Call("WriteNeedResult2", (short)0, cmd, new byte[0], wait, waitTime, overs);
        }

        public void Dispose()
        {
            Run(() =>
            {
                typeof(Form1).GetField("bChanged", BF).SetValue(Form, false);
                typeof(Form1).GetField("pb_bExec", BF).SetValue(Form, false);
                Form.Close();
                Form.Dispose();
                answerer.Dispose();
                // Pumps the messages left by closing before the next test creates its form.
                Application.DoEvents();
            });
        }
    }

    /// <summary>
    /// The VX-80 stand-in (stubs/vx80.sh) on a pseudo-terminal of its own.
    /// </summary>
    public sealed class Stub : IDisposable
    {
        /// <summary>
        /// Each stub gets its own temp path from 8 hex digits of a GUID. The .log and .py files sit
        /// beside it.
        /// </summary>
        public readonly string PortPath = Path.Combine(Path.GetTempPath(), "vx80-test-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        /// <summary>The command lines the stand-in got, one a line.</summary>
        public string LogPath { get { return PortPath + ".log"; } }
        readonly Process proc;

        public static string Repo
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        /// <summary>With ask set, the stand-in answers that command line with reply instead (a device's wrong answer).</summary>
        public Stub(string ask = null, string reply = null)
        {
            // By default bash runs vx80.sh with the link path as its argument.
            ProcessStartInfo psi = new ProcessStartInfo("bash", Path.Combine(Repo, "stubs", "vx80.sh") + " " + PortPath) { UseShellExecute = false };
            if (ask != null)
            {
                // Writes a Python script that wraps vx80_stub's VX80.line. A line whose trimmed,
                // upper-cased text equals ask gets CRLF, reply, CRLF CRLF, OK, CRLF, so ask must
                // be given in upper case. The ask and reply texts go into Python literals
                // unescaped.
                File.WriteAllText(PortPath + ".py", "import sys\nsys.path.insert(0, '" + Path.Combine(Repo, "stubs") + "')\nimport vx80_stub as s\nline = s.VX80.line\n"
                    + "s.VX80.line = lambda d, raw: '\\r\\n" + reply + "\\r\\n\\r\\nOK\\r\\n' if raw.strip().upper() == '" + ask + "' else line(d, raw)\ns.main()\n");
                // socat creates the pty link at PortPath in raw mode with echo off and runs the
                // script on its other side.
                psi = new ProcessStartInfo("socat", "PTY,link=" + PortPath + ",raw,echo=0 EXEC:\"python3 " + PortPath + ".py\"") { UseShellExecute = false };
            }
            psi.EnvironmentVariables["VX80_LOG"] = LogPath;
            proc = Process.Start(psi);
            // Polls up to 100 × 100 ms, about 10 s, for the link to appear.
            for (int i = 0; i < 100 && !File.Exists(PortPath); i++) Thread.Sleep(100);
            Assert.True(File.Exists(PortPath), "stand-in did not start");
        }

        public void Dispose()
        {
            // Any failure is swallowed, and a failing step skips the deletes after it.
            try { proc.Kill(); proc.WaitForExit(5000); File.Delete(LogPath); File.Delete(PortPath + ".py"); } catch { }
        }
    }
}
