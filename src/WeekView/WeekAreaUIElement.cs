using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.WeekView
{
	/// <summary>
	/// UIElement that displays the days of a week in the week view.
	/// </summary>
	public class WeekAreaUIElement : UIElement
	{
		// The week area's Week object
		private Week week;

		// The dimensions of the grid of DayUIElements
		private int numRows = -1;
		/// <summary>
		/// Both values stay at -1 until AddDayUIElements lays out the grid, and again after
		/// ReInitializeElement resets them.
		/// </summary>
		private int numCols = -1;

		// Stores whether weekend days are compressed, and if they are, the day of the week 
		// stored in the top half of a row if they are compressed
		private short compressedDayOfWeek = -1;

		/// <summary>
		/// Constructor. Initializes an instance of the WeekAreaUIElement class.
		/// </summary>
		/// <param name="parent"><see cref="UIElement"/> that serves as the parent for this instance.</param>
		/// <param name="week"><see cref="Infragistics.Win.UltraWinSchedule.WeekView.Week"/> instance that this instance will display.</param>
		public WeekAreaUIElement(UIElement parent, Week week) : base(parent)
		{
			// Cache member vars
			this.week = week;
		}

		/// <summary>
		/// Initializes the passed in appearance data structure to specify how element should be rendered.
		/// </summary>
		/// <param name="appearance">An <see cref="Infragistics.Win.AppearanceData"/> structure to be initialized.</param>
		/// <param name="requestedProps">An enumeration of the appearance property groups that should be populated by this method.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraWeekView weekView = (UltraWeekView)this.Control;
			weekView.ResolveWeekAppearance(this.Week, ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Positions child elements. Derived classes may need to override the implementation.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Save old elements
			UIElementsCollection oldElements = this.childElementsCollection;
			
			// null out the child elements collection so the day elements
			// can get re-created
			if (this.childElementsCollection != null)
				this.childElementsCollection = null;

			// Create DayUIElements
			this.AddDayUIElements(oldElements);

			// Loop over all child elements. If the DayElement has 
			// its more visible indicator set to true, add 
			// the more visible indicator element
			foreach (UIElement element in this.ChildElements)
			{
				if (element is DayUIElement)
				{
					DayUIElement dayElement = element as DayUIElement;

					if (dayElement.MoreActivityIndicatorVisible)
						dayElement.AddMoreActivityUIElement();
				}
			}
		}

		private void AddDayUIElements(UIElementsCollection oldElements)
		{
			// Cast the control to the proper type
			UltraWeekView weekView = (UltraWeekView)this.Control;

			// Get the total number of visible days
			int numVisibleDays = weekView.GetNumberOfVisibleDays();

			// With no visible days the grid is left unbuilt, and numRows and numCols keep their
			// previous values (or -1).
			if (numVisibleDays == 0)
				return;

			// Knw if weekend day sizes are compressed
			bool compressWeekendDays = numVisibleDays == 5 || numVisibleDays == 7;

			// Set the grid dimensions and check if the weekend day sizes should be compressed
			int dayWidth = 0;
			int dayHeight = 0;
			int currDayWidth = 0;
			int currDayHeight = 0;
			int currDayX = 0;
			int currDayY = 0;
			bool noRowsWithoutWeekends = false;

			// Vars that indicate the size and position of days
			bool compressedDay = false;
			DaySizeAndPositionInfo dayElementSize = DaySizeAndPositionInfo.Normal;

			// A count outside 1 to 7 matches no case, which leaves numRows and numCols at -1. The
			// later division then yields a negative size, and the loops do not run.
			switch (numVisibleDays)
			{
				case 1:
					this.numRows = 1;
					this.numCols = 1;
					compressWeekendDays = false;
					break;
				case 2:
					this.numRows = 2;
					this.numCols = 1;
					compressWeekendDays = false;
					break;
				case 3:
					this.numRows = 3;
					this.numCols = 1;
					compressWeekendDays = false;
					break;
				case 4:
					this.numRows = 2;
					this.numCols = 2;
					compressWeekendDays = false;
					break;
				case 5:
					this.numRows = 2;
					this.numCols = 2;
					compressWeekendDays = true;
					break;
				case 6:
					this.numRows = 3;
					this.numCols = 2;
					compressWeekendDays = false;
					break;
				case 7:
					this.numRows = 3;
					this.numCols = 2;
					compressWeekendDays = true;
					break;
			}

			// Get width & height of days
			dayWidth = this.RectInsideBorders.Width / this.numCols;
			// Integer division leaves a remainder. The last row and last column absorb it further
			// down, so the grid always fills the inner rect exactly.
			dayHeight = this.RectInsideBorders.Height / this.numRows;

			// Get the first day
			DateTime date = weekView.GetFirstVisibleDayAsDateTime();

			// Create rect
			Rectangle rect = new Rectangle();

			// When two days share a cell, the column index is stepped back so that both days land
			// in the same cell.
			for (int row = 0; row < this.numRows; row++)
			{
				for (int col = 0; col < this.numCols; col++)
				{
					// Formulate top of element from number of rows
					currDayX = RectInsideBorders.Left + (col * dayWidth);
					currDayY = RectInsideBorders.Top + (row * dayHeight);
					
					// Check if on last column. If so, configure width based on left
					if (col == this.numCols - 1)
						currDayWidth = this.RectInsideBorders.Width - (this.numCols - 1) * dayWidth;
					else
						currDayWidth = dayWidth;

					// Configure height based on whether this is the last row
					if (row == this.numRows - 1)
						currDayHeight = this.RectInsideBorders.Height - (this.numRows - 1) * dayHeight;
					else
						currDayHeight = dayHeight;

					// Reset flag that specifies whether days are compressed
					compressedDay = false;

					// Set default rect to the normal size
					rect = new Rectangle(currDayX, currDayY, currDayWidth, currDayHeight);

					// Always reset day info back to normal incase it has been changed from a previous pass
					// through the loop
					dayElementSize = DaySizeAndPositionInfo.Normal;

					// Determine what day elements must be passed into the day element constructor so that it
					// knows how to paint itself
					if (this.BothWeekendDaysVisible() && compressWeekendDays)
					{
						// If the date is a saturday, then make the rect a smaller saturday rect
						// and make it come first in the loop so that sunday can follow. When sunday
						// comes, make it take up the entire rect instead of just the top half.
						// When this happens, make the last day position be a bottom half day, and 
						// decrement the column loop so that the next day will take up the entire
						// bottom half row. Also, we must reset the compressed day flag if sunday
						// was to be compressed for the day to the right of the row because it
						// is time to set this flag to show that that day should take up the entire row
						if (date.DayOfWeek == System.DayOfWeek.Saturday)
						{
							// Saturday takes the top half of the cell. compressedDay is set so
							// that col-- keeps the following day, Sunday, in this same cell.
							rect = new Rectangle(currDayX, currDayY, currDayWidth, currDayHeight / 2);
							dayElementSize = DaySizeAndPositionInfo.TopHalfOfRow;
							compressedDay = true;
						}
						else if (date.DayOfWeek == System.DayOfWeek.Sunday)
						{
							// Sunday moves down by half the cell height. For example, a cell
							// height of 101 gives a top half of 50 and a Sunday y-offset of 50.
							// Any odd remaining pixel is left unpainted.
							currDayY = currDayY + currDayHeight / 2;
							rect = new Rectangle(currDayX, currDayY, currDayWidth, currDayHeight / 2);
							dayElementSize = DaySizeAndPositionInfo.BottomHalfOfRow;
							compressedDay = false;

							// Cache the day
							this.compressedDayOfWeek = (short)System.DayOfWeek.Sunday;
						}
					}
					else if (compressWeekendDays && row == this.numRows - 1 && col == this.numCols - 1)
					{
						// When the weekend is not visible as a pair, the last cell is still split.
						// The first day takes the top half, the flag triggers col-- for a second
						// day, and the second pass takes the bottom half.
						if (!noRowsWithoutWeekends)
						{
							rect = new Rectangle(currDayX, currDayY, currDayWidth, currDayHeight / 2);
							dayElementSize = DaySizeAndPositionInfo.TopHalfOfRow;
							noRowsWithoutWeekends = true;
						}
						else if (noRowsWithoutWeekends)
						{
							currDayY = currDayY + currDayHeight / 2;
							rect = new Rectangle(currDayX, currDayY, currDayWidth, currDayHeight / 2);
							dayElementSize = DaySizeAndPositionInfo.BottomHalfOfRow;
							noRowsWithoutWeekends = false;
							compressedDay = false;
						}
					}

					// Create and add the day UI element
					this.CreateDayUIElement(oldElements, date, rect, row, col, dayElementSize);

					// Increment the day in the visible days collection
					date = weekView.GetNextVisibleDay(date);

					// If a top half day has been specified because weekends are compressed
					// and the next day was saturday, we need to decrement the counter to
					// go back to the same row
					if (compressedDay || noRowsWithoutWeekends)
						col--;

					// While the last cell is split, the day of week of the day that will fill its
					// bottom half is recorded.
					if (noRowsWithoutWeekends)
						this.compressedDayOfWeek = (short)date.DayOfWeek;
				}
			}
		}

		private void CreateDayUIElement(UIElementsCollection oldElements, DateTime date, Rectangle rect, int row, int col, DaySizeAndPositionInfo position)
		{
			// Attempt to retrieve an old element to repurpose
			DayUIElement element = (DayUIElement)UIElement.ExtractExistingElement(oldElements, typeof(DayUIElement), true);

			// If no old existing element, create a new one. Otherwise, repurpose the element
			if (element == null)
				element = new DayUIElement(this, date, row, col, position);
			else
				element.ReInitializeElement(date, row, col, position);

			// Set the element rect
			element.Rect = rect;
		
			// Add the element to the pannel
			this.ChildElements.Add(element);
		}

		/// <summary>
		/// True only when both Saturday and Sunday are configured as visible. Only then can the
		/// Saturday/Sunday pairing in a shared cell apply.
		/// </summary>
		private bool BothWeekendDaysVisible()
		{
			// Cast the control to the proper type
			UltraWeekView weekView = (UltraWeekView)this.Control;

			// Cache the tester
			if (weekView.CalendarInfo.DaysOfWeek[DayOfWeekEnum.Saturday].Visible &&
				weekView.CalendarInfo.DaysOfWeek[DayOfWeekEnum.Sunday].Visible)
				return true;

			return false;
		}

		#region Properties

		#region Week

		/// <summary>
		/// Gets the <see cref="Infragistics.Win.UltraWinSchedule.WeekView.Week"/> instance (which contains the days) that this instance of the WeekAreaUIElement class represents.
		/// </summary>
		public Week Week
		{
			get
			{
				return this.week;
			}
		}

		#endregion Week

		#endregion Properties

		#region Private

		// Some members are internal because they are accessed
		// by the UltraWeekViewUIElement

		internal void ReInitializeElement(Week week, Rectangle rect)
		{
			// Cache new vars
			this.week = week;
			this.Rect = rect;

			// Clear old region vars
			this.numRows = -1;
			this.numCols = -1;
			this.compressedDayOfWeek = -1;
		}

		internal bool CanMergeAdjacentBorders()
		{
			UltraWeekView weekView = (UltraWeekView)this.Control;
			UIElementBorderStyle style = weekView.GetResolvedBorderStyleDay();

			// Only the simple line styles let adjacent day borders be drawn as one shared line.
			if (style == UIElementBorderStyle.Dashed || 
				style == UIElementBorderStyle.Dotted ||
				style == UIElementBorderStyle.Solid)
				return true;

			return false;
		}

		internal int GetNumberOfRows()
		{
			return this.numRows;
		}

		internal int GetNumberOfColumns()
		{
			return this.numCols;
		}

		internal short GetCompressedDayOfWeek()
		{
			return this.compressedDayOfWeek;
		}

		#endregion Private
	}
}
