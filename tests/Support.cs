using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalviLia.Tests
{
    /// <summary>
    /// A TCP peer on 127.0.0.1 that answers each line with reply(line); a null reply drops the link.
    /// </summary>
    sealed class Peer : IDisposable
    {
        private readonly TcpListener listener;
        public readonly List<string> Lines = new List<string>();
        public int Connections;

        public Peer(int port, Func<string, string> reply)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            // ReuseAddress lets a test bind the same port again right after an earlier peer on it
            // was stopped.
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            new Thread(() =>
            {
                // AcceptTcpClient throws once Dispose stops the listener, and the empty catch
                // turns that into the end of the accept loop.
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        Interlocked.Increment(ref Connections);
                        new Thread(() => Serve(client, reply)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        private void Serve(TcpClient client, Func<string, string> reply)
        {
            using (client)
            try
            {
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                string line, answer;
                while ((line = reader.ReadLine()) != null)
                {
                    // Each connection is served on its own thread, so adds to Lines are locked.
                    lock (Lines) Lines.Add(line);
                    // Leaving the loop disposes the client, which closes the link for the other
                    // side.
                    if ((answer = reply(line)) == null) break;
                    byte[] bytes = Encoding.ASCII.GetBytes(answer + "\r\n");
                    client.GetStream().Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception) { }
        }

        public void Dispose() => listener.Stop();
    }

    /// <summary>
    /// Answers every dialog that opens on the test thread: records its texts, types the password
    /// into its box when one is given, then presses OK or Yes (or closes it).
    /// </summary>
    sealed class DialogCloser : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks only while the test thread processes messages, through Pump
        /// or the loop of a modal dialog.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        public readonly List<string> Texts = new List<string>();

        public DialogCloser(string password = null, Form keep = null)
        {
            timer.Tick += delegate
            {
                // The snapshot is needed because clicking or closing a form changes OpenForms
                // during the loop; keep is never touched.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != keep).ToArray())
                {
                    List<Control> all = All(form).ToList();
                    Texts.Add(form.GetType().Name + " " + form.Text + ": " + string.Join(" | ", all.Select(c => c.Text)));
                    // With no password given, no box is changed.
                    foreach (TextBox box in all.OfType<TextBox>().Where(b => password != null && !b.ReadOnly))
                        box.Text = password;
                    // Ampersands are mnemonic markers, so "&OK" counts as OK.
                    Button button = all.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "OK" || b.Text.Replace("&", "") == "Yes");
                    if (button != null) button.PerformClick(); else form.Close();
                }
            };
            timer.Start();
        }

        static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        public bool Saw(string text) => Texts.Any(t => t.Contains(text));

        public void Dispose() => timer.Dispose();
    }

    static class Private
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// GetMethod throws AmbiguousMatchException when the name has several overloads.
        /// </summary>
        public static object Call(object target, string name, params object[] args) =>
            target.GetType().GetMethod(name, Any).Invoke(target, args);

        /// <summary>
        /// A main window that alone reacts to a lost link, as in the program.
        /// </summary>
        public static MainForm NewMainForm()
        {
            NoLostConnectionHandler();
            return new MainForm();
        }

        /// <summary>
        /// Clearing the static field drops every handler added earlier, including those of windows
        /// from earlier tests.
        /// </summary>
        public static void NoLostConnectionHandler() =>
            typeof(TcpConnect.TcpCom).GetField("LostConnectionEvent", Any).SetValue(null, null);

        public static T Get<T>(object target, string name) => (T)target.GetType().GetField(name, Any).GetValue(target);

        public static void Set(object target, string name, object value) => target.GetType().GetField(name, Any).SetValue(target, value);

        /// <summary>
        /// Processes the window messages of the test thread for the given time.
        /// </summary>
        public static void Pump(int ms)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(20))
                Application.DoEvents();
        }
    }
}
