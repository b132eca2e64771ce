/*
 * Exercises Form1 by reading its private fields through reflection and by raising Control's
 * protected event methods, so each test works the same toolstrip items and rows a user would. Each
 * test gets a new temporary folder as its working directory and a shown form from Start. Dispose
 * clears the list before closing, because the tests expect an empty list to close without a
 * question, and then deletes the folder. Pump runs the message loop for a while, which row slides
 * and modal dialogs need; Settle, Answer and the server test's Last build on it. Parallel runs are
 * turned off because the tests share the working directory, Cursor.Position and
 * Application.OpenForms.
 */
using InitiativeTrackerCommon;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InitiativeTracker.Tests
{
    /// <summary>
    /// Drives Form1 as Program starts it, in a fresh working folder, under a real (Xvfb) display.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder and no save
        /// file carries over.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly Form1 _form;

        public Form1Tests()
        {
            Directory.CreateDirectory(_folder);
            // The tests check initiatives.sav by a relative path, so the working directory must be
            // this folder before the form starts and reads any save.
            Environment.CurrentDirectory = _folder;
            _form = Start();
        }

        public void Dispose()
        {
            // With the rows cleared, closing asks no save question that nothing would answer and
            // that would block the run.
            Clear(_form);
            _form.Close();
            _form.Dispose();
            // Lets the close and dispose messages be handled before the folder goes.
            Pump(50);
            Directory.Delete(_folder, true);
        }

        private static Form1 Start()
        {
            // Pumping 50 ms after Show lets the messages that showing queues be handled before a
            // test touches the form.
            var form = new Form1();
            form.Show();
            Pump(50);
            return form;
        }

        private static void Pump(int ms)
        {
            // The do-while handles at least one round even for Pump(0), and the 5 ms sleep keeps
            // the loop from spinning.
            var end = DateTime.Now.AddMilliseconds(ms);
            do
            {
                Application.DoEvents();
                Thread.Sleep(5);
            } while (DateTime.Now < end);
        }

        /// <summary>
        /// Pumps until the rows slid by the pool threads stand in their places, so none of those
        /// threads outlives the test.
        /// </summary>
        private void Settle(Creature except = null)
        {
            // Row i belongs at Top i * 30, so the third row rests at 60; this pumps 10 ms at a
            // time, at most 500 times, while any row other than except is elsewhere, skipping the
            // dragged row that the pointer still holds.
            for (int i = 0; i < 500 && Rows.Any(c => c != except && c.Top != Rows.IndexOf(c) * 30); i++) Pump(10);
        }

        /// <summary>
        /// A wrong field name makes GetField return null and GetValue throw NullReferenceException,
        /// and a wrong T gives InvalidCastException.
        /// </summary>
        private static T Get<T>(Form1 form, string field) =>
            (T) typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// The form's own list object, read afresh each time, so it always shows the current rows
        /// in display order.
        /// </summary>
        private List<Creature> Rows => Get<List<Creature>>(_form, "_creatures");
        private ToolStripItem Item(string name) => Get<ToolStripItem>(_form, name);

        /// <summary>
        /// Runs the control's handlers as if the input had happened, without a real pointer or
        /// click.
        /// </summary>
        private static void Raise(Control c, string method, EventArgs e) =>
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] {e});

        /// <summary>
        /// A single left click at x 20 and the given y, in the control's own coordinates.
        /// </summary>
        private static MouseEventArgs Mouse(int y) => new MouseEventArgs(MouseButtons.Left, 1, 20, y, 0);

        /// <summary>
        /// Goes through the same fields and Add item a user would, so the form's own checks apply;
        /// the tests expect a blank name or a non-numeric initiative to add nothing.
        /// </summary>
        private void Add(string name, string init, string pcOrNpc = "PC")
        {
            Item("txtNameAdd").Text = name;
            Item("txtInitAdd").Text = init;
            Get<ToolStripComboBox>(_form, "cmbPCAdd").Text = pcOrNpc;
            Item("toolstripAdd").PerformClick();
        }

        private void Select(Creature c)
        {
            // Down, up and click at one point with no move between, which the tests expect the
            // form to take as a selection and not a drag.
            Raise(c, "OnMouseDown", Mouse(10));
            Raise(c, "OnMouseUp", Mouse(10));
            Raise(c, "OnMouseClick", Mouse(10));
        }

        /// <summary>
        /// Static so it can also clear a second form that a test starts.
        /// </summary>
        private static void Clear(Form1 form)
        {
            Get<ToolStripItem>(form, "toolstripClear").PerformClick();
        }

        /// <summary>
        /// Answers the next modal dialogs from inside their own loop and returns their titles.
        /// </summary>
        private static List<string> Answer(DialogResult result)
        {
            // ShowDialog blocks the caller, so the timer is started first and its ticks run inside
            // the dialog's own loop. On the first tick that finds a modal form it stops and sets
            // DialogResult on every modal form then open, which closes them. The list is filled
            // later, so read it only after the action that opened the dialog has returned.
            var seen = new List<string>();
            var timer = new System.Windows.Forms.Timer {Interval = 100};
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    timer.Stop();
                    seen.Add(f.Text);
                    f.DialogResult = result;
                }
            };
            timer.Start();
            return seen;
        }

        /// <summary>
        /// Name and initiative are run together per row, as in Orc20 Bob15, so one string checks
        /// both order and values.
        /// </summary>
        private string Names => string.Join(" ", Rows.Select(c => c.Name + c.Init));

        [Fact]
        public void Add_KeepsDescendingOrderWithNewTiesAheadAndColoursByKind()
        {
            Add("Alice", "15");
            Add("Orc", "20", "NPC");
            Add("Bob", "15");
            // A blank name and then a non-numeric initiative are both expected to be refused,
            // leaving three rows.
            Add("", "12");
            Add("Nobody", "high");

            // Orc's 20 leads; of the two 15s the later one, Bob, goes ahead of Alice. Below, pink
            // marks the NPC, light green the PCs, and Tops step by 30.
            Assert.Equal("Orc20 Bob15 Alice15", Names);
            Assert.Equal(new[] {Color.Pink, Color.LightGreen, Color.LightGreen}, Rows.Select(c => c.BackColor));
            Assert.Equal(new[] {0, 30, 60}, Rows.Select(c => c.Top));
            Assert.Equal("", Item("txtNameAdd").Text + Item("txtInitAdd").Text);
            Assert.True(Item("toolstripClear").Enabled);
        }

        [Fact]
        public void Select_ColoursTheRowAndEnablesItsActions_EmptyPanelDeselects()
        {
            Add("Alice", "15");
            Add("Orc", "20", "NPC");

            // Rows[1] is Alice, since Orc's 20 sorts first.
            Select(Rows[1]);
            Assert.Equal(Color.LightBlue, Rows[1].BackColor);
            Assert.Equal(Color.Pink, Rows[0].BackColor);
            Assert.True(new[] {"toolstripRemove", "toolstripSetInit", "toolstripDelay", "toolstripReady"}.All(n => Item(n).Enabled));
            Assert.Equal("Delay|Ready Action", Item("toolstripDelay").Text + "|" + Item("toolstripReady").Text);

            // A click on the empty panel is expected to drop the selection, give Alice back her PC
            // colour and disable the row actions.
            Raise(Get<Panel>(_form, "thePanel"), "OnClick", EventArgs.Empty);
            Assert.Equal(Color.LightGreen, Rows[1].BackColor);
            Assert.False(Item("toolstripRemove").Enabled || Item("toolstripDelay").Enabled);
        }

        [Fact]
        public void Remove_TakesTheSelectedRowAndSlidesTheRestUp_ClearTakesAll()
        {
            Add("Orc", "20", "NPC");
            Add("Alice", "15");
            Add("Bob", "10");

            Select(Rows[0]);
            Item("toolstripRemove").PerformClick();
            // The remaining rows slide up on pool threads; Settle waits until they rest at 0 and
            // 30.
            Settle();
            Assert.Equal("Alice15 Bob10", Names);
            Assert.Equal(new[] {0, 30}, Rows.Select(c => c.Top));
            // The removed row must leave the panel as well as the list.
            Assert.DoesNotContain(Get<Panel>(_form, "thePanel").Controls.OfType<Creature>(), c => c.Name == "Orc");

            Item("toolstripClear").PerformClick();
            Assert.Empty(Rows);
            // Clear is expected to empty both the list and the panel and then disable itself.
            Assert.Empty(Get<Panel>(_form, "thePanel").Controls);
            Assert.False(Item("toolstripClear").Enabled);
        }

        [Fact]
        public void SetInit_MovesTheSelectedRowToItsPlace_NoNumberChangesNothing()
        {
            Add("Orc", "20", "NPC");
            Add("Alice", "15");
            Add("Bob", "10");

            Select(Rows[2]);
            // A non-numeric value is expected to leave the order alone, and Bob stays selected for
            // the next try.
            Item("txtNewInit").Text = "soon";
            Item("toolstripSetInit").PerformClick();
            Assert.Equal("Orc20 Alice15 Bob10", Names);

            Item("txtNewInit").Text = "17";
            Item("toolstripSetInit").PerformClick();
            // Bob at 17 moves in between Orc's 20 and Alice's 15.
            Assert.Equal("Orc20 Bob17 Alice15", Names);
            Assert.Equal(new[] {0, 30, 60}, Rows.Select(c => c.Top));
            Assert.Equal("", Item("txtNewInit").Text);
        }

        [Fact]
        public void DelayAndReady_MarkTheRowAndCanOnlyBeLeft()
        {
            Add("Orc", "20", "NPC");
            Add("Alice", "15");

            Select(Rows[0]);
            // Delaying the selected Orc marks it, writes its note and disables Ready while it
            // stays selected.
            Item("toolstripDelay").PerformClick();
            Assert.Equal(State.Delay, Rows[0].State);
            Assert.Equal("Delaying...", Rows[0].Notes);
            Assert.False(Item("toolstripReady").Enabled);
            Assert.Equal("Stop Delaying", Item("toolstripDelay").Text);

            Select(Rows[1]);
            // A delaying row that is not selected is expected to show gray instead of its kind's
            // colour.
            Assert.Equal(Color.Gray, Rows[0].BackColor);
            Item("txtReady").Text = "attack the door";
            Item("toolstripReady").PerformClick();
            Assert.Equal(State.Ready, Rows[1].State);
            Assert.Equal("Readying (attack the door)", Rows[1].Notes);
            Assert.Equal("", Item("txtReady").Text);
            Assert.Equal("Pop Readied", Item("toolstripReady").Text);
            Assert.False(Item("toolstripDelay").Enabled);

            // With a readied row selected, Delay stays off and the Ready item pops the action,
            // clearing state and note.
            Select(Rows[1]);
            Assert.False(Item("toolstripDelay").Enabled);
            Item("toolstripReady").PerformClick();
            Assert.Equal(State.None, Rows[1].State);
            Assert.Equal("", Rows[1].Notes);

            // Stop Delaying returns the Orc to None, so it shows pink again once deselected.
            Select(Rows[0]);
            Item("toolstripDelay").PerformClick();
            Assert.Equal(State.None, Rows[0].State);
            Select(Rows[1]);
            Assert.Equal(Color.Pink, Rows[0].BackColor);
        }

        private void Drag(Creature c, int rows, bool waitForTheSlide = true)
        {
            // The pointer moves 31 pixels per row, just over a row's 30, so the dragged row
            // crosses into its neighbour's place.
            var panel = Get<Panel>(_form, "thePanel");
            // Left of the rows, so that the pointer's own moves reach none of them.
            int y = c.Top + 10;
            Cursor.Position = panel.PointToScreen(new Point(5, y));
            Raise(c, "OnMouseDown", Mouse(10));
            // The event arguments keep y at 10, so the drag distance reaches the form only through
            // Cursor.Position.
            Cursor.Position = panel.PointToScreen(new Point(5, y + rows * 31));
            Raise(c, "OnMouseMove", Mouse(10));
            // Without the wait, Pump(20) lets the release come while the neighbour is still
            // sliding.
            if (waitForTheSlide) Settle(c);
            else Pump(20);
            Raise(c, "OnMouseUp", Mouse(10));
            Raise(c, "OnMouseClick", Mouse(10));
        }

        [Fact]
        public void Drag_SwapsRowsAndTakesTheNewNeighboursInitiative()
        {
            Add("Orc", "20", "NPC");
            Add("Alice", "15");
            Add("Bob", "10");

            // Orc dropped one row down is expected to take 15, Alice's value, so the list stays
            // descending.
            Drag(Rows[0], 1);
            Assert.Equal("Alice15 Orc15 Bob10", Names);
            Assert.Equal(new[] {0, 30, 60}, Rows.Select(c => c.Top));
            // A drag is not expected to leave the row selected.
            Assert.NotEqual(Color.LightBlue, Rows[1].BackColor);

            // Bob moved up lands between two 15s and also gets 15.
            Drag(Rows[2], -1);
            Assert.Equal("Alice15 Bob15 Orc15", Names);

            // Released while the neighbour still slides, every row still ends in its place.
            Drag(Rows[0], 1, false);
            // Settle was skipped, so 600 ms of pumping gives the slides time to finish.
            Pump(600);
            Assert.Equal(new[] {0, 30, 60}, Rows.Select(c => c.Top));
            Drag(Rows[2], -1, false);
            Pump(600);
            Assert.Equal(new[] {0, 30, 60}, Rows.Select(c => c.Top));
        }

        [Fact]
        public void About_ShowsTheProductAndOkClosesIt()
        {
            string shown = null;
            // The assertions read shown after PerformClick returns, so the About dialog is
            // expected to be modal, read and closed by this timer from inside its loop.
            var timer = new System.Windows.Forms.Timer {Interval = 100};
            timer.Tick += (s, e) =>
            {
                var about = Application.OpenForms.OfType<About>().SingleOrDefault();
                if (about == null) return;
                timer.Stop();
                shown = string.Join(" ", about.Controls.Cast<Control>().Select(c => c.Text));
                about.Controls.OfType<Button>().Single().PerformClick();
            };
            timer.Start();
            Item("toolstripAbout").PerformClick();
            // The added space lets the match require the version to end right after 1.0.0 even
            // when the label's text comes last.
            Assert.Contains("InitiativeTracker 1.0.0 ", shown + " ");
            Assert.Contains("OK", shown);
        }

        [Fact]
        public void Close_YesSavesForTheNextStart()
        {
            Add("Orc", "20", "NPC");
            Add("Alice", "15");
            Select(Rows[0]);
            Item("toolstripDelay").PerformClick();

            // Armed before Close, because the save question blocks inside Close.
            var asked = Answer(DialogResult.Yes);
            _form.Close();
            Assert.Equal(new[] {"Save"}, asked);
            Assert.True(File.Exists("initiatives.sav"));

            // A second form started in the same folder is expected to load the saved rows, with
            // the delay mark, its note and each kind.
            using (var next = Start())
            {
                var rows = Get<List<Creature>>(next, "_creatures");
                Assert.Equal("Orc Alice", string.Join(" ", rows.Select(c => c.Name)));
                Assert.Equal(new[] {Color.Gray, Color.LightGreen}, rows.Select(c => c.BackColor));
                Assert.Equal("Delaying...", rows[0].Notes);
                Assert.False(rows[1].Pc == rows[0].Pc);
                // Cleared so that its close asks nothing.
                Clear(next);
                next.Close();
            }
        }

        [Fact]
        public void Close_CancelKeepsTheWindow_NoDeletesTheSave_EmptyListAsksNothing()
        {
            // With an empty list the close asks nothing, and this file is expected to survive it.
            File.WriteAllText("initiatives.sav", "old");
            _form.Close();
            Assert.True(File.Exists("initiatives.sav"));

            using (var form = Start())
            {
                // Filled directly, because the Add helper works only on _form.
                Get<ToolStripItem>(form, "txtNameAdd").Text = "Orc";
                Get<ToolStripItem>(form, "txtInitAdd").Text = "20";
                Get<ToolStripItem>(form, "toolstripAdd").PerformClick();

                // Cancel is expected to keep the form open after one question.
                var asked = Answer(DialogResult.Cancel);
                form.Close();
                Assert.Single(asked);
                Assert.True(form.Visible);

                // No is expected to close it after one question and delete the old save file.
                asked = Answer(DialogResult.No);
                form.Close();
                Assert.Single(asked);
                Assert.False(File.Exists("initiatives.sav"));
            }
        }

        [Fact]
        public void StartServer_PublishesEveryChangeUntilStopped()
        {
            // With nothing listening yet, the click is expected to show one dialog and leave the
            // item at Start Server.
            var shown = Answer(DialogResult.OK);
            Item("toolstripServer").PerformClick();
            Assert.Single(shown);
            Assert.Equal("Start Server", Item("toolstripServer").Text);

            var lines = new List<string>();
            // Starts InitiativeTrackerService.exe under mono from the tests' output folder and
            // captures its console output.
            var stub = Process.Start(new ProcessStartInfo("mono", "InitiativeTrackerService.exe")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // A thread of its own, so that no pool thread waits on the pipe.
            new Thread(() =>
            {
                // Lines are added under the lock because this thread and Last both use the list.
                for (string line; (line = stub.StandardOutput.ReadLine()) != null;) lock (lines) lines.Add(line);
            }) {IsBackground = true}.Start();
            // Pumps for up to about 10 s until the count-th line has come, so the form's calls can
            // finish, and returns it; on timeout it returns all lines joined, so the failing
            // assertion shows them.
            string Last(int count)
            {
                for (int i = 0; i < 200 && lines.Count < count; i++) Pump(50);
                lock (lines) return lines.Count >= count ? lines[count - 1] : string.Join("\n", lines);
            }

            try
            {
                Assert.StartsWith("Tracker service stand-in listening", Last(1));
                // Now the click registers: the service prints tracker 1, then the first update,
                // whose list is empty.
                shown = Answer(DialogResult.OK);
                Item("toolstripServer").PerformClick();
                Assert.Single(shown);
                Assert.Equal("Tracker 1 registered", Last(2));
                Assert.Equal("Stop Server - Tracker 1", Item("toolstripServer").Text);
                Assert.Equal("Tracker 1: ", Last(3));

                Add("Alice", "15");
                Add("Orc", "20", "NPC");
                Assert.Equal("Tracker 1: 20 Orc, 15 Alice", Last(5));
                Select(Rows[0]);
                Item("toolstripDelay").PerformClick();
                Assert.Equal("Tracker 1: 20 Orc Delaying..., 15 Alice", Last(6));
                Item("toolstripRemove").PerformClick();
                // The removal's update is expected once the slide is done; Settle lets the pool
                // threads finish first.
                Settle();
                Assert.Equal("Tracker 1: 15 Alice", Last(7));

                // Stopping is expected to end the updates, so Bob's add leaves the count at seven.
                Item("toolstripServer").PerformClick();
                Assert.Equal("Start Server", Item("toolstripServer").Text);
                Add("Bob", "10");
                Pump(300);
                Assert.Equal(7, lines.Count);

                // A change that can't reach the service shows why instead of ending the program.
                shown = Answer(DialogResult.OK);
                Item("toolstripServer").PerformClick();
                Assert.Equal("Tracker 2: 15 Alice, 10 Bob", Last(9));
                // With the service gone, Carol's update is expected to show one dialog while the
                // test goes on.
                stub.Kill();
                stub.WaitForExit();
                shown = Answer(DialogResult.OK);
                Add("Carol", "5");
                Assert.Single(shown);
                Item("toolstripServer").PerformClick();
            }
            finally
            {
                // The service process is killed even when an assertion fails, so it stops
                // listening at the service address before other runs.
                if (!stub.HasExited) stub.Kill();
            }
        }
    }
}
