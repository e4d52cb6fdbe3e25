using System;

namespace Infragistics.Win.UltraWinSchedule
{
	#region Note

	/// <summary>
	/// A note of an <see cref="UltraCalendarInfo"/>: a text attached to a date.
	/// </summary>
	public class Note : ActivityBase
	{
		#region Member Variables

		private DateTime date;
		private string description = string.Empty;

		#endregion Member Variables

		#region Constructor

		internal Note(UltraCalendarInfo calendarInfo, DateTime date, string description)
			: base(calendarInfo)
		{
			this.date = date.Date;
			this.description = description == null ? string.Empty : description;
		}

		#endregion Constructor

		#region Public Properties

		/// <summary>
		/// Gets/sets the text of the note.
		/// </summary>
		public string Description
		{
			get { return this.description; }
			set { this.SetValue(ref this.description, value == null ? string.Empty : value, PropertyIds.Description); }
		}

		/// <summary>
		/// Gets the date of the note.
		/// </summary>
		public DateTime Date
		{
			get { return this.date; }
		}

		/// <summary>
		/// Gets whether the note is shown.
		/// </summary>
		public bool Visible
		{
			get { return this.IsVisible; }
		}

		#endregion Public Properties

		#region Internal Members

		/// <summary>
		/// The calendar's selected notes.
		/// </summary>
		internal override SelectedActivitiesCollectionBase SelectedCollection
		{
			get { return this.CalendarInfo.SelectedNotes; }
		}

		#endregion Internal Members
	}

	#endregion Note

	#region NotesCollection

	/// <summary>
	/// The notes of an <see cref="UltraCalendarInfo"/>.
	/// </summary>
	public class NotesCollection : ActivitiesCollectionBase<Note>
	{
		internal NotesCollection(UltraCalendarInfo calendarInfo)
			: base(calendarInfo, PropertyIds.Notes)
		{
		}

		/// <summary>
		/// Adds a note for the date.
		/// </summary>
		/// <param name="date">The date of the note.</param>
		/// <param name="description">The text of the note.</param>
		/// <returns>The new note.</returns>
		public Note Add(DateTime date, string description)
		{
			return this.AddActivity(new Note(this.CalendarInfo, date, description));
		}
	}

	#endregion NotesCollection
}
