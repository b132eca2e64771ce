/*
 * Creature is a row control in the initiative list that can be saved and restored through
 * ISerializable. GetObjectData writes the name, initiative, player-character flag, state (as an
 * int) and notes. The serialization constructor passes the first three to the public constructor
 * and then restores state and notes. The Init, State and Notes setters invalidate the panel, so
 * OnPaint redraws the three text columns. Pc can be set only at construction.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace InitiativeTrackerCommon
{
    /// <summary>
    /// One 30-pixel row of the initiative list. It draws its own text instead of holding labels, so
    /// a press anywhere on the row reaches its own mouse events.
    /// </summary>
    [Serializable]
    public class Creature : Panel, ISerializable
    {
        private int _init;
        private string _notes = string.Empty;
        private State _state;

        public Creature(string name, int init, bool pc)
        {
            Name = name;
            _init = init;
            Pc = pc;
            Size = new Size(640, 30);
            BorderStyle = BorderStyle.FixedSingle;
            // Double buffering cuts flicker when a setter's Invalidate repaints the row.
            DoubleBuffered = true;
        }

        // A Control is not serializable itself, so only the creature's own data is written.
        protected Creature(SerializationInfo info, StreamingContext context)
            : this(info.GetString("Name"), info.GetInt32("Init"), info.GetBoolean("Pc"))
        {
            // The int is cast straight back to State, so it relies on the value that GetObjectData
            // wrote.
            _state = (State) info.GetInt32("State");
            _notes = info.GetString("Notes");
        }

        public int Init
        {
            get => _init;
            set
            {
                _init = value;
                // Without Invalidate, the row would keep showing the old number until something
                // else repainted it.
                Invalidate();
            }
        }

        public bool Pc { get; }

        public State State
        {
            get => _state;
            set
            {
                _state = value;
                Invalidate();
            }
        }

        public string Notes
        {
            get => _notes;
            set
            {
                _notes = value;
                Invalidate();
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These keys must match the ones the serialization constructor reads, because a
            // missing key throws SerializationException.
            info.AddValue("Name", Name);
            info.AddValue("Init", _init);
            info.AddValue("Pc", Pc);
            info.AddValue("State", (int) _state);
            info.AddValue("Notes", _notes);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Initiative, name and notes begin at x 6, 50 and 300, all at y 7.
            TextRenderer.DrawText(e.Graphics, _init.ToString(), Font, new Point(6, 7), ForeColor);
            TextRenderer.DrawText(e.Graphics, Name, Font, new Point(50, 7), ForeColor);
            TextRenderer.DrawText(e.Graphics, _notes, Font, new Point(300, 7), ForeColor);
        }
    }
}
