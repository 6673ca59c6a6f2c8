/*
 * Draws a 256-column bar curve shaped by three RatationCtrl knobs. A timer polls the knob values
 * on each tick, stores any changed reading in L1, L2 or L3, and calls recalc. recalc refills data
 * and invalidates histobox, whose Paint handler draws each entry as a vertical gray bar rising
 * from the baseline at y = min.
 */
namespace Equalizer
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Rotation;

    public class Form1 : Form
    {
        private IContainer components = null;
        private PictureBox histobox;
        /// <summary>
        /// Last knob readings: recalc reads them, and the tick handler compares new readings
        /// against them to detect change.
        /// </summary>
        private double L1;
        private double L2;
        private double L3;
        private int L_max;
        private int L_min;
        private double norm = 1.4;
        private double norm1 = 20.0;
        private RatationCtrl ratationCtrl1;
        private RatationCtrl ratationCtrl2;
        private RatationCtrl ratationCtrl3;
        private Label label1;
        private Label label2;
        private Label label3;
        /// <summary>
        /// One bar height per pixel column of the 256-pixel-wide histobox.
        /// </summary>
        private int[] data = new int[0x100];
        /// <summary>
        /// Serves as both the baseline y and the maximum bar height.
        /// </summary>
        private int min = 150;
        private Timer timer1;

        public Form1()
        {
            this.InitializeComponent();
            this.L1 = this.ratationCtrl1.value;
            this.L2 = this.ratationCtrl2.value;
            this.L3 = this.ratationCtrl3.value;
            // InitializeComponent must run first so the knobs and histobox exist, and recalc fills
            // data before the first paint.
            this.recalc();
            // With norm1 = 20, these become 7 and -7.
            this.L_max = (int)(150.0 / this.norm1);
            this.L_min = (int)(-150.0 / this.norm1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void histobox_Paint(object sender, PaintEventArgs e)
        {
            // Heights are clamped to 0..min so each bar stays inside the box, and index i doubles
            // as the x coordinate.
            for (int i = 0; i < this.data.Length; i++)
            {
                int height = this.data[i];
                if (height < 0)
                {
                    height = 0;
                }
                if (height > this.min)
                {
                    height = this.min;
                }
                e.Graphics.DrawLine(Pens.Gray, i, this.min, i, this.min - height);
            }
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.histobox = new PictureBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.ratationCtrl3 = new RatationCtrl();
            this.ratationCtrl2 = new RatationCtrl();
            this.ratationCtrl1 = new RatationCtrl();
            this.timer1 = new Timer(this.components);
            ((ISupportInitialize)this.histobox).BeginInit();
            base.SuspendLayout();
            this.histobox.BackColor = SystemColors.ActiveCaption;
            this.histobox.BorderStyle = BorderStyle.FixedSingle;
            this.histobox.Location = new Point(12, 12);
            this.histobox.Name = "histobox";
            this.histobox.Size = new Size(0x100, 0x98);
            this.histobox.TabIndex = 8;
            this.histobox.TabStop = false;
            this.histobox.Paint += new PaintEventHandler(this.histobox_Paint);
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0xcc);
            this.label1.Location = new Point(0x1c, 260);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x1f, 0x12);
            this.label1.TabIndex = 12;
            this.label1.Text = "НЧ";
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0xcc);
            this.label2.Location = new Point(100, 0x103);
            this.label2.Name = "label2";
            this.label2.Size = new Size(30, 0x12);
            this.label2.TabIndex = 13;
            this.label2.Text = "ВЧ";
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0xcc);
            this.label3.Location = new Point(0xcf, 0x103);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x3b, 0x12);
            this.label3.TabIndex = 14;
            this.label3.Text = "Рівень";
            this.ratationCtrl3.Location = new Point(0xc9, 170);
            this.ratationCtrl3.Name = "ratationCtrl3";
            this.ratationCtrl3.Size = new Size(0x40, 0x57);
            this.ratationCtrl3.TabIndex = 11;
            this.ratationCtrl2.Location = new Point(0x52, 170);
            this.ratationCtrl2.Name = "ratationCtrl2";
            this.ratationCtrl2.Size = new Size(0x40, 0x57);
            this.ratationCtrl2.TabIndex = 10;
            this.ratationCtrl1.Location = new Point(12, 170);
            this.ratationCtrl1.Name = "ratationCtrl1";
            this.ratationCtrl1.Size = new Size(0x40, 0x57);
            this.ratationCtrl1.TabIndex = 9;
            this.timer1.Enabled = true;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x115, 0x11e);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.ratationCtrl3);
            base.Controls.Add(this.ratationCtrl2);
            base.Controls.Add(this.ratationCtrl1);
            base.Controls.Add(this.histobox);
            this.Name = "Form1";
            this.Text = "Form1";
            ((ISupportInitialize)this.histobox).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void recalc()
        {
            // The cast truncates toward zero, so L1 = -50 gives 2.5 and then 2; at i = 0 this
            // scales the bar by 1 - 2/10 = 0.8, turning 75 into 60.
            int bassCut = (int)(-this.L1 / this.norm1);
            int trebleCut = (int)(-this.L2 / this.norm1);
            // levelTop sets the flat level; with L3 = 0 it is min/2 = 75, giving bars of height 75.
            int levelTop = (int)((this.min / 2) - (this.L3 / this.norm));
            for (int i = 0; i < this.data.Length; i++)
            {
                // lowWeight decays from 1 at the left edge and highWeight mirrors it from the right,
                // so L1 shapes the low end and L2 the high end.
                double lowWeight = Math.Exp(-i / 100.0);
                double highWeight = Math.Exp(-(0xff - i) / 100.0);
                this.data[i] = (int)((this.min - levelTop) * (1.0 - bassCut / 10.0 * lowWeight * lowWeight) * (1.0 - trebleCut / 10.0 * highWeight * highWeight));
            }
            this.histobox.Invalidate();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            double num = this.ratationCtrl1.value;
            double num2 = this.ratationCtrl2.value;
            double num3 = this.ratationCtrl3.value;
            // Each changed knob triggers its own recalc, so one tick may recompute up to three
            // times; the last pass uses all the new values.
            if (this.L1 != num)
            {
                this.L1 = num;
                this.recalc();
            }
            if (this.L2 != num2)
            {
                this.L2 = num2;
                this.recalc();
            }
            if (this.L3 != num3)
            {
                this.L3 = num3;
                this.recalc();
            }
        }
    }
}
