using System;
using System.Drawing;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace AnalogClock {
	/// <summary>
	/// Reads the time in the constructor so a paint before the first tick shows it. The Windows
	/// Forms timer ticks on the UI thread, so IntervalEnd handlers run there.
	/// </summary>
	public class AnalogClock : UserControl {
		private System.Windows.Forms.Timer timer = null;

		public delegate void IntervalEndHandler();

		public event IntervalEndHandler IntervalEnd {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { intervalEnd += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { intervalEnd -= value; }
		}

		private int radius = 30;
		private int radiusm = 25;
		private int radiush = 20;

		private int steps = 0;
		private int minutes = 0;
		private double hours = 0;
		private Font f = null;
		private Pen p = null;
		private Pen psec = null;
		private Pen border = null;

		private int center = 40;
		private int wi = 30;

		private int count = 0;

		private IntervalEndHandler intervalEnd;

		private double x = 0, y = 0, xm = 40, ym = 15, xh = 40, yh = 20;

		public int WatchInterval {
			get { return wi; }
			set { wi = value; }
		}

		public AnalogClock() {
			InitializeComponent();

			f = new Font("tahoma", 7, FontStyle.Bold);

			steps = DateTime.Now.Second;
			minutes = DateTime.Now.Minute;

			double j = minutes / 60.0;

			hours = DateTime.Now.Hour;

			if (hours >= 12) {
				hours -= 12;
			}

			// Scales hours to the same 0–60 range as minutes so one angle formula serves all
			// hands; 3:30 gives (3 + 0.5) * 5 = 17.5.
			hours = (hours + j) * 5.0;

			p = new Pen(Brushes.Black, 2);
			psec = new Pen(Brushes.Red, 1);
			border = new Pen(Brushes.Black, 1);

			timer = new System.Windows.Forms.Timer();
			timer.Tick += new EventHandler(TimerOnTick);
			timer.Interval = 1000;

			timer.Start();
		}

		~AnalogClock() {
			f.Dispose();
			timer.Stop();
			timer.Dispose();
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				timer.Stop();
				timer.Dispose();
				f.Dispose();
				p.Dispose();
				psec.Dispose();
				border.Dispose();
			}
			base.Dispose(disposing);
		}

		private void TimerOnTick(Object sender, EventArgs ea) {
			steps = DateTime.Now.Second;
			minutes = DateTime.Now.Minute;

			hours = DateTime.Now.Hour;

			if (hours >= 12) {
				hours -= 12;
			}

			double j = minutes / 60.0;

			hours = (hours + j) * 5.0;

			// count starts each cycle at 1, so the event fires on every wi-th tick; a WatchInterval
			// set below the current count fires on the next tick, and one of zero or less on every tick.
			if ((count = count + 1) >= wi) {
				// Copying to a local keeps a handler removed after the null check from making the
				// invoke fail.
				IntervalEndHandler handler = intervalEnd;
				if (handler != null) {
					handler.Invoke();
				}
				count = 0;
			}

			Invalidate();
		}

		private void calcseconds(double sixdegrees) {
			// Each branch places the tip clockwise from twelve around (40, 40), with y growing
			// downward; steps = 15 gives (70, 40). Values outside 0–59 leave the previous point.
			if ((steps >= 0) && (steps < 15)) {
				x = (radius * Math.Sin(sixdegrees)) + 40;
				y = 40 - (radius * Math.Cos(sixdegrees));
			}
			else if ((steps >= 15) && (steps < 30)) {
				x = (radius * Math.Cos(sixdegrees - (Math.PI / 2))) + 40;
				y = (radius * Math.Sin(sixdegrees - (Math.PI / 2))) + 40;
			}
			else if ((steps >= 30) && (steps < 45)) {
				double k = 4.714285714285714;
				x = 40 - (radius * Math.Cos(k - sixdegrees));
				y = 40 + (radius * Math.Sin(k - sixdegrees));
			}
			else if ((steps >= 45) && (steps < 60)) {
				x = 40 - (radius * Math.Sin((2 * Math.PI) - sixdegrees));
				y = 40 - (radius * Math.Cos((2 * Math.PI) - sixdegrees));
			}
		}

		private void calcminutes(double sixdegrees) {
			if ((minutes >= 0) && (minutes < 15)) {
				xm = (radiusm * Math.Sin(sixdegrees)) + 40;
				ym = 40 - (radiusm * Math.Cos(sixdegrees));
			}
			else if ((minutes >= 15) && (minutes < 30)) {
				xm = (radiusm * Math.Cos(sixdegrees - (Math.PI / 2))) + 40;
				ym = (radiusm * Math.Sin(sixdegrees - (Math.PI / 2))) + 40;
			}
			else if ((minutes >= 30) && (minutes < 45)) {
				double k = 4.714285714285714;
				xm = 40 - (radiusm * Math.Cos(k - sixdegrees));
				ym = 40 + (radiusm * Math.Sin(k - sixdegrees));
			}
			else if ((minutes >= 45) && (minutes < 60)) {
				xm = 40 - (radiusm * Math.Sin((2 * Math.PI) - sixdegrees));
				ym = 40 - (radiusm * Math.Cos((2 * Math.PI) - sixdegrees));
			}
		}

		private void calchours(double sixdegrees) {
			if ((hours >= 0) && (hours < 15)) {
				xh = (radiush * Math.Sin(sixdegrees)) + 40;
				yh = 40 - (radiush * Math.Cos(sixdegrees));
			}
			else if ((hours >= 15) && (hours < 30)) {
				xh = (radiush * Math.Cos(sixdegrees - (Math.PI / 2))) + 40;
				yh = (radiush * Math.Sin(sixdegrees - (Math.PI / 2))) + 40;
			}
			else if ((hours >= 30) && (hours < 45)) {
				double k = 4.714285714285714;
				xh = 40 - (radiush * Math.Cos(k - sixdegrees));
				yh = 40 + (radiush * Math.Sin(k - sixdegrees));
			}
			else if ((hours >= 45) && (hours < 60)) {
				xh = 40 - (radiush * Math.Sin((2 * Math.PI) - sixdegrees));
				yh = 40 - (radiush * Math.Cos((2 * Math.PI) - sixdegrees));
			}
		}

		protected override void OnPaint(PaintEventArgs pe) {
			border.Brush = Brushes.Black;
			pe.Graphics.DrawEllipse(border, 6, 4, 70, 70);

			border.Brush = Brushes.WhiteSmoke;
			pe.Graphics.DrawEllipse(border, 5, 5, 70, 70);

			double degrees = ((2 * Math.PI) / 60) * steps;
			calcseconds(degrees);

			degrees = ((2 * Math.PI) / 60) * minutes;
			calcminutes(degrees);

			degrees = ((2 * Math.PI) / 60) * hours;
			calchours(degrees);

			// Drawn in this order so the second hand lies over the others.
			pe.Graphics.DrawLine(p, center, center, (float) xh, (float) yh);
			pe.Graphics.DrawLine(p, center, center, (float) xm, (float) ym);
			pe.Graphics.DrawLine(psec, center, center, (float) x, (float) y);

			pe.Graphics.DrawString(DateTime.Now.ToString("T"), f, Brushes.Black, 10, 80);

			// Called last so Paint subscribers draw over the face.
			base.OnPaint(pe);
		}

		private void InitializeComponent() {
			this.Name = "AnalogClock";
			this.Size = new Size(80, 96);
		}
	}
}
