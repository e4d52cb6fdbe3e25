using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The grid of the month view under the day-of-week headers: one <see cref="WeekUIElement"/>
	/// per visible week.
	/// </summary>
	public class MonthAreaUIElement : UIElement
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">The control's root element.</param>
		public MonthAreaUIElement( UIElement parent ) : base( parent )
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

		/// <summary>
		/// The weeks draw the background.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Clips the weeks to the area.
		/// </summary>
		protected override bool ClipChildren
		{
			get { return true; }
		}

		/// <summary>
		/// Adds a week element per visible week, each a row of the area. The rows share the height;
		/// the last row takes what the division leaves.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

			// Reuse the old week elements, so their state carries over between layouts.
			UIElementsCollection oldElements = this.childElementsCollection;
			this.childElementsCollection = null;

			int visibleWeeks = control.VisibleWeeks;
			if ( visibleWeeks < 1 || control.GetNumberOfVisibleHeaders() < 1 )
				return;

			Rectangle inner = this.RectInsideBorders;

			// Same rounding as the week numbers beside the rows, so both line up.
			int height = inner.Height * 10 / visibleWeeks;
			height /= 10;

			int top = inner.Top;
			DateTime firstVisibleDay = control.GetFirstVisibleDayAsDateTime();

			for ( int row = 0; row < visibleWeeks; row++ )
			{
				if ( row == visibleWeeks - 1 )
					height = inner.Bottom - top;

				DateTime firstVisibleDayInWeek = firstVisibleDay.AddDays( 7 * row );

				WeekUIElement week = (WeekUIElement)UIElement.ExtractExistingElement( oldElements, typeof( WeekUIElement ), true );
				if ( week == null )
					week = new WeekUIElement( this, row, firstVisibleDayInWeek );
				else
				{
					week.InitElement( row, firstVisibleDayInWeek );
					week.DirtyChildElements( false );
				}

				week.Rect = new Rectangle( inner.Left, top, inner.Width, height );
				this.ChildElements.Add( week );

				top += height;
			}
		}

		#endregion // Base Class Overrides
	}
}
