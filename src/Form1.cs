/*
 * Keeps an initiative order as a list of Creature rows stacked in a scrolling panel, highest
 * initiative first. Left-dragging a row swaps it with its neighbours as it passes them, animates
 * each displaced row on a pool thread, and on release copies a neighbour's Init so the row keeps
 * its new place. Toolbar handlers find the selected row by its LightBlue back color, change its
 * state or initiative, then call UpdateList to recolor and re-lay out. Once a tracker is
 * registered with the service, UpdateData sends a serialized snapshot of the whole list after each
 * change. The list is read from initiatives.sav on load and saved or deleted on close.
 */
using InitiativeTrackerCommon;
using InitiativeTrackerCommon.InitiativeTrackerService;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace InitiativeTracker
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set by a left-button press on a row and cleared on release; the move handler does
        /// nothing while it is false.
        /// </summary>
        private bool _dragging;
        private List<Creature> _creatures = new List<Creature>();
        /// <summary>
        /// Negative of the press point's Y inside the row, so adding it to the cursor's panel Y
        /// keeps the grab point under the cursor.
        /// </summary>
        private int _mousey;
        /// <summary>
        /// Reference Y for swap detection; it shifts by 30 on each swap, so each further swap needs
        /// another 16 pixels of travel past the new reference.
        /// </summary>
        private int _origposy;
        /// <summary>
        /// Net swaps in the current drag, positive for downward and negative for upward. It is only
        /// reset on the next press, so ClickPanel also uses it to ignore the click that ends a
        /// moving drag.
        /// </summary>
        private int _poschanged;
        private Panel _placeHolder;
        /// <summary>
        /// Written by ClickPanel; the toolbar handlers locate the selection by back color instead.
        /// </summary>
        private Creature _selectedPanel;
        private bool _connected;
        private InitiativeTrackerServiceClient _client;

        /// <summary>
        /// Tracker id returned by RegisterTracker and sent with every update.
        /// </summary>
        private int _trackerId;
        /// <summary>
        /// Fresh GUID string per registration, sent with the id on each update.
        /// </summary>
        private string _password;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Recoloring also removes any LightBlue highlight, so every selection-dependent button is
        /// disabled and relabelled here. Rows are placed by list index: with 30-pixel rows and the
        /// panel scrolled by 45, the third row (ctr 2) lands at 60 - 45 = 15.
        /// </summary>
        private void UpdateList(bool updateServer)
        {
            int ctr = 0;
            foreach (Creature p in _creatures)
            {
                Color color = p.Pc ? Color.LightGreen : Color.Pink;
                if (p.State == State.Delay)
                {
                    color = Color.Gray;
                }

                // Checked after Delay, so a Ready row is red.
                if (p.State == State.Ready)
                {
                    color = Color.Red;
                }

                p.BackColor = color;
                p.Location = new Point(12, (p.Height*ctr) - thePanel.VerticalScroll.Value);
                ctr++;
            }

            toolstripRemove.Enabled = false;
            toolstripDelay.Enabled = false;
            toolstripReady.Enabled = false;
            toolstripSetInit.Enabled = false;
            toolstripDelay.Text = Properties.Resources.Delay;
            toolstripReady.Text = Properties.Resources.Ready;
            // Clear is usable only while there are rows.
            toolstripClear.Enabled = _creatures.Count > 0;

            if (updateServer) UpdateData();
        }



        /// <summary>
        /// Any failure is swallowed, including a missing save file; an empty saved list throws at
        /// the Count - 1 index and is caught as well, leaving _placeHolder null.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                SerialObject so = Serials.Deserialize("initiatives.sav");

                _creatures = so.Creatures;

                foreach (Creature c in _creatures)
                {
                    // Loaded rows get the same four mouse handlers as rows made by
                    // GenerateCreature, so they can be dragged and selected.
                    c.MouseClick += ClickPanel;
                    c.MouseDown += MouseDownHandler;
                    c.MouseMove += MouseMoveHandler;
                    c.MouseUp += MouseUpHandler;
                    thePanel.Controls.Add(c);
                }

                UpdateList(false);

                // Placeholder panel takes the size and position of the last row.
                _placeHolder = new Panel();
                _placeHolder.Size = _creatures[_creatures.Count - 1].Size;
                _placeHolder.Location = _creatures[_creatures.Count - 1].Location;
                _placeHolder.SendToBack();
                thePanel.Controls.Add(_placeHolder);
            }
            catch
            {
                //ignored
            }

            // Outside the try so the PC/NPC choice is set even when loading fails.
            cmbPCAdd.SelectedIndex = 0;
        }

        /// <summary>
        /// Every row needs these handlers for selection and dragging to work.
        /// </summary>
        private Creature GenerateCreature(string name, int init, bool pc)
        {
            Creature c = new Creature(name, init, pc);
            c.MouseClick += ClickPanel;
            c.MouseDown += MouseDownHandler;
            c.MouseMove += MouseMoveHandler;
            c.MouseUp += MouseUpHandler;
            return c;
        }

        /// <summary>
        /// Walks back from the end past every row whose Init is at or below the new one, so a new
        /// row goes ahead of ties: adding 15 to [20, 15, 10] stops at index 1, giving [20, 15(new),
        /// 15, 10]. Only the list and control collection change; callers re-lay out afterwards.
        /// </summary>
        private void AddCreature(Creature c)
        {
            int idx = _creatures.Count;
            while (idx > 0 && c.Init >= _creatures[idx - 1].Init) idx--;
            _creatures.Insert(idx, c);
            thePanel.Controls.Add(c);
        }

        /// <summary>
        /// After a downward move the row takes the Init of the row now above it, after an upward
        /// move that of the row below, so its value matches its new place: dragging the 20 in [20,
        /// 15, 10] down one gives [15, 20, 10], then Init 15.
        /// </summary>
        private void MouseUpHandler(object sender, MouseEventArgs e)
        {
            Creature s = sender as Creature;
            if (!_dragging) return;
            _dragging = false;
            if (_poschanged > 0)
            {
                //Moved down move up
                int idx = _creatures.IndexOf(s);
                // A net positive count means the row ended below index 0, so idx - 1 exists.
                _creatures[idx].Init = _creatures[idx - 1].Init;
            }

            if (_poschanged < 0)
            {
                //Moved up move down
                int idx = _creatures.IndexOf(s);
                _creatures[idx].Init = _creatures[idx + 1].Init;
            }


            // An empty rectangle releases the cursor confinement set on press.
            Cursor.Clip = new Rectangle();
            s?.Invalidate();
            Refresh();

            // Only a drag with a net move re-lays out the rows and sends the new order.
            if (_poschanged != 0)
            {
                UpdateList(true);
            }
        }

        /// <summary>
        /// The row follows the cursor vertically while its X stays fixed.
        /// </summary>
        private void MouseMoveHandler(object sender, MouseEventArgs e)
        {
            Creature s = sender as Creature;
            if (!_dragging || s == null) return;
            Point p = new Point();
            p.X = s.Location.X;
            p.Y = thePanel.PointToClient(MousePosition).Y;
            p.Offset(0, _mousey);
            s.Location = p;

            // Moving more than 16 pixels below the reference swaps the row with the next entry:
            // with reference 60, a Y of 77 gives 17, a swap, and a new reference of 90.
            if (p.Y - _origposy > 16)
            {
                int idx = _creatures.IndexOf(s);
                if (idx < _creatures.Count - 1)
                {
                    _poschanged++;
                    var temp = _creatures[idx + 1];
                    _creatures[idx + 1] = _creatures[idx];
                    _creatures[idx] = temp;
                    // The displaced row now sits at idx and slides up 30 one-pixel steps without
                    // blocking the drag.
                    ThreadPool.QueueUserWorkItem(MovePanelUp, _creatures[idx]); //For delay animation
                    _origposy += 30;
                }
            }
            else if (p.Y - _origposy < -16)
            {
                int idx = _creatures.IndexOf(s);
                // The top row cannot move further up, so no swap happens there.
                if (idx > 0)
                {
                    _poschanged--;
                    var temp = _creatures[idx - 1];
                    _creatures[idx - 1] = _creatures[idx];
                    _creatures[idx] = temp;
                    ThreadPool.QueueUserWorkItem(MovePanelDown, _creatures[idx]);
                    _origposy -= 30;
                }
            }
        }

        private void MouseDownHandler(object sender, MouseEventArgs e)
        {
            Creature s = sender as Creature;

            if (s == null) return;
            // Only the left button starts a drag.
            if (e.Button != MouseButtons.Left) return;
            _poschanged = 0;
            _dragging = true;
            _mousey = -e.Y;
            _origposy = s.Location.Y;


            // Confines the cursor to a strip 10 pixels wide, built in form client coordinates and
            // converted to screen coordinates, so the drag stays vertical.
            int left = PointToClient(MousePosition).X - s.Location.X;
            int top = PointToClient(MousePosition).Y - s.Location.Y - 10;
            int height = ClientSize.Height - (s.Height - top - 10);
            Cursor.Clip = RectangleToScreen(new Rectangle(left, top, 10, height)); //x, y, width, height
            // Brought to front so the dragged row draws over the rows it passes.
            s.BringToFront();
            s.Invalidate();
        }

        /// <summary>
        /// Runs on a pool thread; the loop ends after 30 steps of at most one pixel.
        /// </summary>
        private void MovePanelDown(object c)
        {
            var cr = (Creature)c;
            for (int i = 0; i < 30; i++)
            {
                // Thirty 5 ms sleeps spread the slide over at least 150 ms.
                Thread.Sleep(5);
                MovePanel(cr, 1);
            }
        }

        /// <summary>
        /// Lets MovePanel hand itself to the UI thread through Invoke.
        /// </summary>
        private delegate void MovePanelCallback(Creature cr, int direction);

        /// <summary>
        /// Mirror of MovePanelDown, stepping one pixel up at a time.
        /// </summary>
        private void MovePanelUp(object c)
        {
            var cr = (Creature)c;
            for (int i = 0; i < 30; i++)
            {
                Thread.Sleep(5);
                MovePanel(cr, -1);
            }
        }

        /// <summary>
        /// From a pool thread, Invoke blocks until the UI thread runs this method again with the
        /// same arguments, which then takes the else branch.
        /// </summary>
        private void MovePanel(Creature cr, int direction)
        {
            if (cr.InvokeRequired)
            {
                MovePanelCallback d = MovePanel;
                Invoke(d, new object[] {cr, direction});
            }
            // A step never takes the row past its place in the list, where a redraw may already
            // have put it.
            else if ((_creatures.IndexOf(cr) * cr.Height - thePanel.VerticalScroll.Value - cr.Location.Y) * direction > 0)
            {
                // Example with 30-pixel rows and no scroll: a row at index 2 has target 60; at Y
                // 75 moving up, (60 - 75) * -1 = 15 is positive, so it moves to 74, and it stops
                // once it reaches 60.
                cr.Location = new Point(cr.Location.X, cr.Location.Y + direction);
            }
        }



        private void ClickPanel(object sender, MouseEventArgs e)
        {
            _selectedPanel = sender as Creature;
            // Skips the click ending a drag that moved, and senders that are not rows.
            if (_poschanged != 0 || _selectedPanel == null) return;
            // Clears the previous highlight first, so at most one row is LightBlue.
            UpdateList(false);
            _selectedPanel.BackColor = Color.LightBlue;
            toolstripRemove.Enabled = true;
            toolstripSetInit.Enabled = true;
            switch (_selectedPanel.State)
            {
                case State.None:
                    toolstripDelay.Enabled = true;
                    toolstripReady.Enabled = true;
                    toolstripDelay.Text = Properties.Resources.Delay;
                    toolstripReady.Text = Properties.Resources.ReadyAction;
                    break;
                case State.Delay:
                    toolstripDelay.Enabled = true;
                    toolstripReady.Enabled = false;
                    toolstripDelay.Text = Properties.Resources.StopDelaying;
                    toolstripReady.Text = Properties.Resources.ReadyAction;
                    break;
                case State.Ready:
                    toolstripDelay.Enabled = false;
                    toolstripReady.Enabled = true;
                    toolstripDelay.Text = Properties.Resources.Delay;
                    toolstripReady.Text = Properties.Resources.PopReadied;
                    break;
                default:
                    // Any other State value throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Clicking the form background deselects, as clicking the panel does.
        /// </summary>
        private void Form1_Click(object sender, EventArgs e)
        {
            ThePanel_Click(sender, e);
        }

        private void ToolstripAdd_Click(object sender, EventArgs e)
        {
            // Needs a non-empty name and an integer initiative; otherwise the fields are only
            // cleared.
            if (txtNameAdd.Text != string.Empty && int.TryParse(txtInitAdd.Text, out int init))
            {
                // PC only when the combo text equals the PC resource string.
                bool isPc = cmbPCAdd.Text == Properties.Resources.PC;
                var c = GenerateCreature(txtNameAdd.Text, init, isPc);
                AddCreature(c);
                UpdateList(true);

                // The first row creates the placeholder; later adds move it to the last row's
                // position.
                if (_creatures.Count == 1)
                {
                    _placeHolder = new Panel();
                    _placeHolder.Size = _creatures[_creatures.Count - 1].Size;
                    _placeHolder.Location = _creatures[_creatures.Count - 1].Location;
                    _placeHolder.SendToBack();
                    thePanel.Controls.Add(_placeHolder);
                }
                else
                {
                    _placeHolder.Location = _creatures[_creatures.Count - 1].Location;
                    _placeHolder.SendToBack();
                }
            }

            // Cleared whether or not a row was added.
            txtNameAdd.Text = string.Empty;
            txtInitAdd.Text = string.Empty;
            txtNameAdd.Focus();
        }

        private void ToolstripRemove_Click(object sender, EventArgs e)
        {
            int selectedIndex = -1;
            // The selected row is the one whose color is LightBlue.
            for (var i = 0; i < _creatures.Count; i++)
            {
                if (_creatures[i].BackColor == Color.LightBlue)
                {
                    selectedIndex = i;
                }
            }

            if (selectedIndex <= -1) return;
            var c = _creatures[selectedIndex];
            _creatures.Remove(c);
            thePanel.Controls.Remove(c);
            // Each row after the removed one slides up on its own pool thread.
            for (var i = selectedIndex; i < _creatures.Count; i++)
            {
                ThreadPool.QueueUserWorkItem(MovePanelUp, _creatures[i]);
            }

            UpdateData();

            // An empty list drops the placeholder reference.
            if (_creatures.Count == 0)
            {
                _placeHolder = null;
            }
            else
            {
                _placeHolder.Location = _creatures[_creatures.Count - 1].Location;
                _placeHolder.SendToBack();
            }
        }

        private void ToolstripDelay_Click(object sender, EventArgs e)
        {
            foreach (var c in _creatures)
            {
                // Only the highlighted row is changed; it stays LightBlue, so the buttons are set
                // here to match its new state.
                if (c.BackColor != Color.LightBlue) continue;
                if (c.State == State.None)
                {
                    c.Notes = "Delaying...";
                    c.State = State.Delay;
                    toolstripDelay.Enabled = true;
                    toolstripReady.Enabled = false;
                    toolstripDelay.Text = Properties.Resources.StopDelaying;
                    toolstripReady.Text = Properties.Resources.ReadyAction;
                }
                else
                {
                    // Reached from Delay, since ClickPanel disables this button for Ready rows.
                    c.Notes = string.Empty;
                    c.State = State.None;
                    toolstripDelay.Enabled = true;
                    toolstripReady.Enabled = true;
                    toolstripDelay.Text = Properties.Resources.Delay;
                    toolstripReady.Text = Properties.Resources.ReadyAction;
                }

                UpdateData();
            }
        }

        private void ToolstripReady_Click(object sender, EventArgs e)
        {
            foreach (var c in _creatures)
            {
                if (c.BackColor != Color.LightBlue) continue;
                if (c.State == State.None)
                {
                    // The readied action text is kept in the notes: "cast" becomes "Readying
                    // (cast)".
                    c.Notes = "Readying (" + txtReady.Text + ")";
                    c.State = State.Ready;
                    toolstripDelay.Enabled = false;
                    toolstripReady.Enabled = true;
                    toolstripDelay.Text = Properties.Resources.Delay;
                    toolstripReady.Text = Properties.Resources.PopReadied;
                    txtReady.Text = string.Empty;
                }
                else
                {
                    // Pops a readied action and returns the row to State.None.
                    c.Notes = string.Empty;
                    c.State = State.None;
                    toolstripDelay.Enabled = true;
                    toolstripReady.Enabled = true;
                    toolstripDelay.Text = Properties.Resources.Delay;
                    toolstripReady.Text = Properties.Resources.ReadyAction;
                }

                UpdateData();
            }
        }

        private void ToolstripSetInit_Click(object sender, EventArgs e)
        {
            int selectedIndex = -1;
            for (var i = 0; i < _creatures.Count; i++)
            {
                if (_creatures[i].BackColor == Color.LightBlue)
                {
                    selectedIndex = i;
                }
            }

            // With no selection or a non-numeric value only the text box is cleared.
            if (selectedIndex > -1 && int.TryParse(txtNewInit.Text, out int newInit))
            {
                var c = _creatures[selectedIndex];
                // Removing before reinserting lets AddCreature put the row at its sorted place for
                // the new value.
                _creatures.Remove(c);
                c.Init = newInit;
                AddCreature(c);
                UpdateList(true);
            }

            txtNewInit.Text = string.Empty;
        }

        private void ToolstripClear_Click(object sender, EventArgs e)
        {
            // Removes every control in the panel, the placeholder included.
            thePanel.Controls.Clear();
            _creatures.Clear();
            // Disables the buttons and sends the empty list when connected.
            UpdateList(true);
        }

        private void ToolstripAbout_Click(object sender, EventArgs e)
        {
            About a = new About();
            a.ShowDialog();
        }

        /// <summary>
        /// Recoloring drops the highlight and disables the selection buttons.
        /// </summary>
        private void ThePanel_Click(object sender, EventArgs e)
        {
            UpdateList(false);
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // With no rows the form closes without asking.
            if (_creatures.Count <= 0) return;
            DialogResult r = MessageBox.Show(Properties.Resources.SaveQuestion, Properties.Resources.Save,
                MessageBoxButtons.YesNoCancel);
            switch (r)
            {
                case DialogResult.Cancel:

                    // Cancel keeps the form open.
                    e.Cancel = true;
                    break;
                case DialogResult.Yes:
                    //save current inits
                    var so = new SerialObject {Creatures = _creatures};
                    Serials.Serialize("initiatives.sav", so);
                    break;
                case DialogResult.No:
                    // Deleting the file makes the next start load nothing.
                    File.Delete("initiatives.sav");
                    break;
                // A Yes/No/Cancel box does not return these; they are listed so that only unknown
                // values reach the throwing default.
                case DialogResult.None:
                case DialogResult.OK:
                case DialogResult.Abort:
                case DialogResult.Retry:
                case DialogResult.Ignore:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void ToolstripServer_Click(object sender, EventArgs e)
        {
            // The button text doubles as the state; the start branch sets it to the StopServer
            // resource followed by the tracker id.
            if (toolstripServer.Text.Contains("Stop Server"))
            {
                // Cleared first so UpdateData stops sending.
                _connected = false;
                _client.Abort();
                _client = null;
                toolstripServer.Text = Properties.Resources.StartServer;
            }
            else
            {
                try
                {
                    // Plain HTTP binding to the address in Data.ServiceUrl.
                    _client = new InitiativeTrackerServiceClient(new System.ServiceModel.BasicHttpBinding(),
                        new System.ServiceModel.EndpointAddress(Data.ServiceUrl));
                    _password = Guid.NewGuid().ToString();
                    // Registers with the new password; the returned id is shown to the user.
                    _trackerId = _client.RegisterTracker(_password);
                    MessageBox.Show(Properties.Resources.ServerStarted + _trackerId);
                    toolstripServer.Text = Properties.Resources.StopServer + _trackerId;
                    _connected = true;
                    // Sends the current list right after connecting.
                    UpdateData();
                }
                catch (Exception ex)
                {
                    // On failure the client is aborted and _connected stays false, so nothing is
                    // sent.
                    _client?.Abort();
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Does nothing until connected; otherwise sends the whole list as bytes with the id and
        /// password. A failed call is only shown in a message box, and the connection stays marked
        /// as open.
        /// </summary>
        private void UpdateData()
        {
            if (!_connected) return;
            var s = new SerialObject {Creatures = _creatures};
            var bytes = Serials.SerializeBytes(s);
            try
            {
                _client.UpdateTracker(_trackerId, _password, bytes);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
