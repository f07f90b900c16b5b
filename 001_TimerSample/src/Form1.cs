/*
 * Draws the current time on the form and, while a start/stop button has a second timer running,
 * moves a vertical scroll bar back and forth between 1 and 100. The timer1 handler triggers the
 * repaints that redraw the clock.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TimerSample
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Direction of the scroll bar's movement, +1 or -1, reversed at each end.
		/// </summary>
		private int step;
		private Font font;
	    
		public Form1()
		{
			step = 1;
			font = new Font("tahoma", 14, FontStyle.Bold);
			InitializeComponent();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}

		void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Invalidate only queues a repaint, so OnPaint draws the fresh time.
			Invalidate();
		}
		
		protected override void OnPaint(PaintEventArgs pe)
		{
		    pe.Graphics.DrawString(System.DateTime.Now.ToString("T"), font,
		                           Brushes.Black, 80, 80);
			
			base.OnPaint(pe);
		}
		
		void button1_Click(object sender, EventArgs e)
		{
		    if(timer2.Enabled)
		    {
		        timer2.Stop();
		        button1.Text = "Start";
		    }
		    else
		    {
		        timer2.Start();
		        button1.Text = "Stop";
		    }
		}
		
		void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
		{
		    
		}
		
		void timer2_Tick(object sender, EventArgs e)
		{
		    // At value 100, step becomes -1 and the next value is 99; at 1, step becomes +1 and
		    // the next value is 2.
		    if(vScrollBar1.Value >= 100) step = -1;
		    
		    if(vScrollBar1.Value <= 1) step = 1;
		    vScrollBar1.Value = vScrollBar1.Value + step;	
		}
		
	
	}
	
}
