using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	#region SelectableTimeSlotType

	/// <summary>
	/// What a <see cref="SelectableTimeSlot"/> is selected for.
	/// </summary>
	public enum SelectableTimeSlotType
	{
		/// <summary>The user selects time slots.</summary>
		TimeSlotSelection = 0,

		/// <summary>The user resizes an appointment by one of its edges.</summary>
		AppointmentResizing = 1
	}

	#endregion // SelectableTimeSlotType

	#region SelectableTimeSlot

	/// <summary>
	/// A time slot on one visible day, as the selection strategy sees it.
	/// </summary>
	public class SelectableTimeSlot : ISelectableItem
	{
		#region Member Variables

		private UltraDayView dayView;
		private DateTime startDateTime;
		private SelectableTimeSlotType type;
		private int overallPosition;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the selectable slot.
		/// </summary>
		/// <param name="dayView">The control the slot belongs to.</param>
		/// <param name="startDateTime">Start of the slot on its day.</param>
		/// <param name="endDateTime">End of the slot on its day.</param>
		/// <param name="type">What the slot is selected for.</param>
		/// <param name="overallPosition">Position of the slot among the slots of all visible days.</param>
		public SelectableTimeSlot(UltraDayView dayView, DateTime startDateTime, DateTime endDateTime, SelectableTimeSlotType type, int overallPosition)
		{
			this.dayView = dayView;
			this.startDateTime = startDateTime;
			this.type = type;
			this.overallPosition = overallPosition;
		}

		#endregion // Constructor

		#region Properties

		internal DateTime StartDateTime
		{
			get { return this.startDateTime; }
		}

		internal SelectableTimeSlotType Type
		{
			get { return this.type; }
		}

		internal int TimeSlotIndex
		{
			get { return this.overallPosition % this.dayView.TotalTimeSlots; }
		}

		#endregion // Properties

		#region ISelectableItem Members

		bool ISelectableItem.IsSelectable
		{
			get { return true; }
		}

		bool ISelectableItem.IsTabStop
		{
			get { return false; }
		}

		bool ISelectableItem.IsDraggable
		{
			get { return false; }
		}

		bool ISelectableItem.IsSelected
		{
			get { return this.dayView.IsDateTimeInSelectedTimeSlotRange(this.startDateTime); }
		}

		#endregion // ISelectableItem Members
	}

	#endregion // SelectableTimeSlot

	#region TimeSlotRange

	/// <summary>
	/// The selected time slots: from the slot the user started at to the slot the user moved to.
	/// </summary>
	internal class TimeSlotRange
	{
		private DateTime startDateTime;
		private DateTime endDateTime;
		private int startIndex;
		private int endIndex;
		private TimeSpan slotLength;

		internal TimeSlotRange(DateTime startDateTime, int startIndex, DateTime endDateTime, int endIndex, TimeSpan slotLength)
		{
			this.startDateTime = startDateTime;
			this.startIndex = startIndex;
			this.endDateTime = endDateTime;
			this.endIndex = endIndex;
			this.slotLength = slotLength;
		}

		/// <summary>Start of the slot the selection started at (the pivot).</summary>
		public DateTime StartDateTimeAsSelectedByUser
		{
			get { return this.startDateTime; }
		}

		/// <summary>Start of the slot the selection was extended to.</summary>
		public DateTime EndDateTimeAsSelectedByUser
		{
			get { return this.endDateTime; }
		}

		/// <summary>Slot index of <see cref="StartDateTimeAsSelectedByUser"/>.</summary>
		public int StartDateTimeSlotIndexAsSelectedByUser
		{
			get { return this.startIndex; }
		}

		/// <summary>Slot index of <see cref="EndDateTimeAsSelectedByUser"/>.</summary>
		public int EndDateTimeSlotIndexAsSelectedByUser
		{
			get { return this.endIndex; }
		}

		/// <summary>The earliest selected time.</summary>
		internal DateTime StartDateTime
		{
			get { return this.startDateTime < this.endDateTime ? this.startDateTime : this.endDateTime; }
		}

		/// <summary>The end of the last selected slot (exclusive).</summary>
		internal DateTime EndDateTime
		{
			get { return ( this.startDateTime < this.endDateTime ? this.endDateTime : this.startDateTime ) + this.slotLength; }
		}
	}

	#endregion // TimeSlotRange

	#region TimeSlotDescriptorAreaMetrics

	/// <summary>
	/// Sizes used to lay out the time slot descriptors (the hour column at the left).
	/// </summary>
	internal class TimeSlotDescriptorAreaMetrics
	{
		private Size hourSize = Size.Empty;
		private Size minuteSize;

		private void EnsureMeasured()
		{
			if ( !this.hourSize.IsEmpty )
				return;

			using ( Font large = new Font(TimeSlotDescriptorUIElement.LARGE_FONT_NAME, TimeSlotDescriptorUIElement.LARGE_FONT_SIZE) )
				this.hourSize = TextRenderer.MeasureText("00", large);

			DateTimeFormatInfo format = DateTimeFormatInfo.CurrentInfo;
			using ( Font small = new Font(TimeSlotDescriptorUIElement.SMALL_FONT_NAME, TimeSlotDescriptorUIElement.SMALL_FONT_SIZE) )
			{
				this.minuteSize = TextRenderer.MeasureText("00", small);
				foreach ( string text in new string[] { format.AMDesignator, format.PMDesignator } )
				{
					Size size = TextRenderer.MeasureText(text.ToLower(CultureInfo.CurrentCulture), small);
					this.minuteSize.Width = Math.Max(this.minuteSize.Width, size.Width);
				}
			}
		}

		/// <summary>Space between a divider line and the edges of the descriptor.</summary>
		public int DividerLineEdgePadding
		{
			get { return 4; }
		}

		/// <summary>Length of the divider line under the minute labels.</summary>
		public int ShortDividerLineLength
		{
			get { return this.MinuteSize.Width + this.DividerLineEdgePadding + 10; }
		}

		/// <summary>Size of an hour label in the large font.</summary>
		public Size HourSize
		{
			get
			{
				this.EnsureMeasured();
				return this.hourSize;
			}
		}

		/// <summary>Size of a minute label (or AM/PM) in the small font.</summary>
		public Size MinuteSize
		{
			get
			{
				this.EnsureMeasured();
				return this.minuteSize;
			}
		}

		/// <summary>Width of the descriptor area.</summary>
		public int Width
		{
			get { return 2 * this.DividerLineEdgePadding + this.ShortDividerLineLength + this.HourSize.Width; }
		}
	}

	#endregion // TimeSlotDescriptorAreaMetrics

	#region AllDayEvent

	/// <summary>
	/// One bar of the all-day area: an appointment or holiday over a run of adjacent visible days.
	/// </summary>
	public class AllDayEvent
	{
		private object eventReference;
		private int row;
		private int startDay;
		private int endDay;
		private DateTime startTime;
		private DateTime endTime;

		internal AllDayEvent(object eventReference, int row, int startDay, int endDay, DateTime startTime, DateTime endTime)
		{
			this.eventReference = eventReference;
			this.row = row;
			this.startDay = startDay;
			this.endDay = endDay;
			this.startTime = startTime;
			this.endTime = endTime;
		}

		/// <summary>The <see cref="Appointment"/> or <see cref="Holiday"/> shown.</summary>
		public object EventReference
		{
			get { return this.eventReference; }
		}

		/// <summary>The row of the bar in the all-day area.</summary>
		public int Row
		{
			get { return this.row; }
		}

		/// <summary>Index of the first visible day the bar covers.</summary>
		public int StartDay
		{
			get { return this.startDay; }
		}

		/// <summary>Index of the last visible day the bar covers.</summary>
		public int EndDay
		{
			get { return this.endDay; }
		}

		/// <summary>Height of the bar.</summary>
		public int Height
		{
			get { return AllDayEventManager.EVENT_HEIGHT; }
		}

		/// <summary>Start of the appointment or holiday.</summary>
		public DateTime StartTime
		{
			get { return this.startTime; }
		}

		/// <summary>End of the appointment or holiday.</summary>
		public DateTime EndTime
		{
			get { return this.endTime; }
		}
	}

	#endregion // AllDayEvent

	#region AllDayEventManager

	/// <summary>
	/// Lays out the bars of the all-day area over the visible days: the holidays and the appointments
	/// the day view shows there, each in the lowest row that is free on all its days.
	/// </summary>
	internal class AllDayEventManager
	{
		internal const int EVENT_HEIGHT = 18;

		private UltraDayView dayView;
		private ArrayList events = new ArrayList();
		private int rowCount;
		private int rowCountBeforeDrag;

		internal AllDayEventManager(UltraDayView dayView)
		{
			this.dayView = dayView;
		}

		/// <summary>The laid-out bars (<see cref="AllDayEvent"/> objects).</summary>
		public IEnumerable Events
		{
			get { return this.events; }
		}

		/// <summary>Returns the offset from the top of the area to the row.</summary>
		public int GetHeightOfPreceedingRows(int row)
		{
			int padding = AllDayEventAreaUIElement.ALLDAYEVENT_VERTICAL_PADDING;
			return padding + row * ( EVENT_HEIGHT + padding );
		}

		/// <summary>Height of the all-day area: its rows, at least one.</summary>
		internal int AreaHeight
		{
			get { return this.GetHeightOfPreceedingRows(Math.Max(1, this.rowCount)) + AllDayEventAreaUIElement.ALLDAYEVENT_VERTICAL_PADDING; }
		}

		/// <summary>
		/// Lays the bars out again from the calendar data and the visible days.
		/// </summary>
		internal void Refresh()
		{
			this.events.Clear();
			this.rowCount = 0;

			UltraCalendarInfo calendarInfo = this.dayView.CalendarInfo;
			VisibleDaysCollection days = this.dayView.VisibleDays;
			if ( calendarInfo == null || days.Count == 0 )
				return;

			// Holidays first, then the appointments by start time.
			List<object> items = new List<object>();
			for ( int i = 0; i < calendarInfo.Holidays.Count; i++ )
			{
				if ( calendarInfo.Holidays[i].Visible )
					items.Add(calendarInfo.Holidays[i]);
			}

			List<Appointment> appointments = new List<Appointment>();
			for ( int i = 0; i < calendarInfo.Appointments.Count; i++ )
			{
				Appointment appointment = calendarInfo.Appointments[i];
				if ( appointment.Visible && this.dayView.DisplayAppointmentInAllDayEventArea(appointment) )
					appointments.Add(appointment);
			}
			appointments.Sort(delegate(Appointment a, Appointment b) { return a.StartDateTime.CompareTo(b.StartDateTime); });
			items.AddRange(appointments.ToArray());

			List<bool[]> rows = new List<bool[]>();
			foreach ( object item in items )
			{
				DateTime start, end;
				if ( item is Holiday )
				{
					start = ((Holiday)item).StartDate.Date;
					end = ((Holiday)item).EndDate.Date.AddDays(1);
				}
				else
				{
					start = ((Appointment)item).StartDateTime;
					end = ((Appointment)item).EndDateTime;
				}

				// One bar per run of adjacent visible days the item covers.
				int runStart = -1;
				for ( int day = 0; day < days.Count; day++ )
				{
					bool covers = Covers(start, end, days[day].Date);
					if ( runStart >= 0 && ( !covers || days[day].Date != days[day - 1].Date.AddDays(1) ) )
					{
						this.AddEvent(rows, item, runStart, day - 1, start, end);
						runStart = -1;
					}
					if ( covers && runStart < 0 )
						runStart = day;
				}
				if ( runStart >= 0 )
					this.AddEvent(rows, item, runStart, days.Count - 1, start, end);
			}

			// During a drag the area keeps at least the rows it had when the drag began, so it does not shrink under the mouse.
			if ( this.dayView.CurrentState != UltraDayViewState.DraggingAppointments )
				this.rowCountBeforeDrag = rows.Count;
			this.rowCount = Math.Max(this.rowCountBeforeDrag, rows.Count);
		}

		/// <summary>True when the span from start to end (a moment when they are equal) falls on the date.</summary>
		internal static bool Covers(DateTime start, DateTime end, DateTime date)
		{
			if ( start == end )
				return start.Date == date;

			return start < date.AddDays(1) && end > date;
		}

		private void AddEvent(List<bool[]> rows, object item, int startDay, int endDay, DateTime start, DateTime end)
		{
			int row = 0;
			for ( ; row < rows.Count; row++ )
			{
				bool free = true;
				for ( int day = startDay; day <= endDay; day++ )
					free &= !rows[row][day];
				if ( free )
					break;
			}

			if ( row == rows.Count )
				rows.Add(new bool[this.dayView.VisibleDays.Count]);

			for ( int day = startDay; day <= endDay; day++ )
				rows[row][day] = true;

			this.events.Add(new AllDayEvent(item, row, startDay, endDay, start, end));
		}
	}

	#endregion // AllDayEventManager

	#region AppointmentInfo

	/// <summary>
	/// What a drag remembers of one dragged appointment.
	/// </summary>
	internal class AppointmentInfo
	{
		private DateTime lastExplicitDate;
		private DateTime originalStartDateTime;
		private DateTime originalEndDateTime;
		private TimeSpan originalOffsetFromPrimaryAppointment;
		private bool datesAdjusted;

		internal AppointmentInfo(Appointment appointment, Appointment primaryAppointment)
		{
			this.lastExplicitDate = appointment.StartDateTime.Date;
			this.originalStartDateTime = appointment.StartDateTime;
			this.originalEndDateTime = appointment.EndDateTime;
			this.originalOffsetFromPrimaryAppointment = appointment.StartDateTime - primaryAppointment.StartDateTime;
		}

		/// <summary>The date the appointment was last moved to.</summary>
		public DateTime LastExplicitDate
		{
			get { return this.lastExplicitDate; }
			set { this.lastExplicitDate = value; }
		}

		/// <summary>The start before the drag.</summary>
		public DateTime OriginalStartDateTime
		{
			get { return this.originalStartDateTime; }
		}

		/// <summary>The end before the drag.</summary>
		public DateTime OriginalEndDateTime
		{
			get { return this.originalEndDateTime; }
		}

		/// <summary>Start of the appointment minus start of the primary appointment, before the drag.</summary>
		public TimeSpan OriginalOffsetFromPrimaryAppointment
		{
			get { return this.originalOffsetFromPrimaryAppointment; }
		}

		/// <summary>True when the dates were changed in the all-day area and wait to follow the primary appointment.</summary>
		public bool DatesAdjusted
		{
			get { return this.datesAdjusted; }
			set { this.datesAdjusted = value; }
		}
	}

	#endregion // AppointmentInfo

	#region AppointmentDragData

	/// <summary>
	/// The state of an appointment drag: the appointment under the mouse, the last slot and all-day date
	/// reached, and an <see cref="AppointmentInfo"/> per dragged appointment.
	/// </summary>
	internal class AppointmentDragData
	{
		private Appointment primaryAppointment;
		private TimeSlotUIElement lastTimeSlot;
		private DateTime lastAllDayEventAreaDragDate;
		private bool receivedInitialTimeSlotDrag;
		private Hashtable infos = new Hashtable();

		internal AppointmentDragData(Appointment primaryAppointment, TimeSlotUIElement lastTimeSlot, DateTime lastAllDayEventAreaDragDate)
		{
			this.primaryAppointment = primaryAppointment;
			this.lastTimeSlot = lastTimeSlot;
			this.lastAllDayEventAreaDragDate = lastAllDayEventAreaDragDate;
		}

		/// <summary>True once a drag over the time slots has been handled.</summary>
		public bool ReceivedInitialTimeSlotDrag
		{
			get { return this.receivedInitialTimeSlotDrag; }
			set { this.receivedInitialTimeSlotDrag = value; }
		}

		/// <summary>The day last reached in the all-day area (1/1/0001 when over the time slots).</summary>
		public DateTime LastAllDayEventAreaDragDate
		{
			get { return this.lastAllDayEventAreaDragDate; }
			set { this.lastAllDayEventAreaDragDate = value; }
		}

		/// <summary>The appointment the drag started on.</summary>
		public Appointment PrimaryAppointment
		{
			get { return this.primaryAppointment; }
		}

		/// <summary>The time slot last reached.</summary>
		public TimeSlotUIElement LastTimeSlot
		{
			get { return this.lastTimeSlot; }
			set { this.lastTimeSlot = value; }
		}

		/// <summary>Returns what the drag remembers of the appointment.</summary>
		public AppointmentInfo GetAppointmentInfo(Appointment appointment)
		{
			AppointmentInfo info = (AppointmentInfo)this.infos[appointment];
			if ( info == null )
			{
				info = new AppointmentInfo(appointment, this.primaryAppointment);
				this.infos[appointment] = info;
			}
			return info;
		}
	}

	#endregion // AppointmentDragData

	#region AppointmentResizeData

	/// <summary>
	/// The state of an appointment resize: which edge moves and from which slot.
	/// </summary>
	internal class AppointmentResizeData
	{
		private UltraDayView dayView;
		private Appointment appointment;
		private bool fromBottom;
		private int startPosition;
		private DateTime originalStart;
		private DateTime originalEnd;

		internal AppointmentResizeData(UltraDayView dayView)
		{
			this.dayView = dayView;
		}

		/// <summary>True while an appointment is being resized.</summary>
		internal bool IsResizing
		{
			get { return this.appointment != null; }
		}

		/// <summary>
		/// Starts resizing the appointment by its bottom (or top) edge from the slot at the overall position.
		/// </summary>
		public void StartResize(bool fromBottom, Appointment appointment, int overallTimeSlotPosition)
		{
			if ( appointment.Locked )
				return;

			this.fromBottom = fromBottom;
			this.appointment = appointment;
			this.startPosition = overallTimeSlotPosition;
			this.originalStart = appointment.StartDateTime;
			this.originalEnd = appointment.EndDateTime;
		}

		/// <summary>
		/// Moves the edge by the whole slots between the start slot and the slot at the overall
		/// position; the appointment keeps at least one slot's length.
		/// </summary>
		internal void Resize(int overallTimeSlotPosition)
		{
			if ( this.appointment == null )
				return;

			TimeSpan change = TimeSpan.FromMinutes(( overallTimeSlotPosition - this.startPosition ) * (int)this.dayView.TimeSlotInterval);
			DateTime start = this.originalStart;
			DateTime end = this.originalEnd;

			if ( this.fromBottom )
				end += change;
			else
				start += change;

			if ( end <= start )
				return;

			if ( this.appointment.StartDateTime != start || this.appointment.EndDateTime != end )
			{
				this.appointment.StartDateTime = start;
				this.appointment.EndDateTime = end;
			}
		}

		/// <summary>Ends the resize.</summary>
		internal void EndResize()
		{
			this.appointment = null;
		}
	}

	#endregion // AppointmentResizeData

	#region InPlaceApptEditManager

	/// <summary>
	/// Edits an appointment's subject in a text box put over the appointment. A click on a selected
	/// appointment makes the edit pending; it starts when no double click follows.
	/// </summary>
	internal class InPlaceApptEditManager
	{
		private UltraDayView dayView;
		private Timer pendingTimer;
		private Appointment appointment;
		private DateTime date;
		private TextBox editor;

		internal InPlaceApptEditManager(UltraDayView dayView)
		{
			this.dayView = dayView;
		}

		/// <summary>True while an edit waits to start.</summary>
		public bool EditIsPending
		{
			get { return this.pendingTimer != null; }
		}

		/// <summary>True while the editor is shown.</summary>
		public bool EditInProgress
		{
			get { return this.editor != null; }
		}

		/// <summary>The text box of the edit in progress (null when none).</summary>
		internal TextBox Editor
		{
			get { return this.editor; }
		}

		/// <summary>
		/// Starts an edit of the appointment (shown on the date) once the double-click time has passed.
		/// </summary>
		internal void BeginEditPending(Appointment appointment, DateTime date)
		{
			this.EndCurrentEdit(true);
			if ( appointment.Locked )
				return;

			this.appointment = appointment;
			this.date = date;
			this.pendingTimer = new Timer();
			this.pendingTimer.Interval = SystemInformation.DoubleClickTime;
			this.pendingTimer.Tick += new EventHandler(this.OnPendingTimerTick);
			this.pendingTimer.Start();
		}

		private void OnPendingTimerTick(object sender, EventArgs e)
		{
			this.StopPendingTimer();
			this.BeginEdit();
		}

		private void StopPendingTimer()
		{
			if ( this.pendingTimer != null )
			{
				this.pendingTimer.Stop();
				this.pendingTimer.Dispose();
				this.pendingTimer = null;
			}
		}

		private void BeginEdit()
		{
			UIElement element = this.dayView.GetUIElementFromAppointment(this.appointment, this.date);
			Rectangle bounds;
			if ( element is AppointmentUIElement )
				bounds = ((AppointmentUIElement)element).InPlaceEditorBounds;
			else if ( element is AllDayEventUIElement )
				bounds = ((AllDayEventUIElement)element).InPlaceEditorBounds;
			else
				return;

			this.dayView.HideAppointmentToolTip();

			TextBox textBox = new TextBox();
			textBox.BorderStyle = BorderStyle.None;
			textBox.Bounds = bounds;
			textBox.Text = this.appointment.Subject;
			textBox.KeyDown += new KeyEventHandler(this.OnEditorKeyDown);
			textBox.Leave += new EventHandler(this.OnEditorLeave);
			this.editor = textBox;
			this.dayView.Controls.Add(textBox);
			textBox.Focus();
			textBox.SelectAll();
		}

		private void OnEditorKeyDown(object sender, KeyEventArgs e)
		{
			if ( e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape )
			{
				this.EndCurrentEdit(e.KeyCode == Keys.Enter);
				e.Handled = true;
			}
		}

		private void OnEditorLeave(object sender, EventArgs e)
		{
			this.EndCurrentEdit(true);
		}

		/// <summary>
		/// Ends a pending edit or the edit in progress; with <paramref name="saveChanges"/> the text
		/// becomes the appointment's subject.
		/// </summary>
		public void EndCurrentEdit(bool saveChanges)
		{
			this.StopPendingTimer();

			TextBox textBox = this.editor;
			Appointment edited = this.appointment;
			this.editor = null;
			this.appointment = null;
			if ( textBox == null )
				return;

			if ( saveChanges && textBox.Text != edited.Subject )
				edited.Subject = textBox.Text;

			bool hadFocus = textBox.Focused;
			this.dayView.Controls.Remove(textBox);
			textBox.Dispose();
			if ( hadFocus )
				this.dayView.Focus();
		}
	}

	#endregion // InPlaceApptEditManager
}
