using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The bar of a holiday that covers several days, across the days it covers in a week.
	/// An arrow at an end shows that the holiday goes on before or after the bar.
	/// </summary>
	public class MultiDayHolidayUIElement : UIElement
	{
		#region Member Variables

		private bool showStart;
		private bool showEnd;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">The week (or day) element the bar lies on.</param>
		/// <param name="holiday">The holiday.</param>
		/// <param name="showStart">True when the holiday starts on the bar's first day.</param>
		/// <param name="showEnd">True when the holiday ends on the bar's last day.</param>
		public MultiDayHolidayUIElement( UIElement parent, Holiday holiday, bool showStart, bool showEnd ) : base( parent )
		{
			this.PrimaryContext = holiday;
			this.showStart = showStart;
			this.showEnd = showEnd;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The holiday the bar shows.</summary>
		public Holiday Holiday
		{
			get { return (Holiday)this.PrimaryContext; }
		}

		/// <summary>Gets/sets whether the holiday ends on the bar's last day.</summary>
		public bool HasEndDate
		{
			get { return this.showEnd; }
			set { this.showEnd = value; }
		}

		#endregion // Properties

		#region Base Class Overrides

		/// <summary>The holiday is the selectable item.</summary>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get { return this.Holiday; }
		}

		/// <summary>The bar has a border.</summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}

		/// <summary>Clips the name to the bar.</summary>
		protected override bool ClipChildren
		{
			get { return true; }
		}

		/// <summary>The holiday's appearance.</summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			( (UltraMonthViewSingleBase)this.Control ).ResolveHolidayAppearance( this.Holiday, ref appearance, ref requestedProps );
		}

		/// <summary>
		/// The holiday's name, between the arrows.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.childElementsCollection;
			this.childElementsCollection = null;

			Rectangle inner = this.RectInsideBorders;
			int arrow = MultiDayActivityBar.GetArrowWidth( inner );
			int left = inner.Left + ( this.showStart ? 2 : arrow );
			int right = inner.Right - ( this.showEnd ? 2 : arrow );

			string text = ( (UltraMonthViewSingleBase)this.Control ).GetFirstLineOfString( this.Holiday.Name );

			TextUIElement textElement = (TextUIElement)UIElement.ExtractExistingElement( oldElements, typeof( TextUIElement ), true );
			if ( textElement == null )
				textElement = new TextUIElement( this, text );
			else
				textElement.Text = text;

			textElement.Rect = new Rectangle( left, inner.Top, Math.Max( 0, right - left ), inner.Height );
			this.ChildElements.Add( textElement );
		}

		/// <summary>
		/// Draws the arrows at the ends the holiday goes on past.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			MultiDayActivityBar.DrawArrows( ref drawParams, this.RectInsideBorders, !this.showStart, !this.showEnd );
		}

		#endregion // Base Class Overrides
	}
}
