/*
 * Shows an AnalogClock in a plain form. An optional first argument sets WatchInterval, and each
 * IntervalEnd prints the local time to the console.
 */
using System;
using System.Windows.Forms;

namespace AnalogClock.Example {
	static class Program {
		[STAThread]
		static void Main(string[] args) {
			AnalogClock clock = new AnalogClock();
			if (args.Length > 0) {
				clock.WatchInterval = int.Parse(args[0]);
			}
			clock.IntervalEnd += () => Console.WriteLine("IntervalEnd " + DateTime.Now.ToString("T"));

			Form form = new Form();
			form.Text = "AnalogClock";
			form.Controls.Add(clock);
			Application.Run(form);
		}
	}
}
