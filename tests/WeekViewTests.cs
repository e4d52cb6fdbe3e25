/*
 * xUnit tests that host a real UltraWeekView in a shown form and drive it through its UI element
 * tree, not through real input. The constructor switches the thread culture, builds calendar info
 * with one appointment and one holiday, then shows the form so the tree is laid out. Dispose puts
 * the culture back. The helpers search the tree again on each call, so every assertion sees the
 * layout left by the step before it. The tests cover the layout of the day cells, scrolling and
 * its cancellation, keyboard navigation and in-place editing, hidden and disabled days, and
 * relayout after a font change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinSchedule.MonthViewSingle;
using Infragistics.Win.UltraWinSchedule.WeekView;
using Infragistics.Win.UltraWinScrollBar;
using Xunit;
using DayUIElement = Infragistics.Win.UltraWinSchedule.WeekView.DayUIElement;

namespace UltraWinSchedule.Tests
{
	/// <summary>
	/// The week view through the real control and its element tree: the week of Monday 8 March
	/// 2021 in the en-US culture (weeks start on Sunday), shown Monday to Sunday with Saturday
	/// and Sunday sharing the last cell.
	/// </summary>
	public class WeekViewTests : IDisposable
	{
		#region Fixture

		private static readonly DateTime Monday = new DateTime(2021, 3, 8);
		/// <summary>
		/// Saved so that Dispose can restore it, because xUnit builds a new instance for every test
		/// and the thread can be reused.
		/// </summary>
		private readonly CultureInfo oldCulture;
		private readonly Form form;
		private readonly UltraWeekView view;
		private readonly UltraCalendarInfo info;
		private readonly Appointment dentist;
		private readonly Holiday holiday;

		public WeekViewTests()
		{
			this.oldCulture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

			this.info = new UltraCalendarInfo();
			// Monday plus two days is Wednesday 10 March, from 9 to 10 o'clock.
			this.dentist = this.info.Appointments.Add(Monday.AddDays(2).AddHours(9), Monday.AddDays(2).AddHours(10), "Dentist");
			// Monday plus five days puts the holiday on Saturday 13 March, which shares the last
			// cell with Sunday.
			this.holiday = this.info.Holidays.Add(Monday.AddDays(5), Monday.AddDays(5), "Fair");

			this.form = new Form();
			this.form.ClientSize = new Size(620, 480);
			this.view = new UltraWeekView();
			this.view.Bounds = new Rectangle(0, 0, 600, 460);
			this.view.CalendarInfo = this.info;
			// Set to the Monday even though en-US weeks start on Sunday; every test expects the
			// first day element to be this Monday.
			this.view.FirstVisibleWeekStart = Monday;
			this.form.Controls.Add(this.view);
			this.form.Show();
			// Handles pending messages after Show so the element tree exists before the first test
			// reads it.
			Application.DoEvents();
		}

		public void Dispose()
		{
			this.form.Dispose();
			Thread.CurrentThread.CurrentCulture = this.oldCulture;
		}

		private ControlUIElementBase Root
		{
			get
			{
				ControlUIElementBase root = this.view.GetControlUIElement();
				// Brings the child elements up to date before keys or mouse events are sent to the
				// root.
				root.VerifyChildElements();
				return root;
			}
		}

		private List<T> All<T>() where T : UIElement
		{
			return ElementTree.All<T>(this.view.GetControlUIElement());
		}

		private DayUIElement DayElement(DateTime date)
		{
			// Single throws when the date is missing or appears twice, so a hidden day fails here.
			return this.All<DayUIElement>().Single(d => d.Date == date);
		}

		private bool Key(Keys keyData)
		{
			// True means the root element handled the key; every key the tests send is expected to
			// be handled.
			return this.Root.ProcessKeyDown(new KeyEventArgs(keyData));
		}

		#endregion // Fixture

		#region W1 display

		[Fact]
		public void ShowsTheSevenDaysWithTheWeekendInHalfCellsAndTheActivitiesInTheirDays()
		{
			List<DayUIElement> days = this.All<DayUIElement>();
			Assert.Equal(Enumerable.Range(0, 7).Select(i => Monday.AddDays(i)), days.Select(d => d.Date));
			Assert.Same(this.view.VisibleWeek, this.All<WeekAreaUIElement>().Single().Week);

			// Two columns of full cells, Saturday over Sunday in the last one.
			DayUIElement monday = days[0], saturday = days[5], sunday = days[6];
			Assert.All(days.Take(5), d => Assert.Equal(DaySizeAndPositionInfo.Normal, d.Position));
			Assert.Equal(DaySizeAndPositionInfo.TopHalfOfRow, saturday.Position);
			Assert.Equal(DaySizeAndPositionInfo.BottomHalfOfRow, sunday.Position);
			// Saturday shares Tuesday's left edge, so the days fill the grid row by row: Monday
			// and Tuesday, then Wednesday and Thursday, then Friday and the weekend cell.
			Assert.Equal(days[1].Rect.Left, saturday.Rect.Left);
			Assert.Equal(saturday.Rect.Left, sunday.Rect.Left);
			Assert.Equal(saturday.Rect.Bottom, sunday.Rect.Top);
			// Allows one pixel either way for odd heights; for a 151-pixel Monday, Saturday may be
			// 74 to 76.
			Assert.InRange(saturday.Rect.Height, monday.Rect.Height / 2 - 1, monday.Rect.Height / 2 + 1);
			// The columns may share at most a one-pixel border.
			Assert.True(days[1].Rect.Left > monday.Rect.Right - 2);

			// Each day is labelled; the appointment and the holiday sit in their days.
			Assert.All(days, d => Assert.False(string.IsNullOrEmpty(( (TextUIElement)d.GetDescendant(typeof(TextUIElement)) ).Text)));
			SingleDayAppointmentUIElement appointment = this.All<SingleDayAppointmentUIElement>().Single();
			Assert.Same(this.dentist, appointment.Appointment);
			Assert.True(days[2].Rect.Contains(appointment.Rect));
			SingleDayHolidayUIElement holidayElement = this.All<SingleDayHolidayUIElement>().Single();
			Assert.Same(this.holiday, holidayElement.Holiday);
			Assert.True(saturday.Rect.Contains(holidayElement.Rect));
		}

		#endregion // W1 display

		#region W2 scroll

		[Fact]
		public void ScrollingMovesTheWeekAndCancelInBeforeScrollLeavesIt()
		{
			List<ScrollEventType> after = new List<ScrollEventType>();
			this.view.AfterScroll += (s, e) => after.Add(e.ScrollAction);

			// The wheel turned towards the user shows the next week.
			this.Root.ProcessMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 100, 100, -120));
			Assert.Equal(Monday.AddDays(7), this.All<DayUIElement>().First().Date);
			Assert.Equal(Monday.AddDays(7), this.view.GetFirstVisibleDayAsDateTime());

			// The scroll bar's up arrow goes back a week.
			Rectangle bar = this.All<ScrollBarUIElement>().Single().Rect;
			// Centred and three pixels below the bar's top, so it falls on the up arrow.
			Point upArrow = new Point(bar.Left + bar.Width / 2, bar.Top + 3);
			this.Root.ProcessMouseDown(new MouseEventArgs(MouseButtons.Left, 1, upArrow.X, upArrow.Y, 0));
			this.Root.ProcessMouseUp(new MouseEventArgs(MouseButtons.Left, 1, upArrow.X, upArrow.Y, 0));
			Assert.Equal(Monday, this.All<DayUIElement>().First().Date);
			// One AfterScroll from the wheel and one from the arrow.
			Assert.Equal(2, after.Count);

			// This handler stays attached for the rest of the test; the cancelled scroll leaves
			// the week as it was and raises no AfterScroll, so the count stays at 2.
			this.view.BeforeScroll += (s, e) => e.Cancel = true;
			this.Root.ProcessMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 100, 100, -120));
			Assert.Equal(Monday, this.All<DayUIElement>().First().Date);
			Assert.Equal(2, after.Count);
		}

		#endregion // W2 scroll

		#region W3 keys and editing

		[Fact]
		public void ArrowsMoveAcrossTheColumnsTabSelectsAndReturnSavesAnEdit()
		{
			this.view.ActivateDay(Monday, false, false);

			// Right goes to the other column, and from there to the first column of the next week.
			Assert.True(this.Key(Keys.Right));
			Assert.Equal(Monday.AddDays(1), this.view.ActiveDate);
			// From Tuesday in the right column, Right wraps to the next Monday and scrolls the
			// view to that week.
			Assert.True(this.Key(Keys.Right));
			Assert.Equal(Monday.AddDays(7), this.view.ActiveDate);
			Assert.Equal(Monday.AddDays(7), this.All<DayUIElement>().First().Date);
			// Left goes back to Tuesday and scrolls the view back as well.
			Assert.True(this.Key(Keys.Left));
			Assert.Equal(Monday.AddDays(1), this.view.ActiveDate);
			Assert.Equal(Monday, this.All<DayUIElement>().First().Date);

			// Down to Wednesday, Tab selects its appointment, F2 edits it, Return saves.
			Assert.True(this.Key(Keys.Down));
			Assert.True(this.Key(Keys.Tab));
			Assert.True(this.dentist.Selected);
			// The mask tests only this flag, whatever other state bits are set.
			Assert.Equal(UltraWeekViewState.PivotItemIsActivity, this.view.CurrentState & UltraWeekViewState.PivotItemIsActivity);

			string oldValue = null;
			this.view.AfterAppointmentEdit += (s, e) => oldValue = e.OldValue;
			Assert.True(this.Key(Keys.F2));
			Assert.True(this.view.IsInEditMode);
			// Typed straight into the editor; Return then commits the text to the appointment's
			// subject.
			this.view.Editor.Text = "Dentist at nine";
			Assert.True(this.Key(Keys.Return));

			Assert.False(this.view.IsInEditMode);
			Assert.Equal("Dentist at nine", this.dentist.Subject);
			Assert.Equal("Dentist", oldValue);
		}

		#endregion // W3 keys and editing

		#region W4 days of the week, font

		[Fact]
		public void AHiddenDayOfTheWeekLeavesTheWeekAndADisabledOneIsDisabled()
		{
			// Changed on the calendar info after the view is shown; the next read of the tree
			// reflects it.
			this.info.DaysOfWeek[DayOfWeekEnum.Wednesday].Visible = false;
			this.info.DaysOfWeek[DayOfWeekEnum.Tuesday].Enabled = false;

			List<DayUIElement> days = this.All<DayUIElement>();
			// Seven days less the hidden Wednesday.
			Assert.Equal(6, days.Count);
			Assert.DoesNotContain(days, d => d.Date.DayOfWeek == System.DayOfWeek.Wednesday);
			// Tuesday stays on screen but is disabled.
			Assert.False(this.DayElement(Monday.AddDays(1)).Enabled);
			Assert.True(this.DayElement(Monday).Enabled);
		}

		[Fact]
		public void AFontChangeLaysTheViewOutAgainAtOnce()
		{
			// Reads the height of Monday's text element again on each call.
			Func<int> height = () => this.DayElement(Monday).GetDescendant(typeof(TextUIElement)).Rect.Height;
			int before = height();
			// No messages are processed between this change and the next read, so the larger
			// height shows the layout was redone without waiting for a paint.
			this.view.Font = new Font(this.view.Font.FontFamily, this.view.Font.Size * 2);
			Assert.True(height() > before);
		}

		#endregion // W4 days of the week, font
	}
}
