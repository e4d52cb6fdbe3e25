using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// The week view: the days of one week in two columns, Saturday and Sunday sharing a cell,
	/// with the appointments, holidays and notes of each day.
	/// </summary>
	public class UltraWeekView : UltraMonthViewSingleBase
	{
		#region Member Variables

		private UltraWeekViewUIElement controlElement;
		private WeekView.KeyActionMappings keyActionMappings;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates a week view showing the current week.
		/// </summary>
		public UltraWeekView()
		{
			this.DayDisplayStyle = DayDisplayStyleEnum.Automatic;
			this.FirstVisibleWeekStart = this.GetDaysOfWeek(DateTime.Today)[0];
		}

		#endregion // Constructor

		#region Root element

		/// <summary>
		/// Returns the control's root element.
		/// </summary>
		public override ControlUIElementBase GetControlUIElement()
		{
			if ( this.controlElement == null )
				this.controlElement = new UltraWeekViewUIElement(this);

			return this.controlElement;
		}

		#endregion // Root element

		#region Properties

		/// <summary>The key mappings of the week view.</summary>
		[Browsable(false)]
		public WeekView.KeyActionMappings KeyActionMappings
		{
			get
			{
				if ( this.keyActionMappings == null )
					this.keyActionMappings = new WeekView.KeyActionMappings();

				return this.keyActionMappings;
			}
		}

		/// <summary>
		/// The week shown (the calendar's week that holds the first visible day).
		/// </summary>
		[Browsable(false)]
		public Week VisibleWeek
		{
			get { return this.CalendarInfo.GetWeek(this.GetFirstVisibleDayAsDateTime()); }
		}

		/// <summary>
		/// The state bits of the week view that hold now; a key mapping fires only in its states.
		/// </summary>
		[Browsable(false)]
		public UltraWeekViewState CurrentState
		{
			get { return (UltraWeekViewState)this.GetCurrentStateBits(); }
		}

		#endregion // Properties

		#region Weeks and days

		/// <summary>
		/// True when Saturday and Sunday share the last cell: both are shown and the cells are
		/// split for them (five or seven shown days), as the week area lays them out.
		/// </summary>
		private bool IsWeekendPaired()
		{
			int count = this.GetNumberOfVisibleDays();
			return ( count == 5 || count == 7 ) &&
				this.IsDayOfWeekVisible(System.DayOfWeek.Saturday) && this.IsDayOfWeekVisible(System.DayOfWeek.Sunday);
		}

		/// <summary>
		/// With Saturday and Sunday paired, a week starts on a weekday so that the two end it together.
		/// </summary>
		internal override bool IsSkippedAtStartOfWeek(DateTime date)
		{
			if ( this.IsWeekendPaired() &&
				( date.DayOfWeek == System.DayOfWeek.Saturday || date.DayOfWeek == System.DayOfWeek.Sunday ) )
				return true;

			return base.IsSkippedAtStartOfWeek(date);
		}

		/// <summary>
		/// Returns the shown days of the week that holds the date, in the order the week area lays
		/// them out (a weekend day skipped at the start of its week ends the week before).
		/// </summary>
		private DateTime[] GetDaysOfWeek(DateTime date)
		{
			date = date.Date;
			DateTime first = this.GetFirstDayInRow(date);
			if ( date < first )
				first = this.GetFirstDayInRow(date.AddDays(-7));

			DateTime[] days = new DateTime[Math.Max(1, this.GetNumberOfVisibleDays())];
			days[0] = first;
			for ( int i = 1; i < days.Length; i++ )
				days[i] = this.GetNextVisibleDay(days[i - 1]);

			return days;
		}

		/// <summary>
		/// Returns the row and column of the cell of the day at <paramref name="index"/> of a week
		/// of <paramref name="count"/> shown days: two columns from four days on, filled row by
		/// row, the last two days sharing the last cell when five or seven are shown.
		/// </summary>
		private static Point GetCell(int index, int count)
		{
			if ( ( count == 5 || count == 7 ) && index == count - 1 )
				index--;

			int columns = count > 3 ? 2 : 1;
			return new Point(index % columns, index / columns);
		}

		/// <summary>
		/// Returns the day in the next column to the right (<paramref name="right"/>) or left of
		/// the date's cell, in the same row; past the last (or first) column, the day in the first
		/// (or last) column of the next (or previous) week. Of two days in one cell, the top one.
		/// </summary>
		private DateTime GetDayInNextColumn(DateTime date, bool right)
		{
			DateTime[] days = this.GetDaysOfWeek(date);
			int index = Array.IndexOf(days, date.Date);
			if ( index < 0 )
				return date;

			int columns = days.Length > 3 ? 2 : 1;
			Point cell = GetCell(index, days.Length);
			int column = cell.X + ( right ? 1 : -1 );

			if ( column < 0 || column >= columns )
			{
				days = this.GetDaysOfWeek(days[0].AddDays(right ? 7 : -7));
				column = right ? 0 : columns - 1;
			}

			for ( int i = 0; i < days.Length; i++ )
			{
				if ( GetCell(i, days.Length) == new Point(column, cell.Y) )
					return days[i];
			}

			return date;
		}

		/// <summary>
		/// Returns the day element at a point of the control, or null.
		/// </summary>
		public WeekView.DayUIElement GetDayUIElementFromPoint(int x, int y)
		{
			return this.GetDayElementFromPoint<WeekView.DayUIElement, WeekView.WeekAreaUIElement>(x, y);
		}

		/// <summary>
		/// The date of the day element at the point.
		/// </summary>
		internal override DateTime? GetDateAtPoint(Point point)
		{
			WeekView.DayUIElement day = this.GetDayUIElementFromPoint(point.X, point.Y);
			return day != null ? day.Date.Date : (DateTime?)null;
		}

		/// <summary>
		/// Puts the name of the date's day of the week, as a literal, in place of the day-name
		/// fields (dddd, ddd).
		/// </summary>
		public void ApplyDayOfWeekDescriptionToFormatString(DateTime date, ref string format)
		{
			DayOfWeek dayOfWeek = this.CalendarInfo.DaysOfWeek[date.DayOfWeek];
			UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("dddd", "'" + dayOfWeek.LongDescriptionResolved + "'", ref format);
			UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("ddd", "'" + dayOfWeek.ShortDescriptionResolved + "'", ref format);
		}

		#endregion // Weeks and days

		#region Appearances

		/// <summary>The border style of a day's header.</summary>
		public UIElementBorderStyle GetResolvedBorderStyleDayHeader()
		{
			return UIElementBorderStyle.Solid;
		}

		/// <summary>Resolves the appearance of the week area behind the days.</summary>
		public void ResolveWeekAppearance(Week week, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ApplyColors(ref appearance, ref requestedProps, SystemColors.Window, SystemColors.WindowText, SystemColors.ControlDark);
		}

		#endregion // Appearances

		#region Key actions

		/// <summary>
		/// Carries out a key action (an <see cref="UltraWeekViewAction"/>).
		/// </summary>
		public override void PerformKeyAction(Enum actionCode, bool shiftKeyDown, bool ctlKeyDown)
		{
			DateTime? active = this.ActiveDate;

			// As with the wheel, "decrement" scrolls down to later weeks.
			switch ( (UltraWeekViewAction)actionCode )
			{
				case UltraWeekViewAction.NextDay:
					if ( active.HasValue )
						this.ActivateDay(this.GetNextVisibleDay(active.Value), shiftKeyDown, ctlKeyDown);
					break;
				case UltraWeekViewAction.PreviousDay:
					if ( active.HasValue )
						this.ActivateDay(this.GetPreviousVisibleDay(active.Value), shiftKeyDown, ctlKeyDown);
					break;
				case UltraWeekViewAction.DayToTheRight:
					if ( active.HasValue )
						this.ActivateDay(this.GetDayInNextColumn(active.Value, true), shiftKeyDown, ctlKeyDown);
					break;
				case UltraWeekViewAction.DayToTheLeft:
					if ( active.HasValue )
						this.ActivateDay(this.GetDayInNextColumn(active.Value, false), shiftKeyDown, ctlKeyDown);
					break;
				case UltraWeekViewAction.FirstDayInWeek:
					if ( active.HasValue )
						this.ActivateDay(this.GetDaysOfWeek(active.Value)[0], shiftKeyDown, ctlKeyDown);
					break;
				case UltraWeekViewAction.LastDayInWeek:
					if ( active.HasValue )
					{
						DateTime[] days = this.GetDaysOfWeek(active.Value);
						this.ActivateDay(days[days.Length - 1], shiftKeyDown, ctlKeyDown);
					}
					break;
				case UltraWeekViewAction.ScrollUpByLargeChange:
					this.ScrollControl(this.VisibleWeekCount, false, ScrollEventType.LargeIncrement, true);
					break;
				case UltraWeekViewAction.ScrollDownByLargeChange:
					this.ScrollControl(this.VisibleWeekCount, true, ScrollEventType.LargeDecrement, true);
					break;
				case UltraWeekViewAction.NextActivityByTab:
					this.SelectNextActivity(true);
					break;
				case UltraWeekViewAction.PreviousActivityByTab:
					this.SelectNextActivity(false);
					break;
				case UltraWeekViewAction.ToggleDaySelection:
					this.ToggleActiveDaySelection();
					break;
				case UltraWeekViewAction.EnterEditMode:
					this.EnterEditMode();
					break;
				case UltraWeekViewAction.ExitEditModeAndCancelChanges:
					this.ExitEditMode(false);
					break;
				case UltraWeekViewAction.ExitEditModeAndSaveChanges:
					this.ExitEditMode(true);
					break;
				case UltraWeekViewAction.DisplayAppointmentDialog:
					this.DisplayAppointmentDialog();
					break;
				case UltraWeekViewAction.AddNewAppointment:
					this.AddNewAppointment();
					break;
				case UltraWeekViewAction.RemoveSelectedActivities:
					this.RemoveSelectedActivities();
					break;
			}
		}

		#endregion // Key actions
	}
}
