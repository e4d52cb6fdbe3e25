// Stand-in for the UI framework the controls sit on, written from its callers.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinScrollBar
{
	#region ScrollBarInfo

	/// <summary>
	/// The scroll bar a control owns: its range, value and changes. A <see cref="ScrollBarUIElement"/>
	/// shows it and turns clicks into <see cref="Scroll"/> events.
	/// </summary>
	public class ScrollBarInfo
	{
		#region Member Variables

		private int minimum = 0;
		private int maximum = 100;
		private int value = 0;
		private int smallChange = 1;
		private int largeChange = 10;
		private Orientation orientation = Orientation.Vertical;

		private ScrollBarUIElement element;

		#endregion // Member Variables

		#region Events

		/// <summary>
		/// Raised on an arrow or track click and while the thumb is dragged, with the new value. After
		/// the handlers the value becomes e.NewValue (a handler sets it to e.OldValue to refuse).
		/// </summary>
		public event ScrollEventHandler Scroll;

		/// <summary>
		/// Raised when <see cref="Value"/> changes.
		/// </summary>
		public event EventHandler ValueChanged;

		#endregion // Events

		#region Properties

		/// <summary>
		/// The lowest value.
		/// </summary>
		public int Minimum
		{
			get { return this.minimum; }
			set
			{
				this.minimum = value;
				if ( this.maximum < value )
					this.maximum = value;

				this.OnRangeChanged();
			}
		}

		/// <summary>
		/// The highest value the range covers; the value itself goes up to Maximum - LargeChange + 1.
		/// </summary>
		public int Maximum
		{
			get { return this.maximum; }
			set
			{
				this.maximum = value;
				if ( this.minimum > value )
					this.minimum = value;

				this.OnRangeChanged();
			}
		}

		/// <summary>
		/// The position, kept within Minimum .. Maximum - LargeChange + 1.
		/// </summary>
		public int Value
		{
			get { return this.value; }
			set
			{
				int newValue = this.Clamp( value );
				if ( newValue == this.value )
					return;

				this.value = newValue;
				this.InvalidateElement();

				if ( this.ValueChanged != null )
					this.ValueChanged( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// The change of an arrow click.
		/// </summary>
		public int SmallChange
		{
			get { return this.smallChange; }
			set { this.smallChange = Math.Max( 0, value ); }
		}

		/// <summary>
		/// The change of a track click; also the part of the range the thumb shows.
		/// </summary>
		public int LargeChange
		{
			get { return this.largeChange; }
			set
			{
				this.largeChange = Math.Max( 1, value );
				this.OnRangeChanged();
			}
		}

		/// <summary>
		/// Whether the bar runs up and down (the default) or across.
		/// </summary>
		public Orientation Orientation
		{
			get { return this.orientation; }
			set
			{
				this.orientation = value;
				this.InvalidateElement();
			}
		}

		/// <summary>
		/// The highest value the position can take.
		/// </summary>
		internal int MaximumValue
		{
			get { return Math.Max( this.minimum, this.maximum - this.largeChange + 1 ); }
		}

		/// <summary>
		/// True when the range is larger than what the thumb shows, so there is something to scroll.
		/// </summary>
		internal bool CanScroll
		{
			get { return this.MaximumValue > this.minimum; }
		}

		internal ScrollBarUIElement Element
		{
			get { return this.element; }
			set { this.element = value; }
		}

		#endregion // Properties

		#region Methods

		private int Clamp( int value )
		{
			return Math.Max( this.minimum, Math.Min( this.MaximumValue, value ) );
		}

		private void OnRangeChanged()
		{
			int clamped = this.Clamp( this.value );
			if ( clamped != this.value )
				this.Value = clamped;
			else
				this.InvalidateElement();
		}

		private void InvalidateElement()
		{
			if ( this.element != null )
				this.element.Invalidate();
		}

		/// <summary>
		/// Raises <see cref="Scroll"/> for a move to <paramref name="newValue"/> (kept in range), then
		/// takes the value the handlers left.
		/// </summary>
		internal void PerformScroll( ScrollEventType type, int newValue )
		{
			ScrollOrientation scrollOrientation = this.orientation == Orientation.Vertical
				? ScrollOrientation.VerticalScroll : ScrollOrientation.HorizontalScroll;

			ScrollEventArgs e = new ScrollEventArgs( type, this.value, this.Clamp( newValue ), scrollOrientation );

			if ( this.Scroll != null )
				this.Scroll( this, e );

			this.Value = e.NewValue;
		}

		#endregion // Methods
	}

	#endregion // ScrollBarInfo

	#region ScrollBarUIElement

	/// <summary>
	/// Shows a <see cref="ScrollBarInfo"/>: two arrows, the track and the thumb. A click on an arrow
	/// changes the value by the small change, on the track by the large change; the thumb can be dragged.
	/// </summary>
	public class ScrollBarUIElement : UIElement
	{
		#region ScrollBarPart

		private enum ScrollBarPart
		{
			None,
			DecreaseArrow,
			IncreaseArrow,
			DecreaseTrack,
			IncreaseTrack,
			Thumb,
		}

		#endregion // ScrollBarPart

		#region Constants

		private const int MinimumThumbLength = 8;

		#endregion // Constants

		#region Member Variables

		private ScrollBarInfo scrollBarInfo;
		private ScrollBarPart pressedPart = ScrollBarPart.None;

		// while the thumb is dragged: the mouse position and value when the drag began
		private int dragStartPosition;
		private int dragStartValue;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the element that shows <paramref name="scrollBarInfo"/> under <paramref name="parent"/>.
		/// </summary>
		public ScrollBarUIElement( UIElement parent, ScrollBarInfo scrollBarInfo ) : base( parent )
		{
			this.scrollBarInfo = scrollBarInfo;

			if ( scrollBarInfo != null )
				scrollBarInfo.Element = this;
		}

		#endregion // Constructor

		#region Layout

		private bool IsVertical
		{
			get { return this.scrollBarInfo == null || this.scrollBarInfo.Orientation == Orientation.Vertical; }
		}

		/// <summary>
		/// The length of the bar along its orientation.
		/// </summary>
		private int Length
		{
			get { return this.IsVertical ? this.Rect.Height : this.Rect.Width; }
		}

		/// <summary>
		/// The length of each arrow: the bar's thickness, or half the bar when it is short.
		/// </summary>
		private int ArrowLength
		{
			get
			{
				int thickness = this.IsVertical ? this.Rect.Width : this.Rect.Height;
				return Math.Max( 0, Math.Min( thickness, this.Length / 2 ) );
			}
		}

		/// <summary>
		/// A rectangle along the bar, from <paramref name="start"/> (measured from the bar's start) for
		/// <paramref name="length"/> pixels.
		/// </summary>
		private Rectangle GetPartRect( int start, int length )
		{
			Rectangle rect = this.Rect;

			if ( this.IsVertical )
				return new Rectangle( rect.X, rect.Y + start, rect.Width, length );

			return new Rectangle( rect.X + start, rect.Y, length, rect.Height );
		}

		private int TrackStart
		{
			get { return this.ArrowLength; }
		}

		private int TrackLength
		{
			get { return Math.Max( 0, this.Length - 2 * this.ArrowLength ); }
		}

		/// <summary>
		/// The thumb's length: the share of the range the large change covers. Zero when there is
		/// nothing to scroll or no room.
		/// </summary>
		private int ThumbLength
		{
			get
			{
				ScrollBarInfo info = this.scrollBarInfo;
				int trackLength = this.TrackLength;
				if ( info == null || !info.CanScroll || trackLength < MinimumThumbLength )
					return 0;

				int range = info.Maximum - info.Minimum + 1;
				int length = (int)( (long)trackLength * info.LargeChange / range );

				return Math.Min( trackLength, Math.Max( MinimumThumbLength, length ) );
			}
		}

		/// <summary>
		/// Where the thumb starts, measured from the bar's start.
		/// </summary>
		private int ThumbStart
		{
			get
			{
				ScrollBarInfo info = this.scrollBarInfo;
				int freeLength = this.TrackLength - this.ThumbLength;
				int valueRange = info.MaximumValue - info.Minimum;
				if ( valueRange <= 0 )
					return this.TrackStart;

				return this.TrackStart + (int)( (long)freeLength * ( info.Value - info.Minimum ) / valueRange );
			}
		}

		private ScrollBarPart PartFromPoint( Point point )
		{
			if ( !this.Rect.Contains( point ) )
				return ScrollBarPart.None;

			int position = this.IsVertical ? point.Y - this.Rect.Y : point.X - this.Rect.X;
			int arrowLength = this.ArrowLength;

			if ( position < arrowLength )
				return ScrollBarPart.DecreaseArrow;

			if ( position >= this.Length - arrowLength )
				return ScrollBarPart.IncreaseArrow;

			int thumbLength = this.ThumbLength;
			if ( thumbLength == 0 )
				return ScrollBarPart.None;

			int thumbStart = this.ThumbStart;
			if ( position < thumbStart )
				return ScrollBarPart.DecreaseTrack;

			if ( position >= thumbStart + thumbLength )
				return ScrollBarPart.IncreaseTrack;

			return ScrollBarPart.Thumb;
		}

		#endregion // Layout

		#region Drawing

		/// <summary>
		/// Draws the arrows, the track and the thumb.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			if ( this.Rect.Width <= 0 || this.Rect.Height <= 0 )
				return;

			Graphics graphics = drawParams.Graphics;
			bool canScroll = this.scrollBarInfo != null && this.scrollBarInfo.CanScroll;
			int arrowLength = this.ArrowLength;

			Rectangle trackRect = this.GetPartRect( this.TrackStart, this.TrackLength );
			using ( SolidBrush brush = drawParams.CreateSolidBrush( SystemColors.ScrollBar ) )
			{
				graphics.FillRectangle( brush, trackRect );
			}

			if ( this.pressedPart == ScrollBarPart.DecreaseTrack || this.pressedPart == ScrollBarPart.IncreaseTrack )
			{
				int thumbStart = this.ThumbStart;
				Rectangle pressedRect = this.pressedPart == ScrollBarPart.DecreaseTrack
					? this.GetPartRect( this.TrackStart, thumbStart - this.TrackStart )
					: this.GetPartRect( thumbStart + this.ThumbLength, this.TrackStart + this.TrackLength - thumbStart - this.ThumbLength );

				using ( SolidBrush brush = drawParams.CreateSolidBrush( SystemColors.ControlDark ) )
				{
					graphics.FillRectangle( brush, pressedRect );
				}
			}

			if ( arrowLength > 0 )
			{
				this.DrawArrow( graphics, this.GetPartRect( 0, arrowLength ),
					this.IsVertical ? ScrollButton.Up : ScrollButton.Left, ScrollBarPart.DecreaseArrow, canScroll );

				this.DrawArrow( graphics, this.GetPartRect( this.Length - arrowLength, arrowLength ),
					this.IsVertical ? ScrollButton.Down : ScrollButton.Right, ScrollBarPart.IncreaseArrow, canScroll );
			}

			int thumbLength = this.ThumbLength;
			if ( thumbLength > 0 )
			{
				ButtonState state = this.pressedPart == ScrollBarPart.Thumb ? ButtonState.Pushed : ButtonState.Normal;
				ControlPaint.DrawButton( graphics, this.GetPartRect( this.ThumbStart, thumbLength ), state );
			}
		}

		private void DrawArrow( Graphics graphics, Rectangle rect, ScrollButton button, ScrollBarPart part, bool canScroll )
		{
			ButtonState state = ButtonState.Normal;
			if ( !canScroll )
				state = ButtonState.Inactive;
			else if ( this.pressedPart == part )
				state = ButtonState.Pushed;

			ControlPaint.DrawScrollButton( graphics, rect, button, state );
		}

		#endregion // Drawing

		#region Mouse

		/// <summary>
		/// Changes the value for a left click on an arrow or the track; starts dragging the thumb.
		/// </summary>
		protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			ScrollBarInfo info = this.scrollBarInfo;
			if ( e.Button != MouseButtons.Left || info == null )
				return true;

			// the bar may have been handed to another element since; it is this one being clicked
			info.Element = this;

			Point point = new Point( e.X, e.Y );
			ScrollBarPart part = this.PartFromPoint( point );
			if ( part == ScrollBarPart.None || !info.CanScroll )
				return true;

			captureMouseForElement = this;
			this.pressedPart = part;
			this.Invalidate();

			switch ( part )
			{
				case ScrollBarPart.DecreaseArrow:
					info.PerformScroll( ScrollEventType.SmallDecrement, info.Value - info.SmallChange );
					break;
				case ScrollBarPart.IncreaseArrow:
					info.PerformScroll( ScrollEventType.SmallIncrement, info.Value + info.SmallChange );
					break;
				case ScrollBarPart.DecreaseTrack:
					info.PerformScroll( ScrollEventType.LargeDecrement, info.Value - info.LargeChange );
					break;
				case ScrollBarPart.IncreaseTrack:
					info.PerformScroll( ScrollEventType.LargeIncrement, info.Value + info.LargeChange );
					break;
				case ScrollBarPart.Thumb:
					this.dragStartPosition = this.IsVertical ? point.Y : point.X;
					this.dragStartValue = info.Value;
					break;
			}

			return true;
		}

		/// <summary>
		/// While the thumb is dragged, scrolls to the value under it.
		/// </summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			ScrollBarInfo info = this.scrollBarInfo;
			if ( this.pressedPart != ScrollBarPart.Thumb || info == null )
				return;

			int freeLength = this.TrackLength - this.ThumbLength;
			if ( freeLength <= 0 )
				return;

			int moved = ( this.IsVertical ? e.Y : e.X ) - this.dragStartPosition;
			int valueRange = info.MaximumValue - info.Minimum;
			int newValue = this.dragStartValue + (int)Math.Round( (double)moved * valueRange / freeLength );
			newValue = Math.Max( info.Minimum, Math.Min( info.MaximumValue, newValue ) );

			if ( newValue != info.Value )
				info.PerformScroll( ScrollEventType.ThumbTrack, newValue );
		}

		/// <summary>
		/// Ends a press or a thumb drag.
		/// </summary>
		protected override bool OnMouseUp( MouseEventArgs e )
		{
			if ( this.pressedPart != ScrollBarPart.None )
			{
				this.pressedPart = ScrollBarPart.None;
				this.Invalidate();
			}

			return true;
		}

		#endregion // Mouse
	}

	#endregion // ScrollBarUIElement
}
