using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
	#region CalendarInfoEventIds

	/// <summary>
	/// Identifies the notifications of an <see cref="UltraCalendarInfo"/>.
	/// </summary>
	public enum CalendarInfoEventIds
	{
		/// <summary>The calendar data (activities, their properties or the selections) changed.</summary>
		Changed = 0,
	}

	#endregion CalendarInfoEventIds

	/// <summary>
	/// The calendar data that the schedule views show: appointments, holidays, notes, the days,
	/// weeks and days of the week, and the selections. Every view bound to it repaints when it
	/// changes.
	/// </summary>
	public class UltraCalendarInfo : Component
	{
		#region Member Variables

		private AppointmentsCollection appointments;
		private HolidaysCollection holidays;
		private NotesCollection notes;
		private SelectedAppointmentsCollection selectedAppointments;
		private SelectedHolidaysCollection selectedHolidays;
		private SelectedNotesCollection selectedNotes;
		private DateRangesCollection selectedDateRanges;
		private DaysOfWeekCollection daysOfWeek;

		private Dictionary<DateTime, Day> days = new Dictionary<DateTime, Day>();
		private Dictionary<DateTime, Week> weeks = new Dictionary<DateTime, Week>();
		private Dictionary<int, Year> years = new Dictionary<int, Year>();
		private System.DayOfWeek weeksFirstDayOfWeek;
		private CalendarWeekRule weeksRule;

		private Day activeDay;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Creates an empty calendar.
		/// </summary>
		public UltraCalendarInfo()
		{
			EventHandler handler = new EventHandler(this.OnSubObjectPropChanged);

			this.appointments = new AppointmentsCollection(this);
			this.appointments.SubObjectPropChanged += handler;
			this.holidays = new HolidaysCollection(this);
			this.holidays.SubObjectPropChanged += handler;
			this.notes = new NotesCollection(this);
			this.notes.SubObjectPropChanged += handler;
			this.selectedAppointments = new SelectedAppointmentsCollection();
			this.selectedAppointments.SubObjectPropChanged += handler;
			this.selectedHolidays = new SelectedHolidaysCollection();
			this.selectedHolidays.SubObjectPropChanged += handler;
			this.selectedNotes = new SelectedNotesCollection();
			this.selectedNotes.SubObjectPropChanged += handler;
			this.selectedDateRanges = new DateRangesCollection();
			this.selectedDateRanges.SubObjectPropChanged += handler;
			this.daysOfWeek = new DaysOfWeekCollection(handler);
		}

		#endregion Constructor

		#region Change Notification

		/// <summary>
		/// Raised after any change to the appointments, holidays, notes, their properties, the
		/// days of the week or the selections.
		/// </summary>
		internal event EventHandler Changed;

		/// <summary>
		/// Raises <see cref="Changed"/>.
		/// </summary>
		internal void NotifyChanged()
		{
			EventHandler handler = this.Changed;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		private void OnSubObjectPropChanged(object sender, EventArgs e)
		{
			this.NotifyChanged();
		}

		#endregion Change Notification

		#region Collections

		/// <summary>
		/// Gets the appointments.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public AppointmentsCollection Appointments
		{
			get { return this.appointments; }
		}

		/// <summary>
		/// Gets the holidays.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public HolidaysCollection Holidays
		{
			get { return this.holidays; }
		}

		/// <summary>
		/// Gets the notes.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public NotesCollection Notes
		{
			get { return this.notes; }
		}

		/// <summary>
		/// Gets the selected appointments.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SelectedAppointmentsCollection SelectedAppointments
		{
			get { return this.selectedAppointments; }
		}

		/// <summary>
		/// Gets the selected holidays.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SelectedHolidaysCollection SelectedHolidays
		{
			get { return this.selectedHolidays; }
		}

		/// <summary>
		/// Gets the selected notes.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SelectedNotesCollection SelectedNotes
		{
			get { return this.selectedNotes; }
		}

		/// <summary>
		/// Gets the selected dates, as ranges.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DateRangesCollection SelectedDateRanges
		{
			get { return this.selectedDateRanges; }
		}

		/// <summary>
		/// Gets the settings of the seven days of the week.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DaysOfWeekCollection DaysOfWeek
		{
			get { return this.daysOfWeek; }
		}

		#endregion Collections

		#region Days, Weeks and Years

		/// <summary>
		/// Returns the one <see cref="Day"/> of the date (the time is ignored).
		/// </summary>
		/// <remarks>
		/// The calendar holds a Day for every date that has been asked for with create true and for
		/// every date touched by an appointment, holiday or note; any other date gives null when
		/// create is false.
		/// </remarks>
		/// <param name="date">The date.</param>
		/// <param name="create">True to create the Day when the calendar holds none.</param>
		public Day GetDay(DateTime date, bool create)
		{
			date = date.Date;

			Day day;
			if (this.days.TryGetValue(date, out day))
				return day;

			if (!create && !this.DoesDateRangeHaveActivity(date, date, false))
				return null;

			day = new Day(this, date);
			this.days.Add(date, day);
			return day;
		}

		/// <summary>
		/// Returns the week that contains the date, under the current culture's first day of the
		/// week and week rule.
		/// </summary>
		/// <param name="date">A date in the week.</param>
		public Week GetWeek(DateTime date)
		{
			DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
			return this.GetWeekFromFirstDate(Week.GetFirstDateOfWeek(date, format.FirstDayOfWeek));
		}

		/// <summary>
		/// Returns the week with the number in the year (the inverse of
		/// <see cref="Week.WeekNumber"/> and <see cref="Week.Year"/>).
		/// </summary>
		/// <param name="weekNumber">The number of the week, 1 for the first.</param>
		/// <param name="year">The year.</param>
		public Week GetWeek(int weekNumber, int year)
		{
			DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
			DateTime firstDate = Week.GetFirstDateOfFirstWeek(year, format.FirstDayOfWeek, format.CalendarWeekRule);
			return this.GetWeekFromFirstDate(firstDate.AddDays((weekNumber - 1) * 7));
		}

		private Week GetWeekFromFirstDate(DateTime firstDate)
		{
			DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;

			// The cached weeks are only good for the culture settings they were numbered under.
			if (format.FirstDayOfWeek != this.weeksFirstDayOfWeek || format.CalendarWeekRule != this.weeksRule)
			{
				this.weeks.Clear();
				this.weeksFirstDayOfWeek = format.FirstDayOfWeek;
				this.weeksRule = format.CalendarWeekRule;
			}

			Week week;
			if (this.weeks.TryGetValue(firstDate, out week))
				return week;

			int yearNumber = firstDate.AddDays(Week.GetDecidingDayOffset(format.CalendarWeekRule)).Year;
			DateTime firstDateOfFirstWeek = Week.GetFirstDateOfFirstWeek(yearNumber, format.FirstDayOfWeek, format.CalendarWeekRule);
			int weekNumber = (firstDate - firstDateOfFirstWeek).Days / 7 + 1;

			week = new Week(this, firstDate, weekNumber, this.GetYear(yearNumber));
			this.weeks.Add(firstDate, week);
			return week;
		}

		private Year GetYear(int yearNumber)
		{
			Year year;
			if (!this.years.TryGetValue(yearNumber, out year))
			{
				year = new Year(yearNumber);
				this.years.Add(yearNumber, year);
			}

			return year;
		}

		/// <summary>
		/// Gets/sets the day that has the focus in the views (its <see cref="Day.Activated"/> is true).
		/// </summary>
		internal Day ActiveDay
		{
			get { return this.activeDay; }
			set
			{
				if (value == this.activeDay)
					return;

				this.activeDay = value;
				this.NotifyChanged();
			}
		}

		#endregion Days, Weeks and Years

		#region Dates and Activity

		/// <summary>
		/// Returns the date at the start of its day (00:00:00).
		/// </summary>
		public static DateTime ForceEarliestTimeOfDay(DateTime date)
		{
			return date.Date;
		}

		/// <summary>
		/// Returns the date at the end of its day (23:59:59).
		/// </summary>
		public static DateTime ForceLatestTimeOfDay(DateTime date)
		{
			return date.Date.AddDays(1).AddSeconds(-1);
		}

		/// <summary>
		/// Returns whether the date can be selected and edited: its day of the week is enabled.
		/// </summary>
		/// <param name="date">The date.</param>
		public bool IsDateEnabled(DateTime date)
		{
			return this.daysOfWeek[date.DayOfWeek].Enabled;
		}

		/// <summary>
		/// Returns whether a visible appointment, holiday or note touches the date.
		/// </summary>
		/// <param name="date">The date (the time is ignored).</param>
		public bool DoesDateRangeHaveVisibleActivity(DateTime date)
		{
			return this.DoesDateRangeHaveActivity(date, date, true);
		}

		/// <summary>
		/// Returns whether a visible appointment, holiday or note touches a date from startDate to
		/// endDate (both included; the times are ignored).
		/// </summary>
		/// <param name="startDate">The first date.</param>
		/// <param name="endDate">The last date.</param>
		public bool DoesDateRangeHaveVisibleActivity(DateTime startDate, DateTime endDate)
		{
			return this.DoesDateRangeHaveActivity(startDate, endDate, true);
		}

		private bool DoesDateRangeHaveActivity(DateTime startDate, DateTime endDate, bool visibleOnly)
		{
			DateTime start = startDate.Date;
			DateTime end = endDate.Date;
			DateRange.Order(ref start, ref end);

			DateTime spanEnd = end.AddDays(1);
			for (int i = 0; i < this.appointments.Count; i++)
			{
				Appointment appointment = this.appointments[i];
				if ((appointment.Visible || !visibleOnly) &&
					AppointmentsSubsetCollection.Overlaps(appointment.StartDateTime, appointment.EndDateTime, start, spanEnd))
					return true;
			}

			for (int i = 0; i < this.holidays.Count; i++)
			{
				Holiday holiday = this.holidays[i];
				if ((holiday.Visible || !visibleOnly) && holiday.TouchesDates(start, end))
					return true;
			}

			for (int i = 0; i < this.notes.Count; i++)
			{
				Note note = this.notes[i];
				if ((note.Visible || !visibleOnly) && note.Date >= start && note.Date <= end)
					return true;
			}

			return false;
		}

		#endregion Dates and Activity

		#region DisplayAppointmentDialog

		/// <summary>
		/// Shows the appointment dialog for the appointment; OK saves the changes.
		/// </summary>
		/// <param name="appointment">The appointment to edit.</param>
		public void DisplayAppointmentDialog(Appointment appointment)
		{
			if (appointment == null)
				return;

			using (AppointmentDialog dialog = new AppointmentDialog(appointment.Subject,
				appointment.StartDateTime, appointment.EndDateTime, appointment.AllDayEvent))
			{
				if (dialog.ShowDialog() != DialogResult.OK)
					return;

				appointment.Subject = dialog.Subject;
				appointment.StartDateTime = dialog.StartDateTime;
				appointment.EndDateTime = dialog.EndDateTime;
				appointment.AllDayEvent = dialog.AllDayEvent;
			}
		}

		/// <summary>
		/// Shows the appointment dialog for a new appointment over the span; OK adds it.
		/// </summary>
		/// <param name="startDateTime">The proposed start.</param>
		/// <param name="endDateTime">The proposed end.</param>
		/// <param name="allDayEvent">Whether the new appointment is proposed as an all-day event.</param>
		public void DisplayAppointmentDialog(DateTime startDateTime, DateTime endDateTime, bool allDayEvent)
		{
			using (AppointmentDialog dialog = new AppointmentDialog(string.Empty, startDateTime, endDateTime, allDayEvent))
			{
				if (dialog.ShowDialog() != DialogResult.OK)
					return;

				Appointment appointment = this.appointments.Add(dialog.StartDateTime, dialog.EndDateTime, dialog.Subject);
				appointment.AllDayEvent = dialog.AllDayEvent;
			}
		}

		#endregion DisplayAppointmentDialog
	}
}
