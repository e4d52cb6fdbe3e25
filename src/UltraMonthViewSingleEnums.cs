using System;

namespace Infragistics.Win.UltraWinSchedule
{
	#region UltraMonthViewSingleState

	/// <summary>
	/// State bits of the month view; a key mapping fires only when the state it needs holds.
	/// </summary>
	[Flags]
	public enum UltraMonthViewSingleState
	{
		/// <summary>An appointment or note is being edited in place.</summary>
		ActivityInEditMode = 1,
		/// <summary>A day is active.</summary>
		Day = 2,
		/// <summary>The active day is the first visible day of its week.</summary>
		DayFirstInWeek = 4,
		/// <summary>The selected activity is locked.</summary>
		ActivityIsLocked = 8,
		/// <summary>The pivot item is a day.</summary>
		PivotItemIsDay = 16,
		/// <summary>The pivot item is an activity (appointment, note or holiday).</summary>
		PivotItemIsActivity = 32,
		/// <summary>One or more appointments are selected.</summary>
		SelectedAppointments = 64,
		/// <summary>The automatic appointment dialog is on.</summary>
		AutoAppointmentDialogEnabled = 128,
		/// <summary>No appointment, note or holiday is selected.</summary>
		NoSelectedActivities = 256,
	}

	#endregion // UltraMonthViewSingleState

	#region UltraMonthViewSingleAction

	/// <summary>
	/// Actions the month view carries out for a key.
	/// </summary>
	public enum UltraMonthViewSingleAction
	{
		/// <summary>Activates the next day.</summary>
		NextDay = 0,
		/// <summary>Activates the previous day.</summary>
		PreviousDay = 1,
		/// <summary>Activates the same day of the week in the previous week.</summary>
		SameDayOfWeekInPreviousWeek = 2,
		/// <summary>Activates the same day of the week in the next week.</summary>
		SameDayOfWeekInNextWeek = 3,
		/// <summary>Activates the first visible day of the active day's week.</summary>
		FirstDayInWeek = 4,
		/// <summary>Activates the last visible day of the active day's week.</summary>
		LastDayInWeek = 5,
		/// <summary>Scrolls up by the large change.</summary>
		ScrollUpByLargeChange = 6,
		/// <summary>Scrolls down by the large change.</summary>
		ScrollDownByLargeChange = 7,
		/// <summary>Selects the next activity.</summary>
		NextActivityByTab = 8,
		/// <summary>Selects the previous activity.</summary>
		PreviousActivityByTab = 9,
		/// <summary>Selects or unselects the active day.</summary>
		ToggleDaySelection = 10,
		/// <summary>Edits the selected activity in place.</summary>
		EnterEditMode = 11,
		/// <summary>Ends the in-place edit, dropping the changes.</summary>
		ExitEditModeAndCancelChanges = 12,
		/// <summary>Opens the appointment dialog for the selected appointment.</summary>
		DisplayAppointmentDialog = 13,
		/// <summary>Ends the in-place edit, keeping the changes.</summary>
		ExitEditModeAndSaveChanges = 14,
		/// <summary>Adds an appointment on the active day.</summary>
		AddNewAppointment = 15,
		/// <summary>Removes the selected activities.</summary>
		RemoveSelectedActivities = 16,
	}

	#endregion // UltraMonthViewSingleAction

	#region UltraMonthViewSingleEventIds

	/// <summary>
	/// Identifies the events of the month and week views.
	/// </summary>
	public enum UltraMonthViewSingleEventIds
	{
		/// <summary>BeforeScroll</summary>
		BeforeScroll = 0,
		/// <summary>AfterScroll</summary>
		AfterScroll = 1,
		/// <summary>BeforeAppointmentEdit</summary>
		BeforeAppointmentEdit = 2,
		/// <summary>AfterAppointmentEdit</summary>
		AfterAppointmentEdit = 3,
		/// <summary>BeforeNoteEdit</summary>
		BeforeNoteEdit = 4,
		/// <summary>AfterNoteEdit</summary>
		AfterNoteEdit = 5,
		/// <summary>BeforeActivitiesDeleted</summary>
		BeforeActivitiesDeleted = 6,
		/// <summary>DayOfWeekHeaderClicked</summary>
		DayOfWeekHeaderClicked = 7,
		/// <summary>MoreActivityIndicatorClicked</summary>
		MoreActivityIndicatorClicked = 8,
	}

	#endregion // UltraMonthViewSingleEventIds

	#region UltraMonthViewSingleEventGroups

	/// <summary>
	/// Groups of events that can be enabled or disabled together.
	/// </summary>
	public enum UltraMonthViewSingleEventGroups
	{
		/// <summary>Every event.</summary>
		AllEvents = 0,
		/// <summary>The Before events.</summary>
		BeforeEvents = 1,
		/// <summary>The After events.</summary>
		AfterEvents = 2,
	}

	#endregion // UltraMonthViewSingleEventGroups

	#region ActivityDisplayStyleEnum

	/// <summary>
	/// Which kinds of activity the days show.
	/// </summary>
	[Flags]
	public enum ActivityDisplayStyleEnum
	{
		/// <summary>No activity.</summary>
		None = 0,
		/// <summary>Appointments.</summary>
		Appointments = 1,
		/// <summary>Notes.</summary>
		Notes = 2,
		/// <summary>Holidays.</summary>
		Holidays = 4,
		/// <summary>Appointments, notes and holidays.</summary>
		All = Appointments | Notes | Holidays,
	}

	#endregion // ActivityDisplayStyleEnum

	#region DayDisplayStyleEnum

	/// <summary>
	/// How a day (or a day-of-week header) is labelled.
	/// </summary>
	public enum DayDisplayStyleEnum
	{
		/// <summary>The longest form that fits.</summary>
		Automatic = 0,
		/// <summary>The full form.</summary>
		Full = 1,
		/// <summary>The abbreviated form.</summary>
		Medium = 2,
		/// <summary>The shortest form.</summary>
		Short = 3,
		/// <summary>The day number, with the month on the first day shown of a month.</summary>
		AlwaysNumeric = 4,
	}

	#endregion // DayDisplayStyleEnum

	#region TimeDisplayStyleEnum

	/// <summary>
	/// How the time of an appointment is shown.
	/// </summary>
	public enum TimeDisplayStyleEnum
	{
		/// <summary>Not shown.</summary>
		None = 0,
		/// <summary>In the system's short time format.</summary>
		UseSystemSetting = 1,
		/// <summary>In 24-hour form.</summary>
		Time24Hour = 2,
		/// <summary>As clock images.</summary>
		Clock = 3,
	}

	#endregion // TimeDisplayStyleEnum

	#region WeekendDisplayStyleEnum

	/// <summary>
	/// How Saturday and Sunday are shown.
	/// </summary>
	public enum WeekendDisplayStyleEnum
	{
		/// <summary>Each weekend day has a whole cell.</summary>
		Full = 0,
		/// <summary>Saturday and Sunday share one cell, one above the other.</summary>
		Compressed = 1,
	}

	#endregion // WeekendDisplayStyleEnum

	#region YearDisplayStyleEnum

	/// <summary>
	/// On which days the year is part of the day's label.
	/// </summary>
	public enum YearDisplayStyleEnum
	{
		/// <summary>On the first day of each month.</summary>
		FirstDayOfMonth = 0,
		/// <summary>On the first day of the year only.</summary>
		FirstDayOfYear = 1,
	}

	#endregion // YearDisplayStyleEnum
}
