using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The marker in the corner of a day that has more activity than it can show. A click on it
	/// raises MoreActivityIndicatorClicked.
	/// </summary>
	public class MoreActivityIndicatorUIElement : UIElement
	{
		#region Member Variables

		private DateTime date;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Constructor. The marker takes its place in the lower right corner of the day element
		/// (among the parent's children) that shows the date.
		/// </summary>
		/// <param name="parent">The element holding the day elements (a week).</param>
		/// <param name="date">The date of the day that overflows.</param>
		public MoreActivityIndicatorUIElement( UIElement parent, DateTime date ) : base( parent )
		{
			this.date = date;
			this.PrimaryContext = date;

			foreach ( UIElement sibling in parent.ChildElements )
			{
				Day day = sibling.GetContext( typeof( Day ) ) as Day;
				if ( day == null || day.Date.Date != date.Date || sibling is MoreActivityIndicatorUIElement )
					continue;

				Rectangle inner = sibling.RectInsideBorders;
				int height = Math.Max( 6, Math.Min( 10, inner.Height / 3 ) );
				int width = height + height / 2;
				this.Rect = new Rectangle( inner.Right - width - 1, inner.Bottom - height - 1, width, height );
				break;
			}
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The date of the day that has more activity.</summary>
		public DateTime Date
		{
			get { return this.date; }
		}

		#endregion // Properties

		#region Base Class Overrides

		/// <summary>Only the arrow is drawn.</summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Draws a downward arrow.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			Rectangle rect = this.Rect;
			if ( rect.Width <= 0 || rect.Height <= 0 )
				return;

			Point[] arrow = new Point[] {
				new Point( rect.Left, rect.Top ),
				new Point( rect.Right - 1, rect.Top ),
				new Point( rect.Left + rect.Width / 2, rect.Bottom - 1 ) };

			using ( SolidBrush brush = new SolidBrush( SystemColors.ControlDarkDark ) )
				drawParams.Graphics.FillPolygon( brush, arrow );
		}

		/// <summary>
		/// Raises MoreActivityIndicatorClicked with the day.
		/// </summary>
		protected override void OnClick()
		{
			UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
			if ( control != null )
				control.FireEvent( UltraMonthViewSingleEventIds.MoreActivityIndicatorClicked, new MoreActivityIndicatorClickedEventArgs( control, this.date ) );
		}

		#endregion // Base Class Overrides
	}
}
