namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The bar of a holiday that covers several days, across the days it covers in a week.
	/// An arrow at an end shows that the holiday goes on before or after the bar.
	/// </summary>
	public class MultiDayHolidayUIElement : MultiDayActivityUIElement
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">The week (or day) element the bar lies on.</param>
		/// <param name="holiday">The holiday.</param>
		/// <param name="showStart">True when the holiday starts on the bar's first day.</param>
		/// <param name="showEnd">True when the holiday ends on the bar's last day.</param>
		public MultiDayHolidayUIElement( UIElement parent, Holiday holiday, bool showStart, bool showEnd )
			: base( parent, holiday, showStart, showEnd )
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The holiday the bar shows.</summary>
		public Holiday Holiday
		{
			get { return (Holiday)this.PrimaryContext; }
		}

		#endregion // Properties

		#region Base Class Overrides

		/// <summary>The holiday is the selectable item.</summary>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get { return this.Holiday; }
		}

		/// <summary>The holiday's appearance.</summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			( (UltraMonthViewSingleBase)this.Control ).ResolveHolidayAppearance( this.Holiday, ref appearance, ref requestedProps );
		}

		/// <summary>The text: the holiday's name.</summary>
		protected override string GetText( bool showStart )
		{
			return ( (UltraMonthViewSingleBase)this.Control ).GetFirstLineOfString( this.Holiday.Name );
		}

		#endregion // Base Class Overrides
	}
}
