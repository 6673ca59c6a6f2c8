namespace Rotation
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// Rotary knob turned by dragging with the left mouse button; value is the pointer's angle in
    /// degrees, clockwise from straight up, between the stops at -150 and +150.
    /// </summary>
    public class RatationCtrl : UserControl
    {
        public double value;

        public RatationCtrl()
        {
            this.Paint += new PaintEventHandler(this.RatationCtrl_Paint);
            this.MouseDown += new MouseEventHandler(this.RatationCtrl_Mouse);
            this.MouseMove += new MouseEventHandler(this.RatationCtrl_Mouse);
        }

        private void RatationCtrl_Mouse(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            double angle = Math.Atan2(e.X - (this.Width / 2.0), (this.Height / 2.0) - e.Y) * 180.0 / Math.PI;
            // The arc between the stops is out of reach, so a drag into it leaves the knob at the
            // stop on its own side.
            if (Math.Abs(angle) > 150.0)
            {
                angle = (this.value < 0.0) ? -150.0 : 150.0;
            }
            this.value = angle;
            this.Invalidate();
        }

        private void RatationCtrl_Paint(object sender, PaintEventArgs e)
        {
            float r = (Math.Min(this.Width, this.Height) / 2f) - 4f;
            float x = this.Width / 2f;
            float y = this.Height / 2f;
            double a = this.value * Math.PI / 180.0;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.FillEllipse(Brushes.Silver, x - r, y - r, 2f * r, 2f * r);
            e.Graphics.DrawEllipse(Pens.Black, x - r, y - r, 2f * r, 2f * r);
            using (Pen pen = new Pen(Color.Black, 3f))
            {
                e.Graphics.DrawLine(pen, x, y, x + (float)(r * Math.Sin(a)), y - (float)(r * Math.Cos(a)));
            }
        }
    }
}
