/*
 * Shared helpers for the test suites. Ui queues each test body onto one background STA thread and
 * waits for it, running the program's start-up once before the first body. It re-raises a body's
 * exception on the calling thread and gives each test a fresh database. Reflection helpers reach
 * protected and private members, and Mouse and Click imitate input by calling the controls'
 * handlers. Test parallelization is switched off, so bodies never interleave on the queue.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PrineVik;
using PrineVik.Core.Services;
using PrineVik.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HotKeyEditor.Tests
{
    /// <summary>
    /// Runs every test body on one UI thread, after the program's own start-up, on a fresh copy of
    /// the shipped Default.db.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// A single FIFO of actions, consumed in order by the one UI thread.
        /// </summary>
        private static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        /// <summary>
        /// These flags let Field and CallOn reach private and protected members, static or
        /// instance.
        /// </summary>
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// Stays null until the first Run; nothing locks it, so it relies on tests not running in
        /// parallel.
        /// </summary>
        private static Thread thread;

        public static void Run(Action body)
        {
            if (thread == null)
            {
                BlockingCollection<Action> actions = queue;
                // The loop blocks whenever the queue is empty and never ends; as a background
                // thread, it does not keep the test process alive.
                thread = new Thread(() => { foreach (Action action in actions.GetConsumingEnumerable()) action(); });
                thread.IsBackground = true;
                // Windows Forms controls and dialogs need a single-threaded apartment.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                // thread is already set, so this nested Run only queues InitialApplication as the
                // first action, ahead of any test body.
                Run(() => CallOn(typeof(HotKeyMain).Assembly.GetType("PrineVik.Program"), null, "InitialApplication"));
            }
            Exception error = null;
            // done is set in finally, so a body that throws still releases the waiting caller.
            ManualResetEventSlim done = new ManualResetEventSlim();
            queue.Add(() =>
            {
                try { body(); }
                catch (Exception ex) { error = ex; }
                finally { done.Set(); }
            });
            // A dialog left unanswered would wait for ever.
            if (!done.Wait(TimeSpan.FromSeconds(60))) throw new TimeoutException("the UI thread is stuck");
            // The original exception is kept as the inner exception, with its stack trace from the
            // UI thread.
            if (error != null) throw new Exception(error.Message, error);
        }

        /// <summary>
        /// Points the data layer at a new copy of Default.db filled by the given SQL.
        /// </summary>
        public static string NewDatabase(params string[] sql)
        {
            // Each call copies the shipped database to a uniquely named temp file, so no test sees
            // another's rows.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataBase", "Default.db"), path);
            // The previous connection is closed before the data layer is pointed at the new file.
            DataAccessService.Dispose();
            DataAccessService.Initialize("Data Source=" + path + ";Pooling=True;", DBTypes.SQLite);
            // All seed commands run, in order, before DataProvider.Initialize is called.
            foreach (string command in sql) DataAccessService.ExecuteNonQuery(command);
            DataProvider.Initialize();
            return path;
        }

        public const string TWO_GROUPS = "insert into GroupTbl values(1,'Drinks',1,1),(2,'Food',1,2)";
        public const string THREE_PLUS = "insert into PLUTbl values(101,1,'Cola'),(102,1,'Tea'),(201,2,'Bread')";
        /// <summary>
        /// Places items 101 and 102 in group 1 with a gap between them, which StartTests checks as
        /// an empty cell.
        /// </summary>
        public const string TWO_PLACED = "insert into CurCommTb_Relation values(101,1,1,0,1,0,''),(102,1,1,0,3,0,'')";

        public static object CallOn(Type type, object target, string method, params object[] args)
        {
            // Reflection wraps a thrown exception in TargetInvocationException, so the inner one
            // is thrown instead. GetMethod by name alone throws if the method is overloaded.
            try { return type.GetMethod(method, All).Invoke(target, args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        public static object Call(object target, string method, params object[] args)
        {
            // Looks up the method on the runtime type, which does not find private methods
            // declared on a base class; use CallOn with that class for those.
            return CallOn(target.GetType(), target, method, args);
        }

        public static T Field<T>(object target, string name)
        {
            // Searches only the runtime type, so a private field declared on a base class is not
            // found.
            return (T)target.GetType().GetField(name, All).GetValue(target);
        }

        /// <summary>
        /// Clicks a control as the mouse does: through its OnClick.
        /// </summary>
        public static void Click(Control control)
        {
            // OnClick is protected and virtual, so an override such as ImageButton's runs.
            CallOn(typeof(Control), control, "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Answers the next modal form of type T once it shows: answer gets the form.
        /// </summary>
        public static void Answer<T>(Action<T> answer) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread's message loop, including the modal
            // loop of the dialog being shown. Every 50 milliseconds it looks for a visible modal
            // form of type T and stops at the first match, so answer runs once. It must be called
            // before the call that shows the dialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal);
                if (form == null) return;
                timer.Stop();
                answer(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Depth-first search that tests each child before its descendants and returns the first
        /// match, or null.
        /// </summary>
        public static Control Find(Control parent, Func<Control, bool> match)
        {
            foreach (Control child in parent.Controls)
            {
                if (match(child)) return child;
                Control found = Find(child, match);
                if (found != null) return found;
            }
            return null;
        }

        public static DataTable Query(string sql)
        {
            return DataAccessService.ExecuteDataTable(sql);
        }
    }
}

namespace HotKeyEditor.Tests
{
    using System.Collections.Generic;
    using System.Drawing;
    using Wisdor.Windows.Controls.ItemView;

    /// <summary>
    /// The mouse on a hotkey grid: press on one cell, release over a point of the grid.
    /// </summary>
    public static class Mouse
    {
        /// <summary>
        /// Raises only the release, with the point relative to the control's own top left corner.
        /// </summary>
        public static void Release(Control control, Point point)
        {
            Ui.CallOn(typeof(Control), control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
        }

        public static void ClickCell(ItemContainerView view, int index)
        {
            // (2, 2) lies just inside the cell's top left corner.
            Release(view[index], new Point(2, 2));
        }

        public static void Drag(ItemContainerView view, int from, int to)
        {
            ItemView source = view[from];
            Point target = view[to].Location;
            // The release point on the source is given in the source's coordinates, shifted to 2
            // pixels inside the target cell; for example, a source at (0, 0) and a target at (100,
            // 50) give (102, 52).
            Release(source, new Point(target.X - source.Left + 2, target.Y - source.Top + 2));
        }

        /// <summary>
        /// Clicks the Next (down) or Prior (up) page button in the grid's right-hand strip.
        /// </summary>
        public static void Page(ItemContainerView view, bool next)
        {
            // The point is 20 pixels in from the right edge, and 20 pixels up from the bottom for
            // Next or down from the top for Prior.
            Release(view, new Point(view.Width - 20, next ? view.Height - 20 : 20));
        }
    }

    /// <summary>
    /// Collects each message instead of showing it, so a test can check what the program reported.
    /// </summary>
    public class RecordingMessageBoxService : MessageBoxService
    {
        public readonly List<string> Messages = new List<string>();

        public override void Show(string message)
        {
            Messages.Add(message);
        }
    }
}
