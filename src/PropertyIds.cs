using System;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Identifies the property (or collection) that changed in a change notification.
	/// </summary>
	public enum PropertyIds
	{
		/// <summary>The visible days of a day view.</summary>
		VisibleDays = 0,

		/// <summary>The appointments collection.</summary>
		Appointments,

		/// <summary>The holidays collection.</summary>
		Holidays,

		/// <summary>The notes collection.</summary>
		Notes,

		/// <summary>The selected appointments.</summary>
		SelectedAppointments,

		/// <summary>The selected holidays.</summary>
		SelectedHolidays,

		/// <summary>The selected notes.</summary>
		SelectedNotes,

		/// <summary>The selected date ranges.</summary>
		SelectedDateRanges,

		/// <summary>The start date and time of an appointment.</summary>
		StartDateTime,

		/// <summary>The end date and time of an appointment.</summary>
		EndDateTime,

		/// <summary>The subject of an appointment.</summary>
		Subject,

		/// <summary>The location of an appointment.</summary>
		Location,

		/// <summary>The description of an appointment or a note.</summary>
		Description,

		/// <summary>Whether an appointment is an all-day event.</summary>
		AllDayEvent,

		/// <summary>The bar colour of an appointment.</summary>
		BarColor,

		/// <summary>Whether an appointment is locked.</summary>
		Locked,

		/// <summary>Whether an activity or a day of the week is visible.</summary>
		Visible,

		/// <summary>The name of a holiday.</summary>
		Name,

		/// <summary>The start date of a holiday.</summary>
		StartDate,

		/// <summary>The end date of a holiday.</summary>
		EndDate,

		/// <summary>Whether a day of the week is enabled.</summary>
		Enabled,
	}
}
