/*
 * Tests the knob control and the equalizer form through reflection, which reaches their non-public
 * handlers and fields. Drag feeds left-button mouse events into a knob. Turn sets one of the
 * form's knobs and runs its timer tick handler. Curve reads the form's data array, which the tests
 * check for column heights.
 */
namespace Equalizer.Tests
{
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using Rotation;
    using Xunit;

    public class EqualizerTests
    {
        private const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;

        private static void Drag(RatationCtrl knob, string handler, int x, int y)
        {
            // Calling Control's protected OnMouseDown or OnMouseMove raises the matching event,
            // which reaches the knob's own mouse handler.
            typeof(Control).GetMethod(handler, Hidden).Invoke(knob, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        private static int[] Curve(Form1 form)
        {
            return (int[])typeof(Form1).GetField("data", Hidden).GetValue(form);
        }

        private static int[] Turn(Form1 form, string knob, double value)
        {
            ((RatationCtrl)typeof(Form1).GetField(knob, Hidden).GetValue(form)).value = value;
            // The tick handler is called directly so the test need not wait for a timer to fire.
            typeof(Form1).GetMethod("timer1_Tick", Hidden).Invoke(form, new object[] { form, EventArgs.Empty });
            return Curve(form);
        }

        [Fact]
        public void NewFormHoldsFlatCurveInEveryColumn()
        {
            using (Form1 form = new Form1())
            {
                Assert.All(Curve(form), height => Assert.Equal(75, height));
            }
        }

        [Fact]
        public void DragTurnsKnobTowardsMouseAndStopsAtStop()
        {
            using (RatationCtrl knob = new RatationCtrl())
            {
                knob.Size = new Size(0x40, 0x57);
                // A size of 64 by 87 centres the knob at (32, 43.5), and pressing straight above
                // the centre gives an angle of 0.
                Drag(knob, "OnMouseDown", 0x20, 5);
                // From (63, 43), Atan2(31, 0.5) is about 89 degrees.
                Drag(knob, "OnMouseMove", 0x3f, 0x2b);
                Assert.InRange(knob.value, 85.0, 95.0);
                // The point (36, 86) lies almost straight below the centre, at about 175 degrees,
                // which is past the stop, so the positive value keeps the knob at +150.
                Drag(knob, "OnMouseMove", 0x24, 0x56);
                Assert.Equal(150.0, knob.value);
            }
        }

        [Fact]
        public void BassRaisesLowEndOnly()
        {
            using (Form1 form = new Form1())
            {
                int[] data = Turn(form, "ratationCtrl1", 150.0);
                Assert.Equal(127, data[0]);
                Assert.Equal(75, data[0xff]);
            }
        }

        [Fact]
        public void TrebleRaisesHighEndOnly()
        {
            using (Form1 form = new Form1())
            {
                int[] data = Turn(form, "ratationCtrl2", 150.0);
                Assert.Equal(127, data[0xff]);
                Assert.Equal(75, data[0]);
            }
        }

        [Fact]
        public void LevelMovesWholeCurve()
        {
            using (Form1 form = new Form1())
            {
                Assert.All(Turn(form, "ratationCtrl3", 70.0), height => Assert.Equal(125, height));
            }
        }
    }
}
