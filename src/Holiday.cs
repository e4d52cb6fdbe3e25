using System;
using System.ComponentModel;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	#region Holiday

	/// <summary>
	/// A holiday of an <see cref="UltraCalendarInfo"/>: one or more whole days with a name.
	/// </summary>
	public class Holiday : SubObjectBase, ISelectableItem
	{
		#region Member Variables

		private UltraCalendarInfo calendarInfo;
		private DateTime startDate;
		private DateTime endDate;
		private string name = string.Empty;
		private bool visible = true;
		private bool selected;

		#endregion Member Variables

		#region Constructor

		internal Holiday(UltraCalendarInfo calendarInfo, DateTime startDate, DateTime endDate, string name)
		{
			this.calendarInfo = calendarInfo;
			this.startDate = startDate.Date;
			this.endDate = endDate.Date;
			this.name = name == null ? string.Empty : name;
		}

		#endregion Constructor

		#region Public Properties

		/// <summary>
		/// Gets/sets the name of the holiday.
		/// </summary>
		public string Name
		{
			get { return this.name; }
			set
			{
				if (value == null)
					value = string.Empty;

				if (value == this.name)
					return;

				this.name = value;
				this.NotifyPropChange(PropertyIds.Name);
			}
		}

		/// <summary>
		/// Gets/sets the first day of the holiday (the date only).
		/// </summary>
		public DateTime StartDate
		{
			get { return this.startDate; }
			set
			{
				if (value.Date == this.startDate)
					return;

				this.startDate = value.Date;
				this.NotifyPropChange(PropertyIds.StartDate);
			}
		}

		/// <summary>
		/// Gets/sets the last day of the holiday (the date only; the day is included).
		/// </summary>
		public DateTime EndDate
		{
			get { return this.endDate; }
			set
			{
				if (value.Date == this.endDate)
					return;

				this.endDate = value.Date;
				this.NotifyPropChange(PropertyIds.EndDate);
			}
		}

		/// <summary>
		/// Gets/sets whether the holiday is shown.
		/// </summary>
		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if (value == this.visible)
					return;

				this.visible = value;
				this.NotifyPropChange(PropertyIds.Visible);
			}
		}

		/// <summary>
		/// Gets/sets whether the holiday is selected. Setting it adds the holiday to (or removes it
		/// from) the calendar's <see cref="UltraCalendarInfo.SelectedHolidays"/>.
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
					this.calendarInfo.SelectedHolidays.Add(this);
				else
					this.calendarInfo.SelectedHolidays.Remove(this);
			}
		}

		#endregion Public Properties

		#region Internal Members

		/// <summary>
		/// The calendar the holiday belongs to (null once removed).
		/// </summary>
		internal UltraCalendarInfo CalendarInfo
		{
			get { return this.calendarInfo; }
			set { this.calendarInfo = value; }
		}

		/// <summary>
		/// Sets the selected flag; called by the selected holidays collection only.
		/// </summary>
		internal void SetSelected(bool value)
		{
			this.selected = value;
		}

		/// <summary>
		/// Returns true when the holiday covers at least one day from startDate to endDate
		/// (both included).
		/// </summary>
		internal bool TouchesDates(DateTime startDate, DateTime endDate)
		{
			DateTime last = this.endDate < this.startDate ? this.startDate : this.endDate;
			return this.startDate <= endDate.Date && last >= startDate.Date;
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

	#endregion Holiday

	#region HolidaysCollection

	/// <summary>
	/// The holidays of an <see cref="UltraCalendarInfo"/>.
	/// </summary>
	public class HolidaysCollection : SubObjectsCollectionBase
	{
		private UltraCalendarInfo calendarInfo;

		internal HolidaysCollection(UltraCalendarInfo calendarInfo)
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
		/// Returns false: holidays can be added and removed.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// The holiday at the specified index.
		/// </summary>
		public Holiday this[int index]
		{
			get { return (Holiday)this.GetItem(index); }
		}

		/// <summary>
		/// Adds a holiday from startDate to endDate (both included).
		/// </summary>
		/// <param name="startDate">The first day of the holiday.</param>
		/// <param name="endDate">The last day of the holiday.</param>
		/// <param name="name">The name of the holiday.</param>
		/// <returns>The new holiday.</returns>
		public Holiday Add(DateTime startDate, DateTime endDate, string name)
		{
			Holiday holiday = new Holiday(this.calendarInfo, startDate, endDate, name);
			holiday.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.InternalAdd(holiday);
			this.NotifyPropChange(PropertyIds.Holidays);
			return holiday;
		}

		/// <summary>
		/// Removes the holiday (and its selection).
		/// </summary>
		/// <param name="holiday">The holiday to remove.</param>
		public void Remove(Holiday holiday)
		{
			if (holiday == null || holiday.CalendarInfo != this.calendarInfo)
				return;

			holiday.Selected = false;
			holiday.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.InternalRemove(holiday);
			holiday.CalendarInfo = null;
			this.NotifyPropChange(PropertyIds.Holidays);
		}
	}

	#endregion HolidaysCollection
}
