using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Npgsql;

namespace HosPrinter.BangKe.Tests
{
    /// <summary>The test database (hosprinter_test, made fresh from db/schema.sql by scripts/test.sh).</summary>
    public static class Db
    {
        static NpgsqlConnection conn;
        static DataTable settings;

        static NpgsqlConnection Conn
        {
            get
            {
                if (conn == null)
                {
                    conn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["HosPrinter"].ConnectionString);
                    conn.Open();
                }
                return conn;
            }
        }

        static NpgsqlCommand Command(string sql, object[] args)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, Conn);
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        /// <summary>Runs SQL whose values are @p0, @p1, ...</summary>
        public static void Exec(string sql, params object[] args)
        {
            using (NpgsqlCommand cmd = Command(sql, args)) cmd.ExecuteNonQuery();
        }

        public static object Scalar(string sql, params object[] args)
        {
            using (NpgsqlCommand cmd = Command(sql, args)) return cmd.ExecuteScalar();
        }

        public static DataTable Table(string sql, params object[] args)
        {
            DataTable dt = new DataTable();
            using (NpgsqlCommand cmd = Command(sql, args)) new NpgsqlDataAdapter(cmd).Fill(dt);
            return dt;
        }

        /// <summary>Empties every table of schema current and puts the settings rows back as the schema made them.</summary>
        public static void Reset()
        {
            if (settings == null) settings = Table("select tents, giatri from current.system");
            string tables = string.Join(",", Table("select tablename from pg_tables where schemaname = 'current'")
                .Rows.Cast<DataRow>().Select(r => "current." + r[0]));
            Exec("truncate " + tables + " restart identity");
            foreach (DataRow r in settings.Rows)
                Exec("insert into current.system (tents, giatri) values (@p0, @p1)", r[0], r[1]);
        }

        public static void Setting(string key, string value)
        {
            Exec("delete from current.system where upper(tents) = upper(@p0)", key);
            Exec("insert into current.system (tents, giatri) values (@p0, @p1)", key, value);
        }
    }

    /// <summary>
    /// Runs test code on one long-lived STA thread, where every window of the tests lives, and answers the
    /// modal boxes that the screens open as a user would.
    /// </summary>
    public static class Ui
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static readonly Thread thread = StartThread();
        static readonly List<Func<Form, bool>> handlers = new List<Func<Form, bool>>();
        static System.Windows.Forms.Timer timer;

        /// <summary>The texts of the message boxes answered since the last Run began.</summary>
        public static readonly List<string> Messages = new List<string>();

        static Thread StartThread()
        {
            Thread t = new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            return t;
        }

        public static void Run(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    Messages.Clear();
                    handlers.Clear();
                    Reply = DialogResult.Yes;
                    if (timer == null)
                    {
                        timer = new System.Windows.Forms.Timer { Interval = 50 };
                        timer.Tick += (s, e) => Answer();
                    }
                    timer.Start();
                    try { action(); }
                    catch (Exception ex) { error = ex; }
                    finally
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
                        timer.Stop();
                    }
                    done.Set();
                });
                if (!done.Wait(TimeSpan.FromMinutes(2))) throw new TimeoutException("the screen did not answer");
            }
            if (error != null) throw new Exception(error.Message, error);
        }

        /// <summary>Answers the next message boxes with the given button (Yes/OK by default).</summary>
        public static DialogResult Reply = DialogResult.Yes;

        /// <summary>Lets a test handle the next dialog that is not a message box: return true once handled.</summary>
        public static void OnDialog(Func<Form, bool> handler) => handlers.Add(handler);

        static void Answer()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || !f.Modal) continue;
                if (f.GetType().Name == "MessageBoxForm")
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    Messages.Add(text?.GetValue(f) as string ?? f.Text);
                    object buttons = f.GetType().GetField("msgbox_buttons", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f);
                    bool yesNo = buttons is MessageBoxButtons b && (b == MessageBoxButtons.YesNo || b == MessageBoxButtons.YesNoCancel);
                    f.DialogResult = yesNo ? Reply : DialogResult.OK;
                    f.Close();
                    return;
                }
                Func<Form, bool> h = handlers.FirstOrDefault(x => x(f));
                if (h != null)
                {
                    handlers.Remove(h);
                    return;
                }
            }
        }

        /// <summary>Lets the window process its pending messages.</summary>
        public static void Pump(int times = 5)
        {
            for (int i = 0; i < times; i++) { Application.DoEvents(); Thread.Sleep(10); }
        }

        /// <summary>
        /// Logs in as the start does, shows the main window and opens the screen of the menu item with the given
        /// name; returns the new MDI child.
        /// </summary>
        public static Form OpenFromMenu(string itemName)
        {
            Program.Login();
            FrmMain main = new FrmMain();
            main.Show();
            Pump();
            ToolStripMenuItem item = main.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
                .SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).First(i => i.Name == itemName);
            item.PerformClick();
            Pump();
            return main.MdiChildren.Last();
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).First();
        }
    }
}
