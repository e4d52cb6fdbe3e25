using System;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	#region SelectedAppointmentsCollection

	/// <summary>
	/// The selected appointments of an <see cref="UltraCalendarInfo"/>, in the order they were
	/// selected. Kept in step with <see cref="Appointment.Selected"/>.
	/// </summary>
	public class SelectedAppointmentsCollection : SubObjectsCollectionBase
	{
		internal SelectedAppointmentsCollection()
		{
		}

		/// <summary>
		/// Gets the number used when initializing internal buffers.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 5; }
		}

		/// <summary>
		/// Returns true: appointments are selected through <see cref="Appointment.Selected"/>.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return true; }
		}

		/// <summary>
		/// The selected appointment at the specified index.
		/// </summary>
		public Appointment this[int index]
		{
			get { return (Appointment)this.GetItem(index); }
		}

		/// <summary>
		/// Gets the selected appointments as an object array.
		/// </summary>
		public object[] All
		{
			get
			{
				object[] all = new object[this.Count];
				this.CopyTo(all, 0);
				return all;
			}
		}

		/// <summary>
		/// Gets the selected appointments as an array of appointments.
		/// </summary>
		public Appointment[] SelectedAppointmentsArray
		{
			get
			{
				Appointment[] array = new Appointment[this.Count];
				this.CopyTo(array, 0);
				return array;
			}
		}

		/// <summary>
		/// Deselects every selected appointment.
		/// </summary>
		public void Clear()
		{
			if (this.Count == 0)
				return;

			for (int i = 0; i < this.Count; i++)
				this[i].SetSelected(false);

			this.InternalClear();
			this.NotifyPropChange(PropertyIds.SelectedAppointments);
		}

		internal void Add(Appointment appointment)
		{
			appointment.SetSelected(true);
			this.InternalAdd(appointment);
			this.NotifyPropChange(PropertyIds.SelectedAppointments);
		}

		internal void Remove(Appointment appointment)
		{
			appointment.SetSelected(false);
			this.InternalRemove(appointment);
			this.NotifyPropChange(PropertyIds.SelectedAppointments);
		}
	}

	#endregion SelectedAppointmentsCollection

	#region SelectedHolidaysCollection

	/// <summary>
	/// The selected holidays of an <see cref="UltraCalendarInfo"/>. Kept in step with
	/// <see cref="Holiday.Selected"/>.
	/// </summary>
	public class SelectedHolidaysCollection : SubObjectsCollectionBase
	{
		internal SelectedHolidaysCollection()
		{
		}

		/// <summary>
		/// Gets the number used when initializing internal buffers.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 2; }
		}

		/// <summary>
		/// Returns true: holidays are selected through <see cref="Holiday.Selected"/>.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return true; }
		}

		/// <summary>
		/// The selected holiday at the specified index.
		/// </summary>
		public Holiday this[int index]
		{
			get { return (Holiday)this.GetItem(index); }
		}

		/// <summary>
		/// Gets the selected holidays as an object array.
		/// </summary>
		public object[] All
		{
			get
			{
				object[] all = new object[this.Count];
				this.CopyTo(all, 0);
				return all;
			}
		}

		/// <summary>
		/// Deselects every selected holiday.
		/// </summary>
		public void Clear()
		{
			if (this.Count == 0)
				return;

			for (int i = 0; i < this.Count; i++)
				this[i].SetSelected(false);

			this.InternalClear();
			this.NotifyPropChange(PropertyIds.SelectedHolidays);
		}

		internal void Add(Holiday holiday)
		{
			holiday.SetSelected(true);
			this.InternalAdd(holiday);
			this.NotifyPropChange(PropertyIds.SelectedHolidays);
		}

		internal void Remove(Holiday holiday)
		{
			holiday.SetSelected(false);
			this.InternalRemove(holiday);
			this.NotifyPropChange(PropertyIds.SelectedHolidays);
		}
	}

	#endregion SelectedHolidaysCollection

	#region SelectedNotesCollection

	/// <summary>
	/// The selected notes of an <see cref="UltraCalendarInfo"/>. Kept in step with
	/// <see cref="Note.Selected"/>.
	/// </summary>
	public class SelectedNotesCollection : SubObjectsCollectionBase
	{
		internal SelectedNotesCollection()
		{
		}

		/// <summary>
		/// Gets the number used when initializing internal buffers.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 2; }
		}

		/// <summary>
		/// Returns true: notes are selected through <see cref="Note.Selected"/>.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return true; }
		}

		/// <summary>
		/// The selected note at the specified index.
		/// </summary>
		public Note this[int index]
		{
			get { return (Note)this.GetItem(index); }
		}

		/// <summary>
		/// Gets the selected notes as an object array.
		/// </summary>
		public object[] All
		{
			get
			{
				object[] all = new object[this.Count];
				this.CopyTo(all, 0);
				return all;
			}
		}

		/// <summary>
		/// Deselects every selected note.
		/// </summary>
		public void Clear()
		{
			if (this.Count == 0)
				return;

			for (int i = 0; i < this.Count; i++)
				this[i].SetSelected(false);

			this.InternalClear();
			this.NotifyPropChange(PropertyIds.SelectedNotes);
		}

		internal void Add(Note note)
		{
			note.SetSelected(true);
			this.InternalAdd(note);
			this.NotifyPropChange(PropertyIds.SelectedNotes);
		}

		internal void Remove(Note note)
		{
			note.SetSelected(false);
			this.InternalRemove(note);
			this.NotifyPropChange(PropertyIds.SelectedNotes);
		}
	}

	#endregion SelectedNotesCollection
}
