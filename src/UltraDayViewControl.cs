using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule.DayView;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// UltraDayView control
	/// provides a view for a day and its timeslots which can be used for scheduling
	/// </summary>
	/// <remarks>
	/// <p class="body">The visible days are the dates selected in the <see cref="UltraScheduleControlBase.CalendarInfo"/>
	/// (its selected date ranges, at most 14 days); with no date selected, today is shown.</p>
	/// </remarks>
	public partial class UltraDayView : UltraScheduleControlBase, ISelectionManager
	{
		#region Member Variables

		private UltraDayViewUIElement controlElement;
		private ScrollBarInfo scrollBar = new ScrollBarInfo();

		private VisibleDaysCollection visibleDays;
		private VisibleDaysCollection selectedVisibleDays;
		private TimeSlotsCollection timeSlots;
		private TimeSlotInterval timeSlotInterval = TimeSlotInterval.ThirtyMinutes;
		private int firstVisibleTimeSlotIndex;

		private int dayExtraWidthBasedOnCount = -1;
		private int dayExtraWidthBasedOnControlWidth = -1;
		private int[] dayExtraWidth = new int[VisibleDaysCollection.MAX_VISIBLE_DAYS];

		private TimeSlotRange selectedTimeSlotRange;
		private bool selectingTimeSlots;
		private object timeSlotPivot;
		private Appointment appointmentPivot;

		private AppointmentDragData appointmentDragData;
		private AppointmentResizeData appointmentResizeData;
		private InPlaceApptEditManager inPlaceApptEditManager;
		private AllDayEventManager allDayEventManager;
		private TimeSlotDescriptorAreaMetrics timeSlotDescriptorAreaMetrics;

		// The appointment pressed with the left button, until the button is released.
		private Appointment pressedAppointment;
		private DateTime pressedAppointmentDate;
		private bool pressedAppointmentWasSelected;
		private bool pressedInAllDayEventArea;
		private Point mouseDownPoint;

		private bool useAsTimeSelectionComboControl = false;
		private bool autoAppointmentDialog = true;

		private AppearanceBase appearance;
		private AppearanceBase allDayEventAreaAppearance;
		private AppearanceBase selectedVisibleDayAppearance;
		private AppearanceBase selectedTimeSlotAppearance;
		private AppearanceBase workingHourTimeSlotAppearance;
		private AppearanceBase nonWorkingHourTimeSlotAppearance;
		private AppearanceBase timeSlotDescriptorAppearance;

		#endregion // Member Variables

		#region Events

		/// <summary>
		/// Raised before an appointment's tooltip is shown; it can be cancelled or given another text.
		/// </summary>
		public event EventHandler<BeforeAppointmentToolTipDisplayedEventArgs> BeforeAppointmentToolTipDisplayed;

		/// <summary>
		/// Raised before dragged appointments are moved; Cancel leaves them where they are.
		/// </summary>
		public event EventHandler<CancelableAppointmentsEventArgs> BeforeAppointmentsMoved;

		/// <summary>
		/// Raised after dragged appointments were moved.
		/// </summary>
		public event EventHandler<AfterAppointmentsMovedEventArgs> AfterAppointmentsMoved;

		#endregion // Events

		#region Constructor

		/// <summary>
		/// Creates the control; the time slots start scrolled to 8:00.
		/// </summary>
		public UltraDayView()
		{
			this.scrollBar.Scroll += new ScrollEventHandler(this.OnScrollBarScroll);
			this.firstVisibleTimeSlotIndex = this.TimeSlots.GetTimeSlotFromTime(DateTime.Today.AddHours(8));
			this.ResetScrollbarMetrics();
		}

		#endregion // Constructor

		#region Root element

		/// <summary>
		/// The root element of the control.
		/// </summary>
		[Browsable(false)]
		public UltraDayViewUIElement ControlUIElement
		{
			get
			{
				if ( this.controlElement == null )
					this.controlElement = new UltraDayViewUIElement(this);
				return this.controlElement;
			}
		}

		/// <summary>
		/// Returns the root element of the control.
		/// </summary>
		public override ControlUIElementBase GetControlUIElement()
		{
			return this.ControlUIElement;
		}

		internal ScrollBarInfo ScrollBarInfo
		{
			get { return this.scrollBar; }
		}

		#endregion // Root element

		#region Visible days

		/// <summary>
		/// The days shown, one column each.
		/// </summary>
		[Browsable(false)]
		public VisibleDaysCollection VisibleDays
		{
			get
			{
				if ( this.visibleDays == null )
					this.visibleDays = new VisibleDaysCollection(this);
				return this.visibleDays;
			}
		}

		/// <summary>
		/// The visible days that hold the selected time slots.
		/// </summary>
		[Browsable(false)]
		public VisibleDaysCollection SelectedVisibleDays
		{
			get
			{
				if ( this.selectedVisibleDays == null )
					this.selectedVisibleDays = new VisibleDaysCollection(this);
				return this.selectedVisibleDays;
			}
		}

		/// <summary>
		/// Follows the calendar data: the visible days become its selected dates.
		/// </summary>
		protected override void OnCalendarInfoChanged(object sender, EventArgs e)
		{
			this.SynchronizeVisibleDays();
			base.OnCalendarInfoChanged(sender, e);
		}

		/// <summary>
		/// Makes the visible days the dates of the calendar's selected date ranges, in date order, at
		/// most <see cref="VisibleDaysCollection.MAX_VISIBLE_DAYS"/>; today when none is selected.
		/// </summary>
		private void SynchronizeVisibleDays()
		{
			List<DateTime> dates = new List<DateTime>();
			if ( this.CalendarInfo != null )
			{
				DateRangesCollection ranges = this.CalendarInfo.SelectedDateRanges;
				for ( int i = 0; i < ranges.Count; i++ )
				{
					for ( DateTime date = ranges[i].StartDate.Date; date <= ranges[i].EndDate.Date; date = date.AddDays(1) )
					{
						if ( !dates.Contains(date) )
							dates.Add(date);
					}
				}
			}

			dates.Sort();
			if ( dates.Count == 0 )
				dates.Add(DateTime.Today);
			if ( dates.Count > VisibleDaysCollection.MAX_VISIBLE_DAYS )
				dates.RemoveRange(VisibleDaysCollection.MAX_VISIBLE_DAYS, dates.Count - VisibleDaysCollection.MAX_VISIBLE_DAYS);

			bool same = dates.Count == this.VisibleDays.Count;
			for ( int i = 0; same && i < dates.Count; i++ )
				same = this.VisibleDays[i].Date == dates[i];
			if ( same )
				return;

			this.VisibleDays.Clear();
			foreach ( DateTime date in dates )
				this.VisibleDays.Add(date);
		}

		internal int GetWidthOfPreceedingVisibleDays(int visibleDayIndex)
		{
			int width = 0;
			for ( int i = 0; i < visibleDayIndex; i++ )
				width += this.GetVisibleDayWidth(i);
			return width;
		}

		internal int GetVisibleDayWidth(int visibleDayIndex)
		{
			this.EnsureDayExtraWidthUpdated();
			return this.DayAreaWidth / this.VisibleDays.Count + this.dayExtraWidth[visibleDayIndex];
		}

		#endregion // Visible days

		#region Time slots

		/// <summary>
		/// The time slots of a day.
		/// </summary>
		[Browsable(false)]
		public TimeSlotsCollection TimeSlots
		{
			get
			{
				if ( this.timeSlots == null )
					this.timeSlots = new TimeSlotsCollection(this.timeSlotInterval);
				return this.timeSlots;
			}
		}

		/// <summary>
		/// The length of a time slot.
		/// </summary>
		public TimeSlotInterval TimeSlotInterval
		{
			get { return this.timeSlotInterval; }
		}

		/// <summary>
		/// The first time slot shown at the top of the day area.
		/// </summary>
		[Browsable(false)]
		public TimeSlot FirstVisibleTimeSlot
		{
			get { return this.TimeSlots[this.firstVisibleTimeSlotIndex]; }
		}

		/// <summary>
		/// Index of the time slot at the top of the day area, kept between 0 and the last index that
		/// still fills the area.
		/// </summary>
		[Browsable(false)]
		public int FirstVisibleTimeSlotIndex
		{
			get { return this.firstVisibleTimeSlotIndex; }
			set
			{
				value = Math.Max(0, Math.Min(value, this.LargestAllowableFirstVisibleTimeSlotIndex));
				if ( value == this.firstVisibleTimeSlotIndex )
					return;

				// An editor over an appointment would stay where the appointment was: the edit ends, saved.
				if ( this.inPlaceApptEditManager != null )
					this.inPlaceApptEditManager.EndCurrentEdit(true);

				this.firstVisibleTimeSlotIndex = value;
				this.scrollBar.Value = value;
				this.ControlUIElement.DirtyChildElements(true);
			}
		}

		internal int LastVisibleTimeSlotIndex
		{
			get { return this.firstVisibleTimeSlotIndex + Math.Max(1, this.TotalVisibleTimeSlots) - 1; }
		}

		internal int LargestAllowableFirstVisibleTimeSlotIndex
		{
			get { return Math.Max(0, this.TotalTimeSlots - this.FullyVisibleTimeSlots); }
		}

		internal int TotalTimeSlots
		{
			get { return this.TimeSlots.Count; }
		}

		/// <summary>
		/// The number of slots shown per day, the last one possibly cut off.
		/// </summary>
		internal int TotalVisibleTimeSlots
		{
			get
			{
				int shown = ( this.DayAreaHeight + this.TimeSlotHeight - 1 ) / this.TimeSlotHeight;
				return Math.Max(0, Math.Min(shown, this.TotalTimeSlots - this.firstVisibleTimeSlotIndex));
			}
		}

		private int FullyVisibleTimeSlots
		{
			get { return Math.Max(1, this.DayAreaHeight / this.TimeSlotHeight); }
		}

		internal int TimeSlotHeight
		{
			get { return this.Font.Height + 7; }
		}

		internal int TimeSlotsPerDescriptor
		{
			get { return Math.Max(1, 60 / (int)this.timeSlotInterval); }
		}

		internal void EnsureTimeSlotVisible(int timeSlotIndex, bool makeFirstVisible)
		{
			timeSlotIndex = Math.Max(0, Math.Min(timeSlotIndex, this.TotalTimeSlots - 1));
			if ( makeFirstVisible || timeSlotIndex < this.firstVisibleTimeSlotIndex )
				this.FirstVisibleTimeSlotIndex = timeSlotIndex;
			else if ( timeSlotIndex >= this.firstVisibleTimeSlotIndex + this.FullyVisibleTimeSlots )
				this.FirstVisibleTimeSlotIndex = timeSlotIndex - this.FullyVisibleTimeSlots + 1;
		}

		/// <summary>
		/// Returns the element of the time slot at the index on the date, null when it is not shown.
		/// </summary>
		internal TimeSlotUIElement TimeSlotFromDateAndIndex(DateTime date, int timeSlotIndex)
		{
			this.ControlUIElement.VerifyChildElements();
			DayAreaUIElement dayAreaUI = this.ControlUIElement.GetDescendant(typeof(DayAreaUIElement)) as DayAreaUIElement;
			if ( dayAreaUI == null )
				return null;

			foreach ( UIElement dayUI in dayAreaUI.ChildElements )
			{
				if ( ((DayUIElement)dayUI).Date != date.Date )
					continue;

				foreach ( UIElement element in dayUI.ChildElements )
				{
					TimeSlotUIElement timeSlotUI = element as TimeSlotUIElement;
					if ( timeSlotUI != null && timeSlotUI.TimeSlotIndex == timeSlotIndex )
						return timeSlotUI;
				}
			}
			return null;
		}

		#endregion // Time slots

		#region Layout metrics

		internal int ScrollBarWidth
		{
			get { return SystemInformation.VerticalScrollBarWidth; }
		}

		internal int HeadingHeight
		{
			get { return this.Font.Height + 8; }
		}

		internal int DayAreaWidth
		{
			get { return Math.Max(0, this.ControlUIElement.RectInsideBorders.Width - this.TimeSlotDescriptorAreaMetrics.Width - this.ScrollBarWidth); }
		}

		private int DayAreaHeight
		{
			get { return Math.Max(0, this.ControlUIElement.RectInsideBorders.Height - this.HeadingHeight - this.AllDayEventManager.AreaHeight); }
		}

		internal TimeSlotDescriptorAreaMetrics TimeSlotDescriptorAreaMetrics
		{
			get
			{
				if ( this.timeSlotDescriptorAreaMetrics == null )
					this.timeSlotDescriptorAreaMetrics = new TimeSlotDescriptorAreaMetrics();
				return this.timeSlotDescriptorAreaMetrics;
			}
		}

		internal AllDayEventManager AllDayEventManager
		{
			get
			{
				if ( this.allDayEventManager == null )
					this.allDayEventManager = new AllDayEventManager(this);
				return this.allDayEventManager;
			}
		}

		/// <summary>
		/// True when the appointment is shown in the all-day area: an all-day appointment, or one that
		/// lasts a day or more.
		/// </summary>
		internal bool DisplayAppointmentInAllDayEventArea(Appointment appointment)
		{
			return appointment.AllDayEvent || appointment.EndDateTime - appointment.StartDateTime >= TimeSpan.FromDays(1);
		}

		#endregion // Layout metrics

		#region Scrolling

		/// <summary>
		/// Sets the scroll bar from the time slots: one slot per small change, the fully shown slots per large change.
		/// </summary>
		internal void ResetScrollbarMetrics()
		{
			this.scrollBar.Minimum = 0;
			this.scrollBar.Maximum = this.TotalTimeSlots - 1;
			this.scrollBar.SmallChange = 1;
			this.scrollBar.LargeChange = this.FullyVisibleTimeSlots;
			this.scrollBar.Value = this.firstVisibleTimeSlotIndex;
		}

		private void OnScrollBarScroll(object sender, ScrollEventArgs e)
		{
			this.FirstVisibleTimeSlotIndex = e.NewValue;
			e.NewValue = this.firstVisibleTimeSlotIndex;
		}

		/// <summary>
		/// Keeps the first visible slot within its limits after the size changed.
		/// </summary>
		internal void VerifyFirstVisibleTimeSlotIndex()
		{
			this.firstVisibleTimeSlotIndex = Math.Max(0, Math.Min(this.firstVisibleTimeSlotIndex, this.LargestAllowableFirstVisibleTimeSlotIndex));
			this.ResetScrollbarMetrics();
		}

		#endregion // Scrolling

		#region State, helpers and editing

		internal UltraDayViewState CurrentState
		{
			get { return this.appointmentDragData != null ? UltraDayViewState.DraggingAppointments : 0; }
		}

		internal ToolTip ToolTip
		{
			get
			{
				if ( this.toolTip == null )
					this.toolTip = new ToolTip();
				return this.toolTip;
			}
		}

		internal TimeSlotRange SelectedTimeSlotRange
		{
			get { return this.selectedTimeSlotRange; }
		}

		internal InPlaceApptEditManager InPlaceApptEditManager
		{
			get
			{
				if ( this.inPlaceApptEditManager == null )
					this.inPlaceApptEditManager = new InPlaceApptEditManager(this);
				return this.inPlaceApptEditManager;
			}
		}

		internal AppointmentResizeData AppointmentResizeData
		{
			get
			{
				if ( this.appointmentResizeData == null )
					this.appointmentResizeData = new AppointmentResizeData(this);
				return this.appointmentResizeData;
			}
		}

		/// <summary>
		/// True when the control is used as the drop down of a time selection combo.
		/// </summary>
		[Browsable(false)]
		public bool UseAsTimeSelectionComboControl
		{
			get { return this.useAsTimeSelectionComboControl; }
		}

		/// <summary>
		/// Gets/sets whether a double click opens the calendar's appointment dialog.
		/// </summary>
		[DefaultValue(true)]
		public bool AutoAppointmentDialog
		{
			get { return this.autoAppointmentDialog; }
			set { this.autoAppointmentDialog = value; }
		}

		/// <summary>
		/// Opens the calendar's appointment dialog for a new appointment of one time slot.
		/// </summary>
		internal void DisplayAppointmentDialog(bool allDayEvent, DateTime startDateTime)
		{
			this.CalendarInfo.DisplayAppointmentDialog(startDateTime, startDateTime.AddMinutes((int)this.timeSlotInterval), allDayEvent);
		}

		/// <summary>
		/// Raises the day view event.
		/// </summary>
		internal void FireEvent(DayViewEventIds eventId, EventArgs e)
		{
			switch ( eventId )
			{
				case DayViewEventIds.BeforeAppointmentToolTipDisplayed:
					if ( this.BeforeAppointmentToolTipDisplayed != null )
						this.BeforeAppointmentToolTipDisplayed(this, (BeforeAppointmentToolTipDisplayedEventArgs)e);
					break;
				case DayViewEventIds.BeforeAppointmentsMoved:
					if ( this.BeforeAppointmentsMoved != null )
						this.BeforeAppointmentsMoved(this, (CancelableAppointmentsEventArgs)e);
					break;
				case DayViewEventIds.AfterAppointmentsMoved:
					if ( this.AfterAppointmentsMoved != null )
						this.AfterAppointmentsMoved(this, (AfterAppointmentsMovedEventArgs)e);
					break;
			}
		}

		#endregion // State, helpers and editing

		#region Appearances

		/// <summary>Returns true when <see cref="Appearance"/> has been created.</summary>
		[Browsable(false)]
		public bool HasAppearance
		{
			get { return this.appearance != null; }
		}

		/// <summary>The appearance of the whole control.</summary>
		public AppearanceBase Appearance
		{
			get
			{
				if ( this.appearance == null )
					this.appearance = new AppearanceBase();
				return this.appearance;
			}
		}

		/// <summary>Returns true when <see cref="AllDayEventAreaAppearance"/> has been created.</summary>
		[Browsable(false)]
		public bool HasAllDayEventAreaAppearance
		{
			get { return this.allDayEventAreaAppearance != null; }
		}

		/// <summary>The appearance of the all-day area.</summary>
		public AppearanceBase AllDayEventAreaAppearance
		{
			get
			{
				if ( this.allDayEventAreaAppearance == null )
					this.allDayEventAreaAppearance = new AppearanceBase();
				return this.allDayEventAreaAppearance;
			}
		}

		/// <summary>Returns true when <see cref="SelectedVisibleDayAppearance"/> has been created.</summary>
		[Browsable(false)]
		public bool HasSelectedVisibleDayAppearance
		{
			get { return this.selectedVisibleDayAppearance != null; }
		}

		/// <summary>The appearance of a selected visible day.</summary>
		public AppearanceBase SelectedVisibleDayAppearance
		{
			get
			{
				if ( this.selectedVisibleDayAppearance == null )
					this.selectedVisibleDayAppearance = new AppearanceBase();
				return this.selectedVisibleDayAppearance;
			}
		}

		/// <summary>Returns true when <see cref="SelectedTimeSlotAppearance"/> has been created.</summary>
		[Browsable(false)]
		public bool HasSelectedTimeSlotAppearance
		{
			get { return this.selectedTimeSlotAppearance != null; }
		}

		/// <summary>The appearance of the selected time slots.</summary>
		public AppearanceBase SelectedTimeSlotAppearance
		{
			get
			{
				if ( this.selectedTimeSlotAppearance == null )
					this.selectedTimeSlotAppearance = new AppearanceBase();
				return this.selectedTimeSlotAppearance;
			}
		}

		/// <summary>Returns true when <see cref="WorkingHourTimeSlotAppearance"/> has been created.</summary>
		[Browsable(false)]
		public bool HasWorkingHourTimeSlotAppearance
		{
			get { return this.workingHourTimeSlotAppearance != null; }
		}

		/// <summary>The appearance of the time slots in working hours.</summary>
		public AppearanceBase WorkingHourTimeSlotAppearance
		{
			get
			{
				if ( this.workingHourTimeSlotAppearance == null )
					this.workingHourTimeSlotAppearance = new AppearanceBase();
				return this.workingHourTimeSlotAppearance;
			}
		}

		/// <summary>Returns true when <see cref="NonWorkingHourTimeSlotAppearance"/> has been created.</summary>
		[Browsable(false)]
		public bool HasNonWorkingHourTimeSlotAppearance
		{
			get { return this.nonWorkingHourTimeSlotAppearance != null; }
		}

		/// <summary>The appearance of the time slots outside working hours.</summary>
		public AppearanceBase NonWorkingHourTimeSlotAppearance
		{
			get
			{
				if ( this.nonWorkingHourTimeSlotAppearance == null )
					this.nonWorkingHourTimeSlotAppearance = new AppearanceBase();
				return this.nonWorkingHourTimeSlotAppearance;
			}
		}

		/// <summary>The appearance of the time slot descriptors (the hour column); its fore color draws the labels.</summary>
		public AppearanceBase TimeSlotDescriptorAppearance
		{
			get
			{
				if ( this.timeSlotDescriptorAppearance == null )
				{
					this.timeSlotDescriptorAppearance = new AppearanceBase();
					this.timeSlotDescriptorAppearance.ForeColor = SystemColors.ControlText;
					this.timeSlotDescriptorAppearance.FontData.Name = TimeSlotDescriptorUIElement.SMALL_FONT_NAME;
				}
				return this.timeSlotDescriptorAppearance;
			}
		}

		/// <summary>The color of the free part of the busy/free bar.</summary>
		[Browsable(false)]
		public Color IdleTimeBarColor
		{
			get { return Color.White; }
		}

		/// <summary>The color of the lines between the time slot descriptors.</summary>
		[Browsable(false)]
		public Color TimeSlotDescriptorAreaDividerLineColor
		{
			get { return SystemColors.ControlDark; }
		}

		internal void ResolveAllDayEventAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ( this.HasAllDayEventAreaAppearance )
				this.AllDayEventAreaAppearance.MergeData(ref appearance, ref requestedProps);

			UltraMonthViewSingleBase.ApplyColors(ref appearance, ref requestedProps, SystemColors.ControlDark, Color.Empty, Color.Empty);
		}

		internal void ResolveAllDayEventAppearance(object allDayEvent, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ( allDayEvent is Appointment )
				this.ResolveAppointmentAppearance((Appointment)allDayEvent, ref appearance, ref requestedProps);
			else // A holiday: a light bar with a frame.
				UltraMonthViewSingleBase.ApplyColors(ref appearance, ref requestedProps, Color.Honeydew, Color.Empty, SystemColors.WindowFrame);
		}

		#endregion // Appearances

		#region Selection

		/// <summary>
		/// True when the time lies in the selected time slots.
		/// </summary>
		internal bool IsDateTimeInSelectedTimeSlotRange(DateTime dateTime)
		{
			return this.selectedTimeSlotRange != null &&
				dateTime >= this.selectedTimeSlotRange.StartDateTime && dateTime < this.selectedTimeSlotRange.EndDateTime;
		}

		/// <summary>
		/// Makes sure there is a selected time slot range on the visible days: when there is none (or a day
		/// of it is no longer visible), the first visible slot of the first visible day is selected.
		/// </summary>
		internal void VerifyAllDaysInSelectedTimeSlotRangeVisible()
		{
			TimeSlotRange range = this.selectedTimeSlotRange;
			if ( range != null && this.VisibleDays.Exists(range.StartDateTimeAsSelectedByUser.Date) &&
				this.VisibleDays.Exists(range.EndDateTimeAsSelectedByUser.Date) )
				return;

			DateTime date = this.VisibleDays[0].Date;
			SelectableTimeSlot timeSlot = new SelectableTimeSlot(this, this.FirstVisibleTimeSlot.GetStartDateTimeOnDate(date),
				this.FirstVisibleTimeSlot.GetEndDateTimeOnDate(date), SelectableTimeSlotType.TimeSlotSelection, this.firstVisibleTimeSlotIndex);
			this.timeSlotPivot = timeSlot;
			this.SetSelectedTimeSlotRange(timeSlot, timeSlot);
		}

		/// <summary>
		/// Ends a time slot selection made with the mouse.
		/// </summary>
		internal void OnTimeSlotMouseUp()
		{
			this.selectingTimeSlots = false;
		}

		private void SetSelectedTimeSlotRange(SelectableTimeSlot from, SelectableTimeSlot to)
		{
			this.selectedTimeSlotRange = new TimeSlotRange(from.StartDateTime, from.TimeSlotIndex, to.StartDateTime, to.TimeSlotIndex,
				TimeSpan.FromMinutes((int)this.timeSlotInterval));

			// The days holding the selection are the selected visible days.
			this.SelectedVisibleDays.Clear();
			foreach ( VisibleDay day in this.VisibleDays )
			{
				if ( day.Date >= this.selectedTimeSlotRange.StartDateTime.Date && day.Date < this.selectedTimeSlotRange.EndDateTime )
					this.SelectedVisibleDays.Add(day.Date);
			}

			this.ControlUIElement.Invalidate(true);
		}

		private void SelectTimeSlots(ISelectableItem from, ISelectableItem to)
		{
			SelectableTimeSlot fromSlot = from as SelectableTimeSlot;
			SelectableTimeSlot toSlot = to as SelectableTimeSlot;
			if ( fromSlot == null || toSlot == null )
				return;

			this.ClearSelections(false, false, true, true, true);
			this.SetSelectedTimeSlotRange(fromSlot, toSlot);
		}

		ISelectableItem ISelectionManager.GetPivotItem()
		{
			return this.timeSlotPivot as ISelectableItem;
		}

		void ISelectionManager.SetPivotItem(ISelectableItem item)
		{
			this.timeSlotPivot = item;
		}

		void ISelectionManager.SelectItem(ISelectableItem item)
		{
			this.SelectTimeSlots(item, item);
		}

		void ISelectionManager.SelectRange(ISelectableItem pivot, ISelectableItem item)
		{
			this.SelectTimeSlots(pivot, item);
		}

		#endregion // Selection

		#region Keys

		/// <summary>
		/// Down and Up move the selected time slot (Shift extends the selection); Tab selects the next appointment.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if ( e.Handled || this.CalendarInfo == null )
				return;

			if ( this.appointmentPivot == null || !this.appointmentPivot.Selected )
				this.appointmentPivot = this.CalendarInfo.SelectedAppointments.Count > 0 ? this.CalendarInfo.SelectedAppointments[0] : null;

			if ( e.KeyCode == Keys.Down )
				e.Handled = this.PerformActionNextTimeSlot(e.Shift, e.Control);
			else if ( e.KeyCode == Keys.Up )
				e.Handled = this.PerformActionPreviousTimeSlot(e.Shift, e.Control);
			else if ( e.KeyCode == Keys.Tab && this.PerformActionSelectNextAppt(e.Shift, e.Control) && this.CalendarInfo.SelectedAppointments.Count > 0 )
			{
				Appointment appointment = this.CalendarInfo.SelectedAppointments[0];
				this.ScrollAppointmentIntoView(appointment, appointment.StartDateTime.Date);
				e.Handled = true;
			}
		}

		#endregion // Keys

		#region Mouse

		/// <summary>
		/// A left press in the view (handed over by the root element): on an appointment it selects it and
		/// prepares a drag (or an edit, when it was selected already); on its edge it starts a resize; on a
		/// time slot it starts a time slot selection.
		/// </summary>
		internal bool OnViewMouseDown(MouseEventArgs e, UIElement element)
		{
			this.pressedAppointment = null;
			if ( e.Button != MouseButtons.Left )
				return false;

			this.mouseDownPoint = e.Location;
			for ( ; element != null; element = element.Parent )
			{
				AllDayEventUIElement eventUI = element as AllDayEventUIElement;
				if ( eventUI != null )
				{
					if ( !eventUI.IsAppointment )
						return false;

					DayUIElement dayUI = this.DayNearestPoint(e.Location);
					this.OnAppointmentMouseDown((Appointment)eventUI.AllDayEvent, dayUI != null ? dayUI.Date : DateTime.MinValue, e, true);
					return true;
				}

				ISelectableItem item = element.SelectableItem;
				if ( item is Appointment )
				{
					this.OnAppointmentMouseDown((Appointment)item, ((DayUIElement)element.Parent).Date, e, false);
					return true;
				}

				SelectableTimeSlot timeSlot = item as SelectableTimeSlot;
				if ( timeSlot != null )
				{
					// An appointment edge: the resize was started by the appointment element.
					if ( timeSlot.Type == SelectableTimeSlotType.TimeSlotSelection )
					{
						this.selectingTimeSlots = true;
						new SelectionStrategyContiguous(this).ProcessMouseItem(timeSlot, ( Control.ModifierKeys & Keys.Shift ) != 0);
					}
					return true;
				}
			}
			return false;
		}

		private void OnAppointmentMouseDown(Appointment appointment, DateTime date, MouseEventArgs e, bool inAllDayEventArea)
		{
			bool wasSelected = appointment.Selected;
			if ( !wasSelected )
			{
				if ( ( Control.ModifierKeys & Keys.Control ) == 0 )
					this.ClearSelections(false, true, true, true, true);
				appointment.Selected = true;
			}

			this.appointmentPivot = appointment;
			this.pressedAppointment = appointment;
			this.pressedAppointmentDate = date;
			this.pressedAppointmentWasSelected = wasSelected && e.Clicks == 1;
			this.pressedInAllDayEventArea = inAllDayEventArea;
		}

		/// <summary>
		/// A mouse move while the view has the mouse: resizes, extends the time slot selection, or
		/// starts and continues an appointment drag.
		/// </summary>
		internal void OnViewMouseMove(MouseEventArgs e)
		{
			if ( this.AppointmentResizeData.IsResizing )
			{
				this.HideAppointmentToolTip();
				TimeSlotUIElement timeSlotUI = this.TimeSlotNearestPoint(e.Location, false);
				if ( timeSlotUI != null )
					this.AppointmentResizeData.Resize(timeSlotUI.OverallPosition);
				return;
			}

			if ( this.selectingTimeSlots )
			{
				TimeSlotUIElement timeSlotUI = this.TimeSlotNearestPoint(e.Location, false);
				if ( timeSlotUI != null )
					new SelectionStrategyContiguous(this).ProcessMouseItem(timeSlotUI.SelectableItem, true);
				return;
			}

			if ( this.appointmentDragData == null && this.pressedAppointment != null && !this.pressedAppointment.Locked &&
				( Math.Abs(e.X - this.mouseDownPoint.X) > SystemInformation.DragSize.Width / 2 ||
				  Math.Abs(e.Y - this.mouseDownPoint.Y) > SystemInformation.DragSize.Height / 2 ) )
			{
				TimeSlotUIElement timeSlotUI = this.TimeSlotNearestPoint(this.mouseDownPoint, false);
				if ( timeSlotUI != null )
				{
					DateTime lastAllDayDate = this.pressedInAllDayEventArea ? this.pressedAppointmentDate : new DateTime(1, 1, 1);
					this.appointmentDragData = new AppointmentDragData(this.pressedAppointment, timeSlotUI, lastAllDayDate);
				}
			}

			if ( this.appointmentDragData != null )
				this.DragAppointments(new MouseMessageInfo(e));
		}

		/// <summary>
		/// The release: ends a resize, a time slot selection or a drag; a click on an appointment that was
		/// selected already makes an in-place edit pending.
		/// </summary>
		internal void OnViewMouseUp(MouseEventArgs e)
		{
			this.AppointmentResizeData.EndResize();
			this.OnTimeSlotMouseUp();

			if ( this.appointmentDragData != null )
			{
				this.appointmentDragData = null;
				this.ControlUIElement.DirtyChildElements(true);
			}
			else if ( this.pressedAppointment != null && this.pressedAppointmentWasSelected && Control.ModifierKeys == Keys.None )
				this.InPlaceApptEditManager.BeginEditPending(this.pressedAppointment, this.pressedAppointmentDate);

			this.pressedAppointment = null;
		}

		#endregion // Mouse

		#region Dispose

		/// <summary>
		/// Ends an edit and lets go of the scroll bar.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if ( this.inPlaceApptEditManager != null )
					this.inPlaceApptEditManager.EndCurrentEdit(false);
				this.scrollBar.Scroll -= new ScrollEventHandler(this.OnScrollBarScroll);
			}
			base.Dispose(disposing);
		}

		#endregion // Dispose
	}
}
