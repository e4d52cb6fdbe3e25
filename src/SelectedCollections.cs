using System;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	#region SelectedActivitiesCollectionBase

	/// <summary>
	/// The selected activities of one kind of an <see cref="UltraCalendarInfo"/>, in the order
	/// they were selected. Kept in step with <see cref="ActivityBase.Selected"/>.
	/// </summary>
	public abstract class SelectedActivitiesCollectionBase : SubObjectsCollectionBase
	{
		private PropertyIds propId;

		internal SelectedActivitiesCollectionBase(PropertyIds propId)
		{
			this.propId = propId;
		}

		/// <summary>
		/// Returns true: activities are selected through <see cref="ActivityBase.Selected"/>.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return true; }
		}

		/// <summary>
		/// Gets the selected activities as an object array.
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
		/// Deselects every selected activity.
		/// </summary>
		public void Clear()
		{
			if (this.Count == 0)
				return;

			for (int i = 0; i < this.Count; i++)
				((ActivityBase)this.GetItem(i)).SetSelected(false);

			this.InternalClear();
			this.NotifyPropChange(this.propId);
		}

		internal void Add(ActivityBase activity)
		{
			activity.SetSelected(true);
			this.InternalAdd(activity);
			this.NotifyPropChange(this.propId);
		}

		internal void Remove(ActivityBase activity)
		{
			activity.SetSelected(false);
			this.InternalRemove(activity);
			this.NotifyPropChange(this.propId);
		}
	}

	#endregion SelectedActivitiesCollectionBase

	#region SelectedAppointmentsCollection

	/// <summary>
	/// The selected appointments of an <see cref="UltraCalendarInfo"/>.
	/// </summary>
	public class SelectedAppointmentsCollection : SelectedActivitiesCollectionBase
	{
		internal SelectedAppointmentsCollection()
			: base(PropertyIds.SelectedAppointments)
		{
		}

		/// <summary>
		/// The selected appointment at the specified index.
		/// </summary>
		public Appointment this[int index]
		{
			get { return (Appointment)this.GetItem(index); }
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
	}

	#endregion SelectedAppointmentsCollection

	#region SelectedHolidaysCollection

	/// <summary>
	/// The selected holidays of an <see cref="UltraCalendarInfo"/>.
	/// </summary>
	public class SelectedHolidaysCollection : SelectedActivitiesCollectionBase
	{
		internal SelectedHolidaysCollection()
			: base(PropertyIds.SelectedHolidays)
		{
		}

		/// <summary>
		/// The selected holiday at the specified index.
		/// </summary>
		public Holiday this[int index]
		{
			get { return (Holiday)this.GetItem(index); }
		}
	}

	#endregion SelectedHolidaysCollection

	#region SelectedNotesCollection

	/// <summary>
	/// The selected notes of an <see cref="UltraCalendarInfo"/>.
	/// </summary>
	public class SelectedNotesCollection : SelectedActivitiesCollectionBase
	{
		internal SelectedNotesCollection()
			: base(PropertyIds.SelectedNotes)
		{
		}

		/// <summary>
		/// The selected note at the specified index.
		/// </summary>
		public Note this[int index]
		{
			get { return (Note)this.GetItem(index); }
		}
	}

	#endregion SelectedNotesCollection
}
