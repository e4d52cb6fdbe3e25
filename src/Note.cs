using System;
using System.ComponentModel;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	#region Note

	/// <summary>
	/// A note of an <see cref="UltraCalendarInfo"/>: a text attached to a date.
	/// </summary>
	public class Note : SubObjectBase, ISelectableItem
	{
		#region Member Variables

		private UltraCalendarInfo calendarInfo;
		private DateTime date;
		private string description = string.Empty;
		private bool visible = true;
		private bool selected;

		#endregion Member Variables

		#region Constructor

		internal Note(UltraCalendarInfo calendarInfo, DateTime date, string description)
		{
			this.calendarInfo = calendarInfo;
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
			set
			{
				if (value == null)
					value = string.Empty;

				if (value == this.description)
					return;

				this.description = value;
				this.NotifyPropChange(PropertyIds.Description);
			}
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
			get { return this.visible; }
		}

		/// <summary>
		/// Gets/sets whether the note is selected. Setting it adds the note to (or removes it from)
		/// the calendar's <see cref="UltraCalendarInfo.SelectedNotes"/>.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Selected
		{
			get { return this.selected; }
			set
			{
				if (value == this.selected || this.calendarInfo == null)
					return;

				if (value)
					this.calendarInfo.SelectedNotes.Add(this);
				else
					this.calendarInfo.SelectedNotes.Remove(this);
			}
		}

		#endregion Public Properties

		#region Internal Members

		/// <summary>
		/// The calendar the note belongs to (null once removed).
		/// </summary>
		internal UltraCalendarInfo CalendarInfo
		{
			get { return this.calendarInfo; }
			set { this.calendarInfo = value; }
		}

		/// <summary>
		/// Sets the selected flag; called by the selected notes collection only.
		/// </summary>
		internal void SetSelected(bool value)
		{
			this.selected = value;
		}

		#endregion Internal Members

		#region ISelectableItem Members

		bool ISelectableItem.IsSelectable
		{
			get { return this.visible; }
		}

		bool ISelectableItem.IsTabStop
		{
			get { return true; }
		}

		bool ISelectableItem.IsDraggable
		{
			get { return false; }
		}

		bool ISelectableItem.IsSelected
		{
			get { return this.selected; }
		}

		#endregion ISelectableItem Members
	}

	#endregion Note

	#region NotesCollection

	/// <summary>
	/// The notes of an <see cref="UltraCalendarInfo"/>.
	/// </summary>
	public class NotesCollection : SubObjectsCollectionBase
	{
		private UltraCalendarInfo calendarInfo;

		internal NotesCollection(UltraCalendarInfo calendarInfo)
		{
			this.calendarInfo = calendarInfo;
		}

		/// <summary>
		/// Gets the number used when initializing internal buffers.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 5; }
		}

		/// <summary>
		/// Returns false: notes can be added and removed.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// The note at the specified index.
		/// </summary>
		public Note this[int index]
		{
			get { return (Note)this.GetItem(index); }
		}

		/// <summary>
		/// Adds a note for the date.
		/// </summary>
		/// <param name="date">The date of the note.</param>
		/// <param name="description">The text of the note.</param>
		/// <returns>The new note.</returns>
		public Note Add(DateTime date, string description)
		{
			Note note = new Note(this.calendarInfo, date, description);
			note.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.InternalAdd(note);
			this.NotifyPropChange(PropertyIds.Notes);
			return note;
		}

		/// <summary>
		/// Removes the note (and its selection).
		/// </summary>
		/// <param name="note">The note to remove.</param>
		public void Remove(Note note)
		{
			if (note == null || note.CalendarInfo != this.calendarInfo)
				return;

			note.Selected = false;
			note.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.InternalRemove(note);
			note.CalendarInfo = null;
			this.NotifyPropChange(PropertyIds.Notes);
		}
	}

	#endregion NotesCollection
}
