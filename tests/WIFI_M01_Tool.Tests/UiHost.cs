using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WIFI_M01_Tool.Tests
{
    /// <summary>
    /// One UI thread for the whole run, with a message loop like Program.Main's. Message boxes
    /// that the program shows (from any thread) are recorded and closed by a watcher thread.
    /// </summary>
    static class UiHost
    {
        public static readonly ConcurrentQueue<string> Messages = new ConcurrentQueue<string>();
        static readonly HashSet<Form> closed = new HashSet<Form>();
        static readonly FieldInfo msgText = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
            .GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>Called with each open file dialog; it fills in the name and accepts.</summary>
        public static volatile Action<FileDialog> DialogAnswer;
        static readonly Control ui = Start();


        /// <summary>The thread is started from the static initialiser, so it must not touch this class's statics.</summary>
        static Control Start()
        {
            var ready = new ManualResetEvent(false);
            Control created = null;
            var t = new Thread(() =>
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                created = new Control();
                created.CreateControl();
                ready.Set();
                Application.Run();
            });
            t.IsBackground = true;
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            ready.WaitOne();
            var w = new Thread(Watch);
            w.IsBackground = true;
            w.Start();
            return created;
        }

        public static void Run(Action a) { ui.Invoke(a); }
        public static T Run<T>(Func<T> f) { return (T)ui.Invoke(f); }

        static void Watch()
        {
            while (true)
            {
                Thread.Sleep(50);
                Form[] forms;
                try
                {
                    forms = Application.OpenForms.Cast<Form>().ToArray();
                }
                catch (Exception) { continue; }
                foreach (Form f in forms)
                {
                    if (f == null || closed.Contains(f) || !f.IsHandleCreated || !f.Visible) continue;
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        closed.Add(f);
                        Messages.Enqueue((string)msgText.GetValue(f));
                        f.BeginInvoke(new MethodInvoker(f.Close));
                    }
                    else if (f.GetType().Name == "DialogForm" && DialogAnswer != null)
                    {
                        closed.Add(f);
                        var dialog = (FileDialog)f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        Action<FileDialog> answer = DialogAnswer;
                        f.BeginInvoke(new MethodInvoker(() => answer(dialog)));
                    }
                }
            }
        }

        /// <summary>Waits for a message box whose text contains the given words; earlier ones are dropped.</summary>
        public static string WaitMessage(string contains, int ms = 8000)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms)
            {
                string m;
                while (Messages.TryDequeue(out m))
                    if (m.Contains(contains)) return m;
                Thread.Sleep(20);
            }
            throw new TimeoutException("no message box with: " + contains);
        }

        /// <summary>Types the file name into Mono's file dialog and presses its Open/Save button.</summary>
        public static void Accept(FileDialog dialog, string file)
        {
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(dialog)).Text = file;
            ((Button)typeof(FileDialog).GetField("openSaveButton", flags).GetValue(dialog)).PerformClick();
        }

        public static void ClearMessages()
        {
            string m;
            while (Messages.TryDequeue(out m)) { }
        }

        public static void WaitUntil(Func<bool> condition, int ms = 8000)
        {
            var sw = Stopwatch.StartNew();
            while (!Run(condition))
            {
                if (sw.ElapsedMilliseconds > ms) throw new TimeoutException("condition not met");
                Thread.Sleep(20);
            }
        }
    }

    /// <summary>A MainForm shown as Program.Main shows it, with access to its fields by name.</summary>
    sealed class FormDriver : IDisposable
    {
        public readonly MainForm Form;

        public FormDriver()
        {
            UiHost.ClearMessages();
            Form = UiHost.Run(() => { var f = new MainForm(); f.Show(); return f; });
        }

        public object Field(string name)
        {
            return typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public T Get<T>(string name) { return (T)Field(name); }

        public void Set(string name, object value)
        {
            typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Form, value);
        }

        public string Text(string control) { return UiHost.Run(() => Get<Control>(control).Text); }

        public void Type(string control, string text) { UiHost.Run(() => { Get<Control>(control).Text = text; }); }

        public void Click(string button) { UiHost.Run(() => Get<Button>(button).PerformClick()); }

        public void ClickMenu(string item) { UiHost.Run(() => Get<ToolStripMenuItem>(item).PerformClick()); }

        /// <summary>Runs an event handler directly, for controls the form keeps hidden.</summary>
        public void Handler(string method)
        {
            UiHost.Run(() => typeof(MainForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Form, new object[] { Form, EventArgs.Empty }));
        }

        /// <summary>Connects to the module as a user does, and waits for the link.</summary>
        public void Connect()
        {
            Click("button_startServerA");
            UiHost.WaitMessage("连接并读取通用参数成功");
            Assert.Equal("断开连接", Text("button_startServerA"));
        }

        public void Dispose()
        {
            UiHost.Run(() =>
            {
                Get<System.Timers.Timer>("vTimerOne").Enabled = false;
                var udp = Get<UDPWorkThread>("sUDPWorkThread");
                if (udp != null)
                {
                    udp.closeUDP_BroadcastThread();
                    // Its tick counters are static: a timer left running would slow the next form's sends.
                    ((System.Timers.Timer)typeof(UDPWorkThread).GetField("vTimerx", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(udp)).Enabled = false;
                }
                if (Get<TCPWorkThread>("sTCPWorkThread") != null) Get<TCPWorkThread>("sTCPWorkThread").stopTCPClient();
                if (Get<myComLibAPI>("mMyComLibAPI") != null) Get<myComLibAPI>("mMyComLibAPI").myComLibAPI_CloseCom();
            });
            // The closed link reports back through the form; let that land before the form goes.
            Thread.Sleep(300);
            // Mono's GDI+ can corrupt its heap when the finalizer thread frees fonts while another
            // thread draws, so each test's garbage is finalized here, with the UI thread held.
            UiHost.Run(() => { Form.Close(); GC.Collect(); GC.WaitForPendingFinalizers(); });
        }
    }
}
