using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// A UIElement that represents the prefix area of a MonthView row.
	/// </summary>
	public class PreWeekAreaUIElement : UIElement
	{
		#region Constructors
		public PreWeekAreaUIElement(UIElement parent) : base(parent) 
		{
		}
		#endregion //Constructors

		#region Base Class Overrides

		/// <summary>
		/// The row element paints the colour behind this area, so nothing is filled here.
		/// </summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams) 
		{
			// Do nothing because this element is transparent.The control
			// itself draws the Row UIElements's color.
		}

		protected override void PositionChildElements()
		{
			// Clear the existing child collection.
			// Note: Do not call the ClearChildElements() method because that
			// will cause the child elements to be put back in the cache
			// and we want to reuse the child elements the next time this
			// method is called. That is, we want to reposition, not recreate.
			//
			if (null != this.childElementsCollection)
				this.childElementsCollection.Clear();

			// Add the items to our ChildElements collection.
			this.AddWeekNumberUIElements();

		}

		#endregion //Base Class Overrides

		#region Private Methods

		/// <summary>
		/// Adds one week-number element per visible week. The first element starts at the first
		/// visible day and each later one is 7 days on.
		/// </summary>
		private void AddWeekNumberUIElements() 
		{
			// Get the control.
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;
			int visibleWeeks = control.VisibleWeeks;

			// If we are hiding week numbers then visibleWeeks will be 0.
			if (visibleWeeks < 1) 
				return;

			int width = 0, height = 0, top = 0;
			DateTime currentDate;

			// Get the size for the WeekNumberUIElements.
			width = RectInsideBorders.Width;
			// Row height is the inner height divided by the number of weeks, rounded down. The
			// remainder goes to the last row: a height of 100 over 6 weeks gives five rows of 16
			// and a last row of 20.
			height = (RectInsideBorders.Height * 10 / visibleWeeks);
			height = height / 10;

			// Get the position for the first WeekNumberUIElement.
			top = RectInsideBorders.Top;

			//add UIElements for the week number calculation
			currentDate = control.GetFirstVisibleDayAsDateTime();
			

			for (int rowNumber = 0; rowNumber < visibleWeeks; rowNumber ++) 
			{
				// Assign what is left to the last WeekNumberUIElement.
				if (rowNumber == (visibleWeeks - 1)) 
					height = RectInsideBorders.Height - (height * (visibleWeeks - 1));

				// Get the MonthViewSingle week number for the current date.
				int weekNumber = control.CalendarInfo.GetWeek(currentDate).WeekNumber;

                // Create a new WeekNumberUIElement and assign its properties.
                WeekNumberUIElement newWeekNumberElement = new WeekNumberUIElement(this, weekNumber, currentDate, rowNumber);
				Rectangle weekNumberElementRect = new Rectangle(RectInsideBorders.Left, top, width, height);

				// Save the position of the week number to the WeekNumberElements.
				newWeekNumberElement.Rect = weekNumberElementRect;
				this.ChildElements.Add( newWeekNumberElement );

				top += height;
				currentDate = currentDate.AddDays(7);
			}

		}
		#endregion //Private Methods

		#region CanMergeAdjacentBorders

		/// <summary>
		/// Only line border styles (dashed, dotted, solid) let adjacent week-number borders be
		/// merged; every other style returns false.
		/// </summary>
		internal bool CanMergeAdjacentBorders()
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;
			UIElementBorderStyle borderStyle = control.GetResolvedBorderStyleWeekNumber();
			if ( borderStyle == UIElementBorderStyle.Dashed ||
				 borderStyle == UIElementBorderStyle.Dotted ||
				 borderStyle == UIElementBorderStyle.Solid )
			{
				return true;
			}
			return false;
		}

		#endregion //CanMergeAdjacentBorders

	}
}
