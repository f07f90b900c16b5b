/*
 * Draws an 80x96 analog clock with hour, minute and second hands and a digital time line
 * underneath. A one-second Windows Forms timer reads the system clock into seconds, minutes and an
 * hour value scaled to 0–60, counts ticks to raise IntervalEnd, and invalidates the control.
 * OnPaint turns each value into an angle of 2π/60 per unit. The calc methods turn those angles
 * into hand tip coordinates around the fixed centre (40, 40) and store them in shared fields, and
 * OnPaint then draws each hand from the centre. The timer and drawing objects are created in the
 * constructor and released in Dispose.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace AnalogClock {
	public class AnalogClock : UserControl {
		/// <summary>
		/// Started in the constructor with a 1000 ms interval; its Tick runs on the UI thread and
		/// drives TimerOnTick.
		/// </summary>
		private System.Windows.Forms.Timer timer = null;

		public delegate void IntervalEndHandler();

		/// <summary>
		/// Hand lengths in pixels for the second, minute and hour hands.
		/// </summary>
		private int radius = 30;
		private int radiusm = 25;
		private int radiush = 20;

		private int seconds = 0;
		private int minutes = 0;
		/// <summary>
		/// Hour position on the same 0–60 scale as minutes, so all three hands share one angle
		/// formula. It is fractional, so the hand moves between hour marks.
		/// </summary>
		private double hours = 0;
		private Font font = null;
		private Pen handPen = null;
		private Pen secondPen = null;
		private Pen border = null;

		private int center = 40;
		private int watchInterval = 30;

		/// <summary>
		/// Ticks counted since IntervalEnd last fired.
		/// </summary>
		private int count = 0;

		public event IntervalEndHandler IntervalEnd;

		/// <summary>
		/// Tip coordinates written by the calc methods and read by OnPaint. The initial minute and
		/// hour values only matter before the first paint.
		/// </summary>
		private double x = 0, y = 0, xm = 40, ym = 15, xh = 40, yh = 20;

		public int WatchInterval {
			get { return watchInterval; }
			set { watchInterval = value; }
		}

		public AnalogClock() {
			InitializeComponent();

			font = new Font("tahoma", 7, FontStyle.Bold);

			seconds = DateTime.Now.Second;
			minutes = DateTime.Now.Minute;

			hours = DateTime.Now.Hour;

			if (hours >= 12) {
				hours -= 12;
			}

			// Worked example at 15:30: hours becomes 3, then (3 + 30 / 60.0) * 5 = 17.5, between
			// the 15 and 20 minute marks.
			hours = (hours + minutes / 60.0) * 5.0;

			handPen = new Pen(Brushes.Black, 2);
			secondPen = new Pen(Brushes.Red, 1);
			border = new Pen(Brushes.Black, 1);

			timer = new System.Windows.Forms.Timer();
			timer.Tick += new EventHandler(TimerOnTick);
			timer.Interval = 1000;

			timer.Start();
		}

		~AnalogClock() {
			font.Dispose();
			timer.Stop();
			timer.Dispose();
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				timer.Stop();
				timer.Dispose();
				font.Dispose();
				handPen.Dispose();
				secondPen.Dispose();
				border.Dispose();
			}
			base.Dispose(disposing);
		}

		private void TimerOnTick(Object sender, EventArgs ea) {
			seconds = DateTime.Now.Second;
			minutes = DateTime.Now.Minute;

			hours = DateTime.Now.Hour;

			if (hours >= 12) {
				hours -= 12;
			}

			hours = (hours + minutes / 60.0) * 5.0;

			// count starts each cycle at 1, so the event fires on every WatchInterval-th tick; a WatchInterval
			// set below the current count fires on the next tick, and one of zero or less on every tick.
			if (++count >= watchInterval) {
				// Copying to a local means the null check and the call see the same handler list,
				// even if a subscriber detaches in between.
				IntervalEndHandler handler = IntervalEnd;
				if (handler != null) {
					handler.Invoke();
				}
				count = 0;
			}

			// Queues a repaint so OnPaint redraws the hands from the refreshed values.
			Invalidate();
		}

		private void calcseconds(double angle) {
			// Each branch places the tip clockwise from twelve around (40, 40), with y growing
			// downward; seconds = 15 gives (70, 40). Values outside 0–59 leave the previous point.
			if ((seconds >= 0) && (seconds < 15)) {
				x = (radius * Math.Sin(angle)) + 40;
				y = 40 - (radius * Math.Cos(angle));
			}
			else if ((seconds >= 15) && (seconds < 30)) {
				x = (radius * Math.Cos(angle - (Math.PI / 2))) + 40;
				y = (radius * Math.Sin(angle - (Math.PI / 2))) + 40;
			}
			else if ((seconds >= 30) && (seconds < 45)) {
				double k = 4.714285714285714;
				x = 40 - (radius * Math.Cos(k - angle));
				y = 40 + (radius * Math.Sin(k - angle));
			}
			else if ((seconds >= 45) && (seconds < 60)) {
				x = 40 - (radius * Math.Sin((2 * Math.PI) - angle));
				y = 40 - (radius * Math.Cos((2 * Math.PI) - angle));
			}
		}

		private void calcminutes(double angle) {
			if ((minutes >= 0) && (minutes < 15)) {
				xm = (radiusm * Math.Sin(angle)) + 40;
				ym = 40 - (radiusm * Math.Cos(angle));
			}
			else if ((minutes >= 15) && (minutes < 30)) {
				xm = (radiusm * Math.Cos(angle - (Math.PI / 2))) + 40;
				ym = (radiusm * Math.Sin(angle - (Math.PI / 2))) + 40;
			}
			else if ((minutes >= 30) && (minutes < 45)) {
				double k = 4.714285714285714;
				xm = 40 - (radiusm * Math.Cos(k - angle));
				ym = 40 + (radiusm * Math.Sin(k - angle));
			}
			else if ((minutes >= 45) && (minutes < 60)) {
				xm = 40 - (radiusm * Math.Sin((2 * Math.PI) - angle));
				ym = 40 - (radiusm * Math.Cos((2 * Math.PI) - angle));
			}
		}

		/// <summary>
		/// hours is always below 60 here, because 11:59 gives (11 + 59 / 60.0) * 5 ≈ 59.92, which
		/// falls in the last branch.
		/// </summary>
		private void calchours(double angle) {
			if ((hours >= 0) && (hours < 15)) {
				xh = (radiush * Math.Sin(angle)) + 40;
				yh = 40 - (radiush * Math.Cos(angle));
			}
			else if ((hours >= 15) && (hours < 30)) {
				xh = (radiush * Math.Cos(angle - (Math.PI / 2))) + 40;
				yh = (radiush * Math.Sin(angle - (Math.PI / 2))) + 40;
			}
			else if ((hours >= 30) && (hours < 45)) {
				double k = 4.714285714285714;
				xh = 40 - (radiush * Math.Cos(k - angle));
				yh = 40 + (radiush * Math.Sin(k - angle));
			}
			else if ((hours >= 45) && (hours < 60)) {
				xh = 40 - (radiush * Math.Sin((2 * Math.PI) - angle));
				yh = 40 - (radiush * Math.Cos((2 * Math.PI) - angle));
			}
		}

		protected override void OnPaint(PaintEventArgs pe) {
			// Draws two ellipses one pixel apart, black then WhiteSmoke, to give the rim an edged
			// look.
			border.Brush = Brushes.Black;
			pe.Graphics.DrawEllipse(border, 6, 4, 70, 70);

			border.Brush = Brushes.WhiteSmoke;
			pe.Graphics.DrawEllipse(border, 5, 5, 70, 70);

			// Converts the count to radians; for example, seconds = 15 gives (2π / 60) * 15 = π/2.
			double angle = ((2 * Math.PI) / 60) * seconds;
			calcseconds(angle);

			angle = ((2 * Math.PI) / 60) * minutes;
			calcminutes(angle);

			angle = ((2 * Math.PI) / 60) * hours;
			calchours(angle);

			pe.Graphics.DrawLine(handPen, center, center, (float) xh, (float) yh);
			pe.Graphics.DrawLine(handPen, center, center, (float) xm, (float) ym);
			pe.Graphics.DrawLine(secondPen, center, center, (float) x, (float) y);

			// The "T" format gives the current culture's long time pattern. It reads DateTime.Now
			// again rather than the stored fields.
			pe.Graphics.DrawString(DateTime.Now.ToString("T"), font, Brushes.Black, 10, 80);

			base.OnPaint(pe);
		}

		private void InitializeComponent() {
			this.Name = "AnalogClock";
			this.Size = new Size(80, 96);
		}
	}
}
