/*
 * Exercises the TimerSample form and the AnalogClock control without waiting on real timers.
 * Private fields are read by reflection, and Windows Forms timer ticks are raised directly through
 * the protected OnTick. Controls are painted into bitmaps whose pixels are counted. Parallel runs
 * are disabled because one test changes the process-wide TZ variable and the cached zone data.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TimerSample;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class Tests
	{
		static T Field<T>(object o, string name)
		{
			// A misspelled name makes GetField return null, so the call throws instead of
			// returning a default.
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		// Raises the timer's Tick as the message loop would, so the handler the program wired runs.
		static void Tick(Timer timer)
		{
			typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[] { EventArgs.Empty });
		}

		// Counts the pixels of the painted control that match the colour test inside the rectangle.
		static int Pixels(Control control, Rectangle area, Func<Color, bool> match)
		{
			// The bitmap covers the whole control, so the area is in client coordinates and must
			// lie inside it; Rectangle.Empty counts nothing but still forces a paint.
			using (var bitmap = new Bitmap(control.Width, control.Height))
			{
				control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
				int n = 0;
				for (int x = area.Left; x < area.Right; x++)
					for (int y = area.Top; y < area.Bottom; y++)
						if (match(bitmap.GetPixel(x, y))) n++;
				return n;
			}
		}

		/// <summary>
		/// Each channel must be below 60, so near-black shades count as black too.
		/// </summary>
		static bool Black(Color c) { return c.R < 60 && c.G < 60 && c.B < 60; }

		[Fact]
		public void PaintedWindowShowsTheTime()
		{
			using (var form = new Form1())
			{
				Assert.True(Pixels(form, new Rectangle(80, 80, 120, 25), Black) > 100);
				Assert.Equal(0, Pixels(form, new Rectangle(0, 0, 80, 80), Black));
			}
		}

		[Fact]
		public void Timer1RepaintsTheWindowEverySecond()
		{
			using (var form = new Form1())
			{
				int paints = 0;
				form.Paint += delegate { paints++; };
				form.Show();
				// The first half second absorbs the paints from showing the form; the following
				// 1.5 seconds span at least one 1000 ms Elapsed from timer1.
				DateTime end = DateTime.Now.AddSeconds(0.5);
				while (DateTime.Now < end) Application.DoEvents();
				int shown = paints;
				end = DateTime.Now.AddSeconds(1.5);
				while (DateTime.Now < end) Application.DoEvents();
				Assert.True(paints > shown);
			}
		}

		[Fact]
		public void ButtonTogglesTimer2AndItsText()
		{
			using (var form = new Form1())
			{
				form.Show();
				var button = Field<Button>(form, "button1");
				var timer2 = Field<Timer>(form, "timer2");
				// The form is shown first because PerformClick only acts on a button that can be
				// selected.
				button.PerformClick();
				Assert.True(timer2.Enabled);
				Assert.Equal("Stop", button.Text);
				button.PerformClick();
				Assert.False(timer2.Enabled);
				Assert.Equal("Start", button.Text);
			}
		}

		[Fact]
		public void BarTurnsAt100AndAt1()
		{
			using (var form = new Form1())
			{
				var bar = Field<VScrollBar>(form, "vScrollBar1");
				var timer2 = Field<Timer>(form, "timer2");
				// From 99 a tick reaches 100 and the next turns back to 99; from 2 a tick reaches
				// 1 and the next climbs to 2.
				bar.Value = 99;
				Tick(timer2);
				Assert.Equal(100, bar.Value);
				Tick(timer2);
				Assert.Equal(99, bar.Value);
				bar.Value = 2;
				Tick(timer2);
				Assert.Equal(1, bar.Value);
				Tick(timer2);
				Assert.Equal(2, bar.Value);
			}
		}

		static AnalogClock.AnalogClock Clock(int watchInterval, AnalogClock.AnalogClock.IntervalEndHandler intervalEnd)
		{
			var clock = new AnalogClock.AnalogClock { WatchInterval = watchInterval };
			// Stopping the internal timer leaves manual Tick calls as the only thing that advances
			// the clock.
			Field<Timer>(clock, "timer").Stop();
			clock.IntervalEnd += intervalEnd;
			return clock;
		}

		[Fact]
		public void IntervalEndFiresOnEveryWatchIntervalthTick()
		{
			int fired = 0;
			var timer = Field<Timer>(Clock(3, () => fired++), "timer");
			for (int tick = 1; tick <= 9; tick++)
			{
				Tick(timer);
				// With WatchInterval 3, integer division gives 0 fired after ticks 1–2, 1 after
				// tick 3, and 3 after tick 9.
				Assert.Equal(tick / 3, fired);
			}
		}

		[Fact]
		public void IntervalEndGoesOnAfterWatchIntervalIsLoweredBelowTheCount()
		{
			int fired = 0;
			var clock = Clock(5, () => fired++);
			var timer = Field<Timer>(clock, "timer");
			Tick(timer);
			Tick(timer);
			Tick(timer);
			// Three ticks have passed when the interval drops to 2, and the next tick must still
			// fire rather than leave the count stranded above the limit.
			clock.WatchInterval = 2;
			Tick(timer);
			Assert.Equal(1, fired);
			Tick(timer);
			Tick(timer);
			Assert.Equal(2, fired);
		}

		[Fact]
		public void PaintedClockShowsFaceAndHands()
		{
			var clock = Clock(30, () => { });
			Func<Color, bool> red = c => c.R > 200 && c.G < 80 && c.B < 80;
			Assert.True(Pixels(clock, new Rectangle(5, 4, 72, 72), red) > 10);
			Assert.True(Pixels(clock, new Rectangle(30, 30, 21, 21), Black) > 10);
			Assert.True(Pixels(clock, new Rectangle(5, 35, 3, 10), Black) > 0);
		}

		// Moves the local time by whole hours so that it reads the given hour.
		static void LocalHour(int hour)
		{
			// For UTC hour 20 and target 6, (6 − 20 + 36) % 24 − 12 = 10. Adding 36 keeps the
			// operand non-negative. Etc/GMT signs are inverted, so Etc/GMT-10 means UTC+10, and 20
			// + 10 reads as 6.
			int offset = (hour - DateTime.UtcNow.Hour + 36) % 24 - 12;
			Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));
			TimeZoneInfo.ClearCachedData();
		}

		[Fact]
		public void HourHandPointsUpFrom1200To1259()
		{
			string zone = Environment.GetEnvironmentVariable("TZ");
			try
			{
				LocalHour(6);
				var clock = Clock(30, () => { });
				Pixels(clock, Rectangle.Empty, Black); // paints, which places the hands
				Assert.True(Field<double>(clock, "yh") > 50);
				LocalHour(12);
				Tick(Field<Timer>(clock, "timer"));
				Pixels(clock, Rectangle.Empty, Black); // paints, which places the hands
				Assert.True(Field<double>(clock, "yh") < 25);
			}
			finally
			{
				// Restores the caller's TZ, including its absence when it was null, and clears the
				// cache so that later tests read the original zone.
				Environment.SetEnvironmentVariable("TZ", zone);
				TimeZoneInfo.ClearCachedData();
			}
		}
	}
}
