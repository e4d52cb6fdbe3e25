using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	#region ActivityBase

	/// <summary>
	/// What appointments, holidays and notes share: the calendar they belong to, whether they are
	/// shown, and their selection.
	/// </summary>
	public abstract class ActivityBase : SubObjectBase, ISelectableItem
	{
		#region Member Variables

		private UltraCalendarInfo calendarInfo;
		private bool visible = true;
		private bool selected;

		#endregion Member Variables

		#region Constructor

		internal ActivityBase(UltraCalendarInfo calendarInfo)
		{
			this.calendarInfo = calendarInfo;
		}

		#endregion Constructor

		#region Selected

		/// <summary>
		/// Gets/sets whether the activity is selected. Setting it adds the activity to (or removes
		/// it from) the calendar's selected collection of its kind.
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
					this.SelectedCollection.Add(this);
				else
					this.SelectedCollection.Remove(this);
			}
		}

		#endregion Selected

		#region Internal Members

		/// <summary>
		/// The calendar the activity belongs to (null once removed).
		/// </summary>
		internal UltraCalendarInfo CalendarInfo
		{
			get { return this.calendarInfo; }
			set { this.calendarInfo = value; }
		}

		/// <summary>
		/// The calendar's selected collection for this kind of activity.
		/// </summary>
		internal abstract SelectedActivitiesCollectionBase SelectedCollection { get; }

		/// <summary>
		/// Sets the selected flag; called by the selected collections only.
		/// </summary>
		internal void SetSelected(bool value)
		{
			this.selected = value;
		}

		/// <summary>
		/// Whether the activity is shown; each kind exposes it as its Visible property.
		/// </summary>
		internal bool IsVisible
		{
			get { return this.visible; }
			set { this.SetValue(ref this.visible, value, PropertyIds.Visible); }
		}

		/// <summary>
		/// Whether the activity can be dragged; false unless a kind says otherwise.
		/// </summary>
		internal virtual bool IsDraggable
		{
			get { return false; }
		}

		/// <summary>
		/// Sets the field to the value and raises the change notification for the property,
		/// unless the value is the same.
		/// </summary>
		internal void SetValue<T>(ref T field, T value, PropertyIds propId)
		{
			if (EqualityComparer<T>.Default.Equals(value, field))
				return;

			field = value;
			this.NotifyPropChange(propId);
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
			get { return this.IsDraggable; }
		}

		bool ISelectableItem.IsSelected
		{
			get { return this.selected; }
		}

		#endregion ISelectableItem Members
	}

	#endregion ActivityBase

	#region ActivitiesCollectionBase

	/// <summary>
	/// The activities of one kind of an <see cref="UltraCalendarInfo"/>.
	/// </summary>
	public abstract class ActivitiesCollectionBase<T> : SubObjectsCollectionBase where T : ActivityBase
	{
		private UltraCalendarInfo calendarInfo;
		private PropertyIds propId;

		internal ActivitiesCollectionBase(UltraCalendarInfo calendarInfo, PropertyIds propId)
		{
			this.calendarInfo = calendarInfo;
			this.propId = propId;
		}

		/// <summary>
		/// Returns false: activities can be added and removed.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// The activity at the specified index.
		/// </summary>
		public T this[int index]
		{
			get { return (T)this.GetItem(index); }
		}

		/// <summary>
		/// Removes the activity (and its selection).
		/// </summary>
		/// <param name="activity">The activity to remove.</param>
		public void Remove(T activity)
		{
			if (activity == null || activity.CalendarInfo != this.calendarInfo)
				return;

			activity.Selected = false;
			activity.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.InternalRemove(activity);
			activity.CalendarInfo = null;
			this.NotifyPropChange(this.propId);
		}

		/// <summary>
		/// The calendar the activities belong to.
		/// </summary>
		internal UltraCalendarInfo CalendarInfo
		{
			get { return this.calendarInfo; }
		}

		/// <summary>
		/// Adds the new activity and returns it.
		/// </summary>
		internal T AddActivity(T activity)
		{
			activity.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.InternalAdd(activity);
			this.NotifyPropChange(this.propId);
			return activity;
		}
	}

	#endregion ActivitiesCollectionBase

	#region Appointment

	/// <summary>
	/// An appointment of an <see cref="UltraCalendarInfo"/>: a span of time with a subject.
	/// </summary>
	public class Appointment : ActivityBase
	{
		#region Member Variables

		private DateTime startDateTime;
		private DateTime endDateTime;
		private string subject = string.Empty;
		private string location = string.Empty;
		private string description = string.Empty;
		private bool allDayEvent;
		private Color barColor = Color.Blue;
		private bool locked;

		private static Image typeImage;
		private static Image detailsImage;

		#endregion Member Variables

		#region Constructor

		internal Appointment(UltraCalendarInfo calendarInfo, DateTime startDateTime, DateTime endDateTime, string subject)
			: base(calendarInfo)
		{
			this.startDateTime = startDateTime;
			this.endDateTime = endDateTime;
			this.subject = subject == null ? string.Empty : subject;
		}

		#endregion Constructor

		#region Public Properties

		/// <summary>
		/// Gets/sets the date and time the appointment starts.
		/// </summary>
		public DateTime StartDateTime
		{
			get { return this.startDateTime; }
			set { this.SetValue(ref this.startDateTime, value, PropertyIds.StartDateTime); }
		}

		/// <summary>
		/// Gets/sets the date and time the appointment ends.
		/// </summary>
		public DateTime EndDateTime
		{
			get { return this.endDateTime; }
			set { this.SetValue(ref this.endDateTime, value, PropertyIds.EndDateTime); }
		}

		/// <summary>
		/// Gets/sets the subject of the appointment.
		/// </summary>
		public string Subject
		{
			get { return this.subject; }
			set { this.SetValue(ref this.subject, value == null ? string.Empty : value, PropertyIds.Subject); }
		}

		/// <summary>
		/// Gets/sets where the appointment takes place.
		/// </summary>
		public string Location
		{
			get { return this.location; }
			set { this.SetValue(ref this.location, value == null ? string.Empty : value, PropertyIds.Location); }
		}

		/// <summary>
		/// Gets/sets the details of the appointment.
		/// </summary>
		public string Description
		{
			get { return this.description; }
			set { this.SetValue(ref this.description, value == null ? string.Empty : value, PropertyIds.Description); }
		}

		/// <summary>
		/// Gets/sets whether the appointment takes whole days (shown in the all-day area).
		/// </summary>
		public bool AllDayEvent
		{
			get { return this.allDayEvent; }
			set { this.SetValue(ref this.allDayEvent, value, PropertyIds.AllDayEvent); }
		}

		/// <summary>
		/// Gets/sets the colour of the bar drawn at the appointment's left edge.
		/// </summary>
		public Color BarColor
		{
			get { return this.barColor; }
			set { this.SetValue(ref this.barColor, value, PropertyIds.BarColor); }
		}

		/// <summary>
		/// Gets/sets whether the appointment is locked: a locked appointment is not moved or resized.
		/// </summary>
		public bool Locked
		{
			get { return this.locked; }
			set { this.SetValue(ref this.locked, value, PropertyIds.Locked); }
		}

		/// <summary>
		/// Gets/sets whether the appointment is shown.
		/// </summary>
		public bool Visible
		{
			get { return this.IsVisible; }
			set { this.IsVisible = value; }
		}

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Moves the appointment by the offset: its start and its end move together.
		/// </summary>
		/// <param name="offset">How far to move the appointment.</param>
		public void OffsetStartTime(TimeSpan offset)
		{
			if (offset == TimeSpan.Zero)
				return;

			this.startDateTime = this.startDateTime.Add(offset);
			this.endDateTime = this.endDateTime.Add(offset);
			this.NotifyPropChange(PropertyIds.StartDateTime);
		}

		#endregion Public Methods

		#region Internal Members

		/// <summary>
		/// The calendar's selected appointments.
		/// </summary>
		internal override SelectedActivitiesCollectionBase SelectedCollection
		{
			get { return this.CalendarInfo.SelectedAppointments; }
		}

		/// <summary>
		/// A locked appointment is not dragged.
		/// </summary>
		internal override bool IsDraggable
		{
			get { return !this.locked; }
		}

		/// <summary>
		/// Called by an appointment element when the mouse is released over it. The appointment
		/// keeps no per-view data, so there is nothing to bring up to date.
		/// </summary>
		internal void OnMouseUp(UIElement element, MouseEventArgs e)
		{
		}

		/// <summary>
		/// The image that shows the kind of activity (an appointment); never null.
		/// </summary>
		internal Image calendarTypeImage
		{
			get
			{
				if (typeImage == null)
					typeImage = CreateTypeImage();

				return typeImage;
			}
		}

		/// <summary>
		/// The image shown for a recurring appointment; appointments do not recur, so null.
		/// </summary>
		internal Image calendarRecurringImage
		{
			get { return null; }
		}

		/// <summary>
		/// The image shown when the appointment has a description, else null.
		/// </summary>
		internal Image calendarDetailsImage
		{
			get
			{
				if (this.description.Length == 0)
					return null;

				if (detailsImage == null)
					detailsImage = CreateDetailsImage();

				return detailsImage;
			}
		}

		/// <summary>
		/// The image shown for an appointment with a reminder; there are no reminders, so null.
		/// </summary>
		internal Image calendarAlarmImage
		{
			get { return null; }
		}

		/// <summary>
		/// The image shown (alone) for a private appointment; there are none, so null.
		/// </summary>
		internal Image calendarPrivateImage
		{
			get { return null; }
		}

		/// <summary>
		/// The text the views show for the appointment: the subject, followed by the description
		/// (on one line) when there is one.
		/// </summary>
		internal string calendarDescription
		{
			get
			{
				if (this.description.Length == 0)
					return this.subject;

				string details = this.description.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
				return this.subject.Length == 0 ? details : this.subject + " - " + details;
			}
		}

		/// <summary>
		/// The location the views show.
		/// </summary>
		internal string calendarLocation
		{
			get { return this.location; }
		}

		/// <summary>
		/// Text shown in place of the start time; empty, so the start time is shown.
		/// </summary>
		internal string timeOverrideText
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Whether the bar is drawn hatched instead of solid; always solid.
		/// </summary>
		internal bool useHashedBar
		{
			get { return false; }
		}

		#endregion Internal Members

		#region Images

		private static Image CreateTypeImage()
		{
			// A small calendar page: a white sheet with a dark header band and a grid of days.
			Bitmap bitmap = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.Transparent);
				Rectangle page = new Rectangle(2, 2, 11, 11);
				g.FillRectangle(Brushes.White, page);
				g.FillRectangle(Brushes.SteelBlue, page.X, page.Y, page.Width, 3);
				using (Pen pen = new Pen(Color.DimGray))
				{
					g.DrawRectangle(pen, page);
					for (int x = page.X + 3; x < page.Right; x += 3)
						g.DrawLine(pen, x, page.Y + 5, x, page.Bottom - 1);
					g.DrawLine(pen, page.X + 1, page.Y + 8, page.Right - 1, page.Y + 8);
				}
			}

			return bitmap;
		}

		private static Image CreateDetailsImage()
		{
			// A sheet with lines of text.
			Bitmap bitmap = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.Transparent);
				Rectangle sheet = new Rectangle(3, 1, 9, 13);
				g.FillRectangle(Brushes.White, sheet);
				using (Pen pen = new Pen(Color.DimGray))
				{
					g.DrawRectangle(pen, sheet);
					for (int y = sheet.Y + 3; y < sheet.Bottom - 1; y += 3)
						g.DrawLine(pen, sheet.X + 2, y, sheet.Right - 2, y);
				}
			}

			return bitmap;
		}

		#endregion Images
	}

	#endregion Appointment

	#region AppointmentsCollection

	/// <summary>
	/// The appointments of an <see cref="UltraCalendarInfo"/>.
	/// </summary>
	public class AppointmentsCollection : ActivitiesCollectionBase<Appointment>
	{
		internal AppointmentsCollection(UltraCalendarInfo calendarInfo)
			: base(calendarInfo, PropertyIds.Appointments)
		{
		}

		/// <summary>
		/// Adds an appointment for the span with the subject.
		/// </summary>
		/// <param name="startDateTime">When the appointment starts.</param>
		/// <param name="endDateTime">When the appointment ends.</param>
		/// <param name="subject">The subject of the appointment.</param>
		/// <returns>The new appointment.</returns>
		public Appointment Add(DateTime startDateTime, DateTime endDateTime, string subject)
		{
			return this.AddActivity(new Appointment(this.CalendarInfo, startDateTime, endDateTime, subject));
		}

		/// <summary>
		/// Returns the index of the appointment, or -1 when it is not in the collection.
		/// </summary>
		public int IndexOf(Appointment appointment)
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (this.GetItem(i) == appointment)
					return i;
			}

			return -1;
		}
	}

	#endregion AppointmentsCollection

	#region AppointmentsSubsetCollection

	/// <summary>
	/// The appointments of a calendar that overlap a span of time, in the calendar's order.
	/// </summary>
	/// <remarks>
	/// The span and the appointments are half-open ranges: an appointment overlaps when it starts
	/// before the span ends and ends after the span starts, so touching edges do not count (an
	/// appointment that ends at 10:00 is not in the span 10:00 to 10:30). An appointment without
	/// length counts as the instant it starts, and so does a span without length.
	/// </remarks>
	public class AppointmentsSubsetCollection : SubObjectsCollectionBase
	{
		/// <summary>
		/// Collects the appointments of the calendar that overlap the span.
		/// </summary>
		/// <param name="calendarInfo">The calendar whose appointments are searched.</param>
		/// <param name="startDateTime">The start of the span.</param>
		/// <param name="endDateTime">The end of the span.</param>
		/// <param name="includeAllDayEvents">False leaves all-day appointments out.</param>
		public AppointmentsSubsetCollection(UltraCalendarInfo calendarInfo, DateTime startDateTime, DateTime endDateTime, bool includeAllDayEvents)
		{
			if (calendarInfo == null)
				return;

			DateRange.Order(ref startDateTime, ref endDateTime);

			AppointmentsCollection appointments = calendarInfo.Appointments;
			for (int i = 0; i < appointments.Count; i++)
			{
				Appointment appointment = appointments[i];
				if (!includeAllDayEvents && appointment.AllDayEvent)
					continue;

				if (Overlaps(appointment.StartDateTime, appointment.EndDateTime, startDateTime, endDateTime))
					this.InternalAdd(appointment);
			}
		}

		/// <summary>
		/// Returns true: the subset is a snapshot.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return true; }
		}

		/// <summary>
		/// The appointment at the specified index.
		/// </summary>
		public Appointment this[int index]
		{
			get { return (Appointment)this.GetItem(index); }
		}

		/// <summary>
		/// The overlap rule of the subset (see the remarks of the class).
		/// </summary>
		internal static bool Overlaps(DateTime start, DateTime end, DateTime spanStart, DateTime spanEnd)
		{
			if (end < start)
				end = start;

			if (start == end)
			{
				if (spanStart == spanEnd)
					return start == spanStart;

				return start >= spanStart && start < spanEnd;
			}

			if (spanStart == spanEnd)
				return spanStart >= start && spanStart < end;

			return start < spanEnd && end > spanStart;
		}
	}

	#endregion AppointmentsSubsetCollection
}
