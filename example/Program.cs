using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule;

namespace Example
{
	/// <summary>
	/// A form showing one calendar in the month, week and day views.
	/// </summary>
	public class MainForm : Form
	{
		private UltraCalendarInfo calendarInfo = new UltraCalendarInfo();
		private UltraMonthViewSingle monthView = new UltraMonthViewSingle();
		private UltraWeekView weekView = new UltraWeekView();
		private UltraDayView dayView = new UltraDayView();

		/// <summary>
		/// Fills the calendar with a few activities of the current month and shows it.
		/// </summary>
		public MainForm()
		{
			this.Text = "Schedule example";
			this.ClientSize = new Size(900, 640);

			DateTime first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

			// A few appointments, one over several days.
			this.calendarInfo.Appointments.Add(first.AddDays(2).AddHours(9), first.AddDays(2).AddHours(10), "Dentist");
			this.calendarInfo.Appointments.Add(first.AddDays(8).AddHours(13), first.AddDays(8).AddHours(14.5), "Project review");
			Appointment trip = this.calendarInfo.Appointments.Add(first.AddDays(10).AddHours(8), first.AddDays(12).AddHours(18), "Conference trip");
			trip.Location = "Berlin";

			// A day with more appointments than fit.
			for ( int i = 0; i < 8; i++ )
				this.calendarInfo.Appointments.Add(first.AddDays(16).AddHours(8 + i), first.AddDays(16).AddHours(8.5 + i), "Meeting " + ( i + 1 ));

			this.calendarInfo.Holidays.Add(first.AddDays(20), first.AddDays(20), "Founders' day");
			this.calendarInfo.Notes.Add(first.AddDays(5), "Call the plumber");

			// The day view shows the selected dates: the days of the trip.
			this.calendarInfo.SelectedDateRanges.Add(first.AddDays(10), first.AddDays(12));

			// The three views, each on its own tab, all bound to the one calendar.
			TabControl tabs = new TabControl();
			tabs.Dock = DockStyle.Fill;
			this.AddView(tabs, "Month", this.monthView);
			this.AddView(tabs, "Week", this.weekView);
			this.AddView(tabs, "Day", this.dayView);
			this.Controls.Add(tabs);
		}

		private void AddView(TabControl tabs, string title, UltraScheduleControlBase view)
		{
			TabPage page = new TabPage(title);
			view.Dock = DockStyle.Fill;
			view.CalendarInfo = this.calendarInfo;
			page.Controls.Add(view);
			tabs.TabPages.Add(page);
		}

		/// <summary>
		/// Starts the example.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MainForm());
		}
	}
}
