using System;

namespace Infragistics.Win.UltraWinSchedule
{
	#region UltraWeekViewState

	/// <summary>
	/// State bits of the week view; a key mapping fires only when the state it needs holds.
	/// </summary>
	[Flags]
	public enum UltraWeekViewState
	{
		/// <summary>No state.</summary>
		None = 0,
		/// <summary>An appointment or note is being edited in place.</summary>
		ActivityInEditMode = 1,
		/// <summary>A day is active.</summary>
		Day = 2,
		/// <summary>The active day is the first visible day of its week.</summary>
		DayFirst = 4,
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

	#endregion // UltraWeekViewState

	#region UltraWeekViewAction

	/// <summary>
	/// Actions the week view carries out for a key.
	/// </summary>
	public enum UltraWeekViewAction
	{
		/// <summary>Activates the next day.</summary>
		NextDay = 0,
		/// <summary>Activates the previous day.</summary>
		PreviousDay = 1,
		/// <summary>Activates the day in the column to the right (the next week's after the last column).</summary>
		DayToTheRight = 2,
		/// <summary>Activates the day in the column to the left (the previous week's before the first column).</summary>
		DayToTheLeft = 3,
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

	#endregion // UltraWeekViewAction
}

namespace Infragistics.Win.UltraWinSchedule.WeekView
{
	#region DaySizeAndPositionInfo

	/// <summary>
	/// Where a day sits in its cell of the week view: the whole cell, or one half of a cell
	/// two days share.
	/// </summary>
	public enum DaySizeAndPositionInfo
	{
		/// <summary>The day fills its cell.</summary>
		Normal = 0,
		/// <summary>The day fills the top half of its cell.</summary>
		TopHalfOfRow = 1,
		/// <summary>The day fills the bottom half of its cell.</summary>
		BottomHalfOfRow = 2,
	}

	#endregion // DaySizeAndPositionInfo
}
