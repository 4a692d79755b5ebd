/*
 * Provides the shared fixtures for this namespace's tests and answers their WinForms dialogs.
 * Service runs once: it writes account, group and member files into a fresh temp directory, puts a
 * recording xdg-open first on PATH, and starts a Python user-center script on the port of the
 * UserCenterUrl setting, then kills it when all tests end. Ui runs a 50 ms WinForms timer on the
 * test thread. Such timers tick inside any message loop on that thread, so during ShowDialog,
 * MessageBox or an entry point's own loop, Ui can inspect open forms, answer them and run the
 * actions registered with When. The STA apartment gives the tests a thread that can host these
 * forms.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BizQQSend.AppMain.SubForm;
using NUnit.Framework;

[assembly: Apartment(ApartmentState.STA)]

namespace QQGroup.Tests
{
    /// <summary>
    /// Starts the user-center stand-in on data written here, and a browser stand-in (xdg-open on PATH)
    /// that records the URLs it is asked to open.
    /// </summary>
    [SetUpFixture]
    public class Service
    {
        public static string Data;
        /// <summary>
        /// File the xdg-open script appends each URL to, one per line.
        /// </summary>
        static string Opened;
        static Process Server;

        [OneTimeSetUp]
        public void Start()
        {
            // Project root, four directories above the test output directory; the stub script is
            // found under it.
            string Root = Path.GetFullPath(Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../.."));
            // A new GUID-named directory per run, so no earlier run's data or opened URLs carry
            // over.
            Data = Path.Combine(Path.GetTempPath(), "qqgroup-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Data);
            // One account per line, with name, password and user type separated by tabs; every
            // password is pw, and odd carries the type Unknown.
            File.WriteAllText(Path.Combine(Data, "accounts.txt"), string.Join("\n", new[] {
                "alice\tpw\tUserType_Test", "bob\tpw\tUserType_Vip", "rep\tpw\tUserType_Test", "odd\tpw\tUnknown", "start\tpw\tUserType_Test",
                "main\tpw\tUserType_Test", "page\tpw\tUserType_Test", "relogin\tpw\tUserType_Test", "full\tpw\tUserType_Vip", "stop\tpw\tUserType_Test",
                "down\tpw\tUserType_Test" }));
            var Groups = new StringBuilder();
            var Members = new StringBuilder();
            // Writes a group line (number, name, two zero fields) and two member lines numbered
            // group times ten plus 0 and 1: group 10000100 gets members 100001000 and 100001001.
            Action<long, string> Group = delegate(long Num, string Name)
            {
                Groups.AppendFormat("{0}\t{1}\t0\t0\n", Num, Name);
                for (int i = 0; i < 2; i++) Members.AppendFormat("{0}\t{1}\t成员{1}\t20\tmember\n", Num, Num * 10 + i);
            };
            // 12 small groups, 2001 in the 30000000 range and 25 in the 40000000 range, giving
            // 2038 groups and 4076 members in all.
            for (int i = 0; i < 6; i++) { Group(10000100 + i, "游戏群" + i); Group(20000100 + i, "音乐群" + i); }
            for (int i = 0; i < 2001; i++) Group(30000000 + i, "大群" + i);
            for (int i = 0; i < 25; i++) Group(40000000 + i, "满批群" + i);
            File.WriteAllText(Path.Combine(Data, "groups.txt"), Groups.ToString());
            File.WriteAllText(Path.Combine(Data, "members.txt"), Members.ToString());

            string Bin = Path.Combine(Data, "bin");
            Directory.CreateDirectory(Bin);
            Opened = Path.Combine(Data, "opened.txt");
            // The script appends its first argument to the opened file; waiting for chmod makes it
            // executable before anything can call it.
            File.WriteAllText(Path.Combine(Bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + Opened + "'\n");
            Process.Start("chmod", "+x " + Path.Combine(Bin, "xdg-open")).WaitForExit();
            // Prepending Bin puts this script ahead of any other xdg-open for this process and the
            // processes it starts.
            Environment.SetEnvironmentVariable("PATH", Bin + ":" + Environment.GetEnvironmentVariable("PATH"));

            ServerStart(Path.Combine(Root, "stubs/usercenter/server.py"));
        }

        /// <summary>
        /// Kept so that ServerStart() with no argument, as after ServerStop in a test, restarts the
        /// same script.
        /// </summary>
        static string Script;

        public static void ServerStart(string Path = null)
        {
            Script = Path ?? Script;
            int Port = new Uri(ConfigurationManager.AppSettings["UserCenterUrl"]).Port;
            Server = Process.Start(new ProcessStartInfo("python3", "\"" + Script + "\" " + Port + " \"" + Data + "\"") { UseShellExecute = false });
            // Up to 100 connection attempts 100 ms apart, about ten seconds; the first accepted
            // connection means the server is listening.
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", Port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            Assert.Fail("the user-center stand-in did not start");
        }

        [OneTimeTearDown]
        public static void ServerStop()
        {
            Server.Kill();
            // Waiting ensures the old process is gone before a following ServerStart.
            Server.WaitForExit();
        }

        /// <summary>The URLs opened since the last call, waiting for the expected count.</summary>
        public static List<string> TakeOpened(int Count)
        {
            // Waits up to 100 × 50 ms for Count lines, then returns whatever is there, possibly
            // fewer; deleting the file makes the next call start empty.
            for (int i = 0; i < 100 && (!File.Exists(Opened) || File.ReadAllLines(Opened).Length < Count); i++) Thread.Sleep(50);
            var Lines = File.Exists(Opened) ? File.ReadAllLines(Opened).ToList() : new List<string>();
            File.Delete(Opened);
            return Lines;
        }
    }

    /// <summary>
    /// On the test thread's message loop: closes every message box and registration dialog with OK,
    /// recording what they said, and runs the test's action once on each form of a type it waits for.
    /// </summary>
    internal static class Ui
    {
        public static readonly List<string> Said = new List<string>();
        /// <summary>
        /// One action per form type; a second When for the same type replaces the first.
        /// </summary>
        static readonly Dictionary<Type, Action<Form>> Acts = new Dictionary<Type, Action<Form>>();
        /// <summary>
        /// Forms already handled; Reset does not clear it, so each form is handled at most once for
        /// the whole run.
        /// </summary>
        static readonly HashSet<Form> Seen = new HashSet<Form>();
        static readonly FieldInfo MessageText = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
            .GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
        static System.Windows.Forms.Timer Timer;
        static Thread TimerThread;

        public static void Reset()
        {
            Said.Clear();
            Acts.Clear();
            // The timer is created once per thread; later calls on the same thread only clear the
            // records.
            if (TimerThread == Thread.CurrentThread) return;
            Timer = new System.Windows.Forms.Timer { Interval = 50 };
            Timer.Tick += Tick;
            Timer.Start();
            TimerThread = Thread.CurrentThread;
        }

        public static void When<T>(Action<T> Act) where T : Form
        {
            // Keyed by exact type, and Tick looks forms up by GetType(), so a subclass of T does
            // not match.
            Acts[typeof(T)] = delegate(Form f) { Act((T)f); };
        }

        static void Tick(object sender, EventArgs e)
        {
            // A snapshot, because actions and closings change OpenForms during the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                // An invisible form is skipped before it is added to Seen, so it is examined again
                // once shown.
                if (!f.Visible || !Seen.Add(f)) continue;
                Action<Form> Act;
                if (f.GetType() == MessageText.DeclaringType) Said.Add((string)MessageText.GetValue(f));
                else if (f is frmYihaotong) Said.Add("注册 " + ((frmYihaotong)f).linkReg.Tag);
                else if (Acts.TryGetValue(f.GetType(), out Act))
                {
                    // Posted rather than run here, so the action runs after Tick returns, inside
                    // the form's own loop; the form is left for the action to close.
                    f.BeginInvoke(Act, f);
                    continue;
                }
                else continue;
                // Only message boxes and registration dialogs reach here; setting DialogResult on
                // a modal form closes it with OK.
                f.BeginInvoke((MethodInvoker)delegate { f.DialogResult = DialogResult.OK; });
            }
        }

        public static T Find<T>(Control Parent, string Name) where T : Control
        {
            // Searches all nested controls and takes the first match; a missing name throws.
            return (T)Parent.Controls.Find(Name, true)[0];
        }

        public static void Click(Control Parent, string Name)
        {
            // A LinkLabel has no PerformClick, so its protected OnLinkClicked is invoked with the
            // first link to raise LinkClicked; any other control must be a Button.
            Control c = Parent.Controls.Find(Name, true)[0];
            if (c is LinkLabel)
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(c, new object[] { new LinkLabelLinkClickedEventArgs(((LinkLabel)c).Links[0]) });
            else ((Button)c).PerformClick();
        }

        /// <summary>Pumps the message loop until Done holds.</summary>
        public static void WaitFor(Func<bool> Done, int Seconds = 90)
        {
            DateTime End = DateTime.Now.AddSeconds(Seconds);
            while (!Done())
            {
                if (DateTime.Now > End) Assert.Fail("timed out");
                // DoEvents lets the timer tick and posted actions run while waiting; Assert.Fail
                // throws once Seconds have passed.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
