using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// The month view: weeks of days in a grid, with day-of-week headers, week numbers and the
	/// appointments, holidays and notes of each day.
	/// </summary>
	public class UltraMonthViewSingle : UltraMonthViewSingleBase
	{
		#region Member Variables

		private UltraMonthViewSingleUIElement controlElement;
		private MonthViewSingle.KeyActionMappings keyActionMappings;
		private UltraCalendarLook calendarLook = new UltraCalendarLook();
		private int visibleWeeks = 6;
		private bool dayOfWeekHeadersVisible = true;
		private bool weekNumbersVisible = true;
		private DayDisplayStyleEnum dayOfWeekHeaderDisplayStyle = DayDisplayStyleEnum.Automatic;
		private YearDisplayStyleEnum yearDisplayStyle = YearDisplayStyleEnum.FirstDayOfYear;
		private WeekendDisplayStyleEnum weekendDisplayStyle = WeekendDisplayStyleEnum.Full;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates a month view showing the weeks of the current month.
		/// </summary>
		public UltraMonthViewSingle()
		{
		}

		#endregion // Constructor

		#region Events

		/// <summary>Raised when a day-of-week header is clicked.</summary>
		public event EventHandler<DayOfWeekHeaderClickedEventArgs> DayOfWeekHeaderClicked;

		/// <summary>
		/// Raises DayOfWeekHeaderClicked through the event manager.
		/// </summary>
		internal void OnDayOfWeekHeaderClicked(DayOfWeekHeaderClickedEventArgs e)
		{
			this.FireEvent(UltraMonthViewSingleEventIds.DayOfWeekHeaderClicked, e);
		}

		/// <summary>Raises the month view's own events.</summary>
		internal override void OnFireEvent(UltraMonthViewSingleEventIds id, EventArgs e)
		{
			if ( id == UltraMonthViewSingleEventIds.DayOfWeekHeaderClicked && this.DayOfWeekHeaderClicked != null )
				this.DayOfWeekHeaderClicked(this, (DayOfWeekHeaderClickedEventArgs)e);
		}

		#endregion // Events

		#region Root element

		/// <summary>
		/// Returns the control's root element.
		/// </summary>
		public override ControlUIElementBase GetControlUIElement()
		{
			if ( this.controlElement == null )
				this.controlElement = new UltraMonthViewSingleUIElement(this);

			return this.controlElement;
		}

		#endregion // Root element

		#region Properties

		/// <summary>The key mappings of the month view.</summary>
		[Browsable(false)]
		public MonthViewSingle.KeyActionMappings KeyActionMappings
		{
			get
			{
				if ( this.keyActionMappings == null )
					this.keyActionMappings = new MonthViewSingle.KeyActionMappings();

				return this.keyActionMappings;
			}
		}

		/// <summary>The look that resolves the weeks' appearance.</summary>
		[Browsable(false)]
		public UltraCalendarLook CalendarLook
		{
			get { return this.calendarLook; }
		}

		/// <summary>Gets/sets the number of weeks shown.</summary>
		public int VisibleWeeks
		{
			get { return this.visibleWeeks; }
			set
			{
				if ( value < 1 )
					throw new ArgumentOutOfRangeException("value");

				this.visibleWeeks = value;
				this.SyncScrollBar();
				this.DirtyLayout();
			}
		}

		/// <summary>The number of weeks a page (the large change) moves: the visible weeks.</summary>
		public int ScrollChangeLarge
		{
			get { return this.visibleWeeks; }
		}

		/// <summary>The visible weeks (a page of weeks is the large change).</summary>
		protected override int VisibleWeekCount
		{
			get { return this.ScrollChangeLarge; }
		}

		/// <summary>Gets/sets whether the day-of-week headers are shown.</summary>
		public bool DayOfWeekHeadersVisible
		{
			get { return this.dayOfWeekHeadersVisible; }
			set
			{
				this.dayOfWeekHeadersVisible = value;
				this.DirtyLayout();
			}
		}

		/// <summary>Gets/sets whether the week numbers are shown.</summary>
		public bool WeekNumbersVisible
		{
			get { return this.weekNumbersVisible; }
			set
			{
				this.weekNumbersVisible = value;
				this.DirtyLayout();
			}
		}

		/// <summary>Gets/sets how the day-of-week headers are labelled.</summary>
		public DayDisplayStyleEnum DayOfWeekHeaderDisplayStyle
		{
			get { return this.dayOfWeekHeaderDisplayStyle; }
			set
			{
				this.dayOfWeekHeaderDisplayStyle = value;
				this.DirtyLayout();
			}
		}

		/// <summary>Gets/sets on which days the year is part of the day's label.</summary>
		public YearDisplayStyleEnum YearDisplayStyle
		{
			get { return this.yearDisplayStyle; }
			set
			{
				this.yearDisplayStyle = value;
				this.DirtyLayout();
			}
		}

		/// <summary>Gets/sets whether Saturday and Sunday share one cell.</summary>
		public WeekendDisplayStyleEnum WeekendDisplayStyle
		{
			get { return this.weekendDisplayStyle; }
			set
			{
				this.weekendDisplayStyle = value;
				this.DirtyLayout();
			}
		}

		#endregion // Properties

		#region Weeks and days

		/// <summary>
		/// Returns the weekend display style in effect: the weekend is compressed only when
		/// Saturday and Sunday are both shown.
		/// </summary>
		public WeekendDisplayStyleEnum InternalGetWeekendDisplayStyle()
		{
			if ( this.weekendDisplayStyle == WeekendDisplayStyleEnum.Compressed &&
				this.IsDayOfWeekVisible(System.DayOfWeek.Saturday) && this.IsDayOfWeekVisible(System.DayOfWeek.Sunday) )
				return WeekendDisplayStyleEnum.Compressed;

			return WeekendDisplayStyleEnum.Full;
		}

		/// <summary>Returns true for a Saturday or a Sunday.</summary>
		public bool IsWeekendDay(DateTime date)
		{
			return date.DayOfWeek == System.DayOfWeek.Saturday || date.DayOfWeek == System.DayOfWeek.Sunday;
		}

		/// <summary>
		/// With a compressed weekend a row starts on a weekday, Saturday and Sunday sharing its last column.
		/// </summary>
		internal override bool IsSkippedAtStartOfWeek(DateTime date)
		{
			if ( this.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed && this.IsWeekendDay(date) )
				return true;

			return base.IsSkippedAtStartOfWeek(date);
		}

		/// <summary>
		/// Returns the number of columns: the shown days of the week, Saturday and Sunday counting
		/// once when the weekend is compressed.
		/// </summary>
		public int GetNumberOfVisibleHeaders()
		{
			int count = this.GetNumberOfVisibleDays();
			if ( this.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed )
				count--;

			return count;
		}

		/// <summary>Returns the width of the week-number column (0 when it is hidden).</summary>
		public int GetPreWeekAreaWidth()
		{
			if ( !this.weekNumbersVisible )
				return 0;

			return this.MeasureString("53", this).Width + 2 * this.GetDefaultPaddingConst();
		}

		/// <summary>Returns the rectangle of the day-of-week header band (its height is a line of text).</summary>
		public Rectangle GetGenericHeaderRect()
		{
			int height = this.MeasureString("Wj", this).Height + 2 * this.GetDefaultPaddingConst();
			return new Rectangle(0, 0, this.ClientSize.Width, height);
		}

		/// <summary>Returns the label of a day of the month: its number.</summary>
		public string GetDayPortionOfDisplayString(int day)
		{
			return day.ToString(CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Returns the day element at a point of the control, or null.
		/// </summary>
		public MonthViewSingle.DayUIElement GetDayUIElementFromPoint(int x, int y)
		{
			return this.GetDayElementFromPoint<MonthViewSingle.DayUIElement, MonthViewSingle.WeekUIElement>(x, y);
		}

		#endregion // Weeks and days

		#region Appearances

		/// <summary>The border style of the day-of-week headers.</summary>
		public UIElementBorderStyle GetResolvedBorderStyleDayOfWeekHeader()
		{
			return UIElementBorderStyle.Solid;
		}

		/// <summary>The border style of the week numbers.</summary>
		public UIElementBorderStyle GetResolvedBorderStyleWeekNumber()
		{
			return UIElementBorderStyle.Solid;
		}

		/// <summary>Resolves the appearance of a day-of-week header: centred text on the control colour.</summary>
		public void ResolveDayOfWeekHeaderAppearance(ref DayOfWeek dayOfWeek, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ApplyColors(ref appearance, ref requestedProps, SystemColors.Control, SystemColors.ControlText, SystemColors.ControlDark);
			ApplyTextAlign(ref appearance, ref requestedProps, HAlign.Center, VAlign.Middle);
		}

		/// <summary>Resolves the appearance of a week number: centred text on the control colour.</summary>
		public void ResolveWeekHeaderAppearance(DateTime firstDayOfWeek, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ApplyColors(ref appearance, ref requestedProps, SystemColors.Control, SystemColors.GrayText, SystemColors.ControlDark);
			ApplyTextAlign(ref appearance, ref requestedProps, HAlign.Center, VAlign.Middle);
		}

		#endregion // Appearances

		#region Key actions

		/// <summary>
		/// The state bits of the month view that hold now; a key mapping fires only in its states.
		/// </summary>
		[Browsable(false)]
		public UltraMonthViewSingleState CurrentState
		{
			get { return (UltraMonthViewSingleState)this.GetCurrentStateBits(); }
		}

		/// <summary>
		/// Carries out a key action (an <see cref="UltraMonthViewSingleAction"/>).
		/// </summary>
		public override void PerformKeyAction(Enum actionCode, bool shiftKeyDown, bool ctlKeyDown)
		{
			DateTime? active = this.ActiveDate;

			// As with the wheel, "decrement" scrolls down to later weeks.
			switch ( (UltraMonthViewSingleAction)actionCode )
			{
				case UltraMonthViewSingleAction.NextDay:
					if ( active.HasValue )
						this.ActivateDay(this.GetNextVisibleDay(active.Value), shiftKeyDown, ctlKeyDown);
					break;
				case UltraMonthViewSingleAction.PreviousDay:
					if ( active.HasValue )
						this.ActivateDay(this.GetPreviousVisibleDay(active.Value), shiftKeyDown, ctlKeyDown);
					break;
				case UltraMonthViewSingleAction.SameDayOfWeekInPreviousWeek:
					if ( active.HasValue )
						this.ActivateDay(active.Value.AddDays(-7), shiftKeyDown, ctlKeyDown);
					break;
				case UltraMonthViewSingleAction.SameDayOfWeekInNextWeek:
					if ( active.HasValue )
						this.ActivateDay(active.Value.AddDays(7), shiftKeyDown, ctlKeyDown);
					break;
				case UltraMonthViewSingleAction.FirstDayInWeek:
					if ( active.HasValue )
						this.ActivateDay(this.GetFirstDayInRow(active.Value), shiftKeyDown, ctlKeyDown);
					break;
				case UltraMonthViewSingleAction.LastDayInWeek:
					if ( active.HasValue )
						this.ActivateDay(this.GetLastDayInRow(active.Value), shiftKeyDown, ctlKeyDown);
					break;
				case UltraMonthViewSingleAction.ScrollUpByLargeChange:
					this.ScrollControl(this.ScrollChangeLarge, false, ScrollEventType.LargeIncrement, true);
					break;
				case UltraMonthViewSingleAction.ScrollDownByLargeChange:
					this.ScrollControl(this.ScrollChangeLarge, true, ScrollEventType.LargeDecrement, true);
					break;
				case UltraMonthViewSingleAction.NextActivityByTab:
					this.SelectNextActivity(true);
					break;
				case UltraMonthViewSingleAction.PreviousActivityByTab:
					this.SelectNextActivity(false);
					break;
				case UltraMonthViewSingleAction.ToggleDaySelection:
					this.ToggleActiveDaySelection();
					break;
				case UltraMonthViewSingleAction.EnterEditMode:
					this.EnterEditMode();
					break;
				case UltraMonthViewSingleAction.ExitEditModeAndCancelChanges:
					this.ExitEditMode(false);
					break;
				case UltraMonthViewSingleAction.ExitEditModeAndSaveChanges:
					this.ExitEditMode(true);
					break;
				case UltraMonthViewSingleAction.DisplayAppointmentDialog:
					this.DisplayAppointmentDialog();
					break;
				case UltraMonthViewSingleAction.AddNewAppointment:
					this.AddNewAppointment();
					break;
				case UltraMonthViewSingleAction.RemoveSelectedActivities:
					this.RemoveSelectedActivities();
					break;
			}
		}

		/// <summary>
		/// The date of the day element at the point.
		/// </summary>
		internal override DateTime? GetDateAtPoint(Point point)
		{
			MonthViewSingle.DayUIElement day = this.GetDayUIElementFromPoint(point.X, point.Y);
			return day != null ? day.Date.Date : (DateTime?)null;
		}

		#endregion // Key actions
	}
}
