using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The UIElement responsible for drawing the day of week headers.
	/// </summary>
	public class DayOfWeekHeaderAreaUIElement : UIElement
	{
		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="parent">The parent of this UIElement</param>
		public DayOfWeekHeaderAreaUIElement( UIElement parent ) : base(parent)
		{
			
		}
		/// <summary>
		/// Draws the background color for this UIElement.
		/// </summary>
		/// <param name="drawParams">A reference to the UIElementDrawParams structure</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			//	No Op
		}
		/// <summary>
		/// Positions all the child UIElements.
		/// </summary>
		protected override void PositionChildElements()
		{
			if ( this.childElementsCollection != null )
				childElementsCollection.Clear();
	
			AddDayOfWeekHeaderUIElements();
		}
		/// <summary>
		/// Populates the child UIElements collection with the appropriate child UIElements.
		/// </summary>
		
		private void AddDayOfWeekHeaderUIElements()
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)Control;
			
			int numberOfVisibleHeaders = control.GetNumberOfVisibleHeaders();

			// With no visible headers nothing is laid out, which also avoids dividing by zero
			// below.
			if ( numberOfVisibleHeaders < 1 )
				return;

			int height;
			int width;

			height = this.RectInsideBorders.Height; 

			// The pre-week area is taken out before sharing the width among headers; the *10 and
			// /10 pair still truncates like plain integer division, e.g. (500-30)*10/7 = 671, /10
			// = 67.
			width = (  this.RectInsideBorders.Width - control.GetPreWeekAreaWidth() ) * 10 / numberOfVisibleHeaders;
			width = width / 10;

			DateTime firstSundayDate = control.GetFirstVisibleDayAsDateTime();

			// Lookup by the first visible date's weekday; a null DayOfWeek stops layout with no
			// headers.
			DayOfWeek dayOfWeek = control.CalendarInfo.DaysOfWeek[ (DayOfWeekEnum)firstSundayDate.DayOfWeek ];

			if ( null == dayOfWeek )
				return;

			// In compressed weekend mode, Saturday and Sunday share one header, so a start on
			// either is moved to the first visible day from Monday through Saturday.
			if ( control.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed )
			{
				if ( dayOfWeek.DayOfTheWeek == DayOfWeekEnum.Saturday || dayOfWeek.DayOfTheWeek == DayOfWeekEnum.Sunday )
				{
					int dayIndex;

					for ( dayIndex = (int)DayOfWeekEnum.Monday; dayIndex <= (int)DayOfWeekEnum.Saturday; dayIndex ++ )
					{
						dayOfWeek = control.CalendarInfo.DaysOfWeek[ (DayOfWeekEnum)dayIndex ];

						if ( dayOfWeek.Visible )
							break;
					}
				}
			}

			int pos = this.RectInsideBorders.Left;

			for ( int i = 0; i < numberOfVisibleHeaders; i++ )
			{
				if ( i == numberOfVisibleHeaders - 1 ) // The last
				{
					// The last header takes whatever width integer division left over, so the
					// headers fill the element exactly.
					width = Rect.Width - width * (numberOfVisibleHeaders-1) - control.GetPreWeekAreaWidth();
				}

				DayOfWeekHeaderUIElement header = new DayOfWeekHeaderUIElement( this, ref dayOfWeek, i );

				// The first header is widened to cover the pre-week area, and the width is
				// restored after placing it so the others stay uniform.
				if ( i == 0 )
					width += control.GetPreWeekAreaWidth();

				Rectangle rect = new Rectangle( pos, this.RectInsideBorders.Top, width, height );

				header.Rect = rect;

				this.ChildElements.Add( header );

				pos += width;

				if ( i == 0 )
					width -= control.GetPreWeekAreaWidth();
				
				// In compressed mode Sunday has no header of its own, so it is skipped after the
				// Saturday header.
				dayOfWeek = control.CalendarInfo.DaysOfWeek.GetNextVisibleDay( dayOfWeek.DayOfTheWeek );

				if ( control.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed )
				{
					if ( dayOfWeek.DayOfTheWeek == DayOfWeekEnum.Sunday )
					{
						// Not meant to use visible property.
						//
						dayOfWeek = control.CalendarInfo.DaysOfWeek.GetNextVisibleDay( dayOfWeek.DayOfTheWeek );
					}
				}
			}
		}
		/// <summary>
		/// Returns whether the border style, if it is a line style (solid, dashed or dotted), will allow
		/// two adjacent borders to be reduced down to one.
		/// </summary>
		internal bool CanMergeAdjacentBorders()
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

			UIElementBorderStyle borderStyle = control.GetResolvedBorderStyleDayOfWeekHeader();

			// Only these three border styles let neighbouring headers share one border line.
			if ( borderStyle == UIElementBorderStyle.Dashed ||
				borderStyle == UIElementBorderStyle.Solid ||
				borderStyle == UIElementBorderStyle.Dotted )
				return true;

			return false;
		}
	}
}
