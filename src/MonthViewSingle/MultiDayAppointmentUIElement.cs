using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The bar of an appointment that covers several days, across the days it covers in a week.
	/// An arrow at an end shows that the appointment goes on before or after the bar.
	/// </summary>
	public class MultiDayAppointmentUIElement : MultiDayActivityUIElement
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">The week (or day) element the bar lies on.</param>
		/// <param name="appointment">The appointment.</param>
		/// <param name="showStart">True when the appointment starts on the bar's first day.</param>
		/// <param name="showEnd">True when the appointment ends on the bar's last day.</param>
		public MultiDayAppointmentUIElement( UIElement parent, Appointment appointment, bool showStart, bool showEnd )
			: base( parent, appointment, showStart, showEnd )
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The appointment the bar shows.</summary>
		public Appointment Appointment
		{
			get { return (Appointment)this.PrimaryContext; }
		}

		#endregion // Properties

		#region Base Class Overrides

		/// <summary>The appointment is the selectable item.</summary>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get { return this.Appointment; }
		}

		/// <summary>An unlocked appointment is resized by the bar's ends.</summary>
		public override bool Adjustable
		{
			get { return !this.Appointment.Locked; }
		}

		/// <summary>The appointment's appearance.</summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			( (UltraScheduleControlBase)this.Control ).ResolveAppointmentAppearance( this.Appointment, ref appearance, ref requestedProps );
		}

		/// <summary>
		/// The text: the start time (when the appointment starts on the bar and is not all day) and the subject.
		/// </summary>
		protected override string GetText( bool showStart )
		{
			string text = ( (UltraMonthViewSingleBase)this.Control ).GetFirstLineOfString( this.Appointment.Subject );
			if ( showStart && !this.Appointment.AllDayEvent )
				text = UltraScheduleControlBase.GetFormattedAppointmentTime( this.Appointment, false ) + " " + text;

			return text;
		}

		#endregion // Base Class Overrides
	}

	/// <summary>
	/// Base of the bars of activities that cover several days: the text between arrows at the
	/// ends where the activity goes on past the bar.
	/// </summary>
	public abstract class MultiDayActivityUIElement : ResizableMultiDayActivityUIElement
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
		/// <param name="activity">The appointment or holiday.</param>
		/// <param name="showStart">True when the activity starts on the bar's first day.</param>
		/// <param name="showEnd">True when the activity ends on the bar's last day.</param>
		protected MultiDayActivityUIElement( UIElement parent, object activity, bool showStart, bool showEnd ) : base( parent )
		{
			this.PrimaryContext = activity;
			this.showStart = showStart;
			this.showEnd = showEnd;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>Gets/sets whether the activity ends on the bar's last day.</summary>
		public bool HasEndDate
		{
			get { return this.showEnd; }
			set { this.showEnd = value; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns the text of the bar; <paramref name="showStart"/> is true when the activity starts on it.
		/// </summary>
		protected abstract string GetText( bool showStart );

		#endregion // Methods

		#region Base Class Overrides

		/// <summary>The bar has a border.</summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}

		/// <summary>Clips the text to the bar.</summary>
		protected override bool ClipChildren
		{
			get { return true; }
		}

		/// <summary>
		/// The text, between the arrows.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.childElementsCollection;
			this.childElementsCollection = null;

			Rectangle inner = this.RectInsideBorders;
			int arrow = Math.Max( 4, inner.Height / 2 ) + 3;
			int left = inner.Left + ( this.showStart ? 2 : arrow );
			int right = inner.Right - ( this.showEnd ? 2 : arrow );
			string text = this.GetText( this.showStart );

			TextUIElement textElement = (TextUIElement)UIElement.ExtractExistingElement( oldElements, typeof( TextUIElement ), true );
			if ( textElement == null )
				textElement = new TextUIElement( this, text );
			else
				textElement.Text = text;

			textElement.Rect = new Rectangle( left, inner.Top, Math.Max( 0, right - left ), inner.Height );
			this.ChildElements.Add( textElement );
		}

		/// <summary>
		/// Draws the arrows at the ends the activity goes on past.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			Rectangle inner = this.RectInsideBorders;
			if ( inner.Width <= 0 || inner.Height <= 0 )
				return;

			int half = Math.Max( 2, inner.Height / 4 );
			int middle = inner.Top + inner.Height / 2;
			Color color = drawParams.AppearanceData.ForeColor.IsEmpty ? SystemColors.WindowText : drawParams.AppearanceData.ForeColor;

			using ( SolidBrush brush = new SolidBrush( color ) )
			{
				if ( !this.showStart )
				{
					int x = inner.Left + 2;
					drawParams.Graphics.FillPolygon( brush, new Point[] {
						new Point( x, middle ), new Point( x + half, middle - half ), new Point( x + half, middle + half ) } );
				}

				if ( !this.showEnd )
				{
					int x = inner.Right - 2;
					drawParams.Graphics.FillPolygon( brush, new Point[] {
						new Point( x, middle ), new Point( x - half, middle - half ), new Point( x - half, middle + half ) } );
				}
			}
		}

		#endregion // Base Class Overrides
	}
}
