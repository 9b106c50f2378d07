/*
 * A control that draws a black-to-white gradient bar with three triangular handles and lets the
 * user drag them to set three levels in 0..255. The committed values live in three fields, while a
 * drag keeps its handle index and a preview value in dragHandle and dragValue, which Values()
 * overlays for painting and hit-testing. Mouse down picks a handle, mouse move clamps the preview
 * between the committed neighbours, and mouse up commits it through the property setter, which
 * clamps to 0..255, repaints and raises that handle's event only on a change. Setting a property
 * directly clamps only to 0..255, not between neighbours.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Demo
{
    /// <summary>
    /// 色阶: a black-to-white bar with a black, a grey and a white handle for the left, middle and
    /// right levels (0..255). A handle is dragged with the mouse and its value is set on release,
    /// kept between its neighbours.
    /// </summary>
    public class Level : Control
    {
        /// <summary>
        /// Half the width of a handle's triangle and the bar's inset on each side, so handles at 0
        /// and 255 stay inside the control.
        /// </summary>
        private const int HandleSize = 5;
        /// <summary>
        /// Handles hang from the bar's bottom edge down to the control's bottom edge.
        /// </summary>
        private const int BarHeight = 10;

        private int leftValue = 0;
        private int middleValue = 126;
        private int rightValue = 255;

        /// <summary>
        /// The handle being dragged (0 left, 1 middle, 2 right, -1 none) and its value so far.
        /// </summary>
        private int dragHandle = -1;
        /// <summary>
        /// Only shown while a drag is in progress; the fields are untouched until release, so each
        /// change event fires at most once per drag.
        /// </summary>
        private int dragValue;

        public event EventHandler LeftValueChanged;
        public event EventHandler MiddleValueChanged;
        public event EventHandler RightValueChanged;

        public Level()
        {
            // ResizeRedraw is needed because every handle position depends on Width.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public int LeftValue
        {
            get { return leftValue; }
            set { SetValue(ref leftValue, value, LeftValueChanged); }
        }

        public int MiddleValue
        {
            get { return middleValue; }
            set { SetValue(ref middleValue, value, MiddleValueChanged); }
        }

        public int RightValue
        {
            get { return rightValue; }
            set { SetValue(ref rightValue, value, RightValueChanged); }
        }

        /// <summary>
        /// Clamps before comparing, so 300 is stored as 255, and setting an unchanged value neither
        /// repaints nor raises the event. The field is set before the handler runs, so a handler
        /// reading the property sees the new value.
        /// </summary>
        private void SetValue(ref int field, int value, EventHandler changed)
        {
            value = Math.Min(Math.Max(value, 0), 255);
            if (field != value)
            {
                field = value;
                Invalidate();
                if (changed != null)
                {
                    changed(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Committed values, with the dragged handle's entry replaced by its preview value.
        /// </summary>
        private int[] Values()
        {
            int[] values = { leftValue, middleValue, rightValue };
            if (dragHandle >= 0)
            {
                values[dragHandle] = dragValue;
            }
            return values;
        }

        /// <summary>
        /// Maps 0..255 to HandleSize..Width-HandleSize-1 with truncating division: with Width 266
        /// the span is 255, so 126 gives x 131 and 255 gives x 260.
        /// </summary>
        private int ToX(int value)
        {
            return HandleSize + value * (Width - 2 * HandleSize - 1) / 255;
        }

        private int ToValue(int x)
        {
            // Inverse of ToX, rounded; the Math.Max keeps a very narrow control from dividing by
            // zero. x outside the bar gives values below 0 or above 255, which Drag clamps.
            return (int)Math.Round((x - HandleSize) * 255.0 / Math.Max(Width - 2 * HandleSize - 1, 1));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle bar = new Rectangle(HandleSize, 0, Width - 2 * HandleSize, BarHeight);
            using (LinearGradientBrush brush = new LinearGradientBrush(bar, Color.Black, Color.White, LinearGradientMode.Horizontal))
            {
                e.Graphics.FillRectangle(brush, bar);
            }
            Color[] colours = { Color.Black, Color.Gray, Color.White };
            int[] values = Values();
            for (int handle = 0; handle < 3; handle++)
            {
                int x = ToX(values[handle]);
                // Apex at the bar's bottom edge at the value's x, base along the control's bottom,
                // 2 * HandleSize wide.
                Point[] triangle = { new Point(x, BarHeight), new Point(x - HandleSize, Height - 1), new Point(x + HandleSize, Height - 1) };
                using (SolidBrush brush = new SolidBrush(colours[handle]))
                {
                    e.Graphics.FillPolygon(brush, triangle);
                }
                e.Graphics.DrawPolygon(Pens.DimGray, triangle);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int[] values = Values();
            int nearest = -1;
            for (int handle = 0; handle < 3; handle++)
            {
                int distance = Math.Abs(ToX(values[handle]) - e.X);
                // A click counts only within HandleSize + 1 pixels of a handle; when two handles
                // are equally near, the strict comparison keeps the lower index.
                if (distance <= HandleSize + 1 && (nearest < 0 || distance < Math.Abs(ToX(values[nearest]) - e.X)))
                {
                    nearest = handle;
                }
            }
            if (nearest >= 0)
            {
                // The preview starts at the handle's current value, so a press without movement
                // shows no change.
                dragValue = values[nearest];
                dragHandle = nearest;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragHandle >= 0)
            {
                Drag(e.X);
            }
        }

        /// <summary>
        /// Moves the dragged handle to x, kept between its neighbours.
        /// </summary>
        private void Drag(int x)
        {
            // Bounds come from the committed neighbours: left 0..middle, middle left..right, right
            // middle..255.
            int low = dragHandle == 0 ? 0 : (dragHandle == 1 ? leftValue : middleValue);
            int high = dragHandle == 2 ? 255 : (dragHandle == 1 ? rightValue : middleValue);
            // With left 50 and right 200, dragging the middle handle to a point worth 230 gives
            // 200.
            dragValue = Math.Min(Math.Max(ToValue(x), low), high);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (dragHandle >= 0)
            {
                // The release point counts even when no move event reached it.
                Drag(e.X);
                int handle = dragHandle;
                // Cleared before the setter runs, so Values and any change handler see the
                // committed values rather than a drag.
                dragHandle = -1;
                if (handle == 0)
                {
                    LeftValue = dragValue;
                }
                else if (handle == 1)
                {
                    MiddleValue = dragValue;
                }
                else
                {
                    RightValue = dragValue;
                }
                // SetValue repaints only on a change; this repaints in the other case too.
                Invalidate();
            }
        }
    }
}
