// Stand-in for the UI framework the controls sit on, written from its callers.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	#region UIElement

	/// <summary>
	/// A node of a control's element tree: it has a rectangle, children it positions, an appearance
	/// it draws and the mouse input aimed at it.
	/// </summary>
	public class UIElement
	{
		#region Constants

		/// <summary>
		/// Width of the band along the left and right edges where an adjustable element can be resized.
		/// </summary>
		private const int AdjustableAreaWidth = 4;

		#endregion // Constants

		#region Member Variables

		/// <summary>
		/// The child elements (created on first use by <see cref="ChildElements"/>).
		/// </summary>
		protected UIElementsCollection childElementsCollection;

		private UIElement parent;
		private Rectangle rect;
		private object primaryContext;
		private bool enabled = true;
		private bool childElementsDirty = true;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates an element under the given parent (null for a control's root element).
		/// </summary>
		public UIElement( UIElement parent )
		{
			this.parent = parent;
		}

		#endregion // Constructor

		#region Tree

		/// <summary>
		/// The child elements, created empty when first asked for.
		/// </summary>
		public UIElementsCollection ChildElements
		{
			get
			{
				if ( this.childElementsCollection == null )
					this.childElementsCollection = new UIElementsCollection( this.ChildElementArrayCapacity );

				return this.childElementsCollection;
			}
		}

		/// <summary>
		/// The initial capacity of the child elements collection.
		/// </summary>
		protected virtual int ChildElementArrayCapacity
		{
			get { return 4; }
		}

		/// <summary>
		/// The element this element sits in.
		/// </summary>
		public UIElement Parent
		{
			get { return this.parent; }
		}

		/// <summary>
		/// The control's root element, at the top of this element's tree.
		/// </summary>
		public ControlUIElementBase ControlElement
		{
			get
			{
				UIElement element = this;
				while ( element.parent != null )
					element = element.parent;

				return element as ControlUIElementBase;
			}
		}

		/// <summary>
		/// The control the tree belongs to.
		/// </summary>
		public Control Control
		{
			get
			{
				ControlUIElementBase controlElement = this.ControlElement;
				return controlElement != null ? controlElement.OwningControl : null;
			}
		}

		#endregion // Tree

		#region Rect

		/// <summary>
		/// The element's rectangle in the control's client coordinates. A new rectangle makes the
		/// children be positioned again.
		/// </summary>
		public Rectangle Rect
		{
			get { return this.rect; }
			set
			{
				if ( value == this.rect )
					return;

				this.rect = value;
				this.childElementsDirty = true;
			}
		}

		/// <summary>
		/// The rectangle without the borders the element draws.
		/// </summary>
		public Rectangle RectInsideBorders
		{
			get
			{
				Rectangle inside = this.rect;
				UIElementBorderStyle borderStyle = this.BorderStyle;
				if ( borderStyle == UIElementBorderStyle.None )
					return inside;

				int width = GetBorderWidth( borderStyle );
				Border3DSide sides = this.BorderSides;

				if ( ( sides & Border3DSide.Left ) != 0 )
				{
					inside.X += width;
					inside.Width -= width;
				}

				if ( ( sides & Border3DSide.Top ) != 0 )
				{
					inside.Y += width;
					inside.Height -= width;
				}

				if ( ( sides & Border3DSide.Right ) != 0 )
					inside.Width -= width;

				if ( ( sides & Border3DSide.Bottom ) != 0 )
					inside.Height -= width;

				if ( inside.Width < 0 )
					inside.Width = 0;

				if ( inside.Height < 0 )
					inside.Height = 0;

				return inside;
			}
		}

		private static int GetBorderWidth( UIElementBorderStyle borderStyle )
		{
			switch ( borderStyle )
			{
				case UIElementBorderStyle.None:
					return 0;
				case UIElementBorderStyle.Inset:
				case UIElementBorderStyle.Raised:
					return 2;
				default:
					return 1;
			}
		}

		#endregion // Rect

		#region Context

		/// <summary>
		/// The object this element shows (an appointment, a day...).
		/// </summary>
		public object PrimaryContext
		{
			get { return this.primaryContext; }
			set { this.primaryContext = value; }
		}

		/// <summary>
		/// Returns the context of the given type of this element or of the nearest ancestor that has one.
		/// </summary>
		public object GetContext( Type type )
		{
			return this.GetContext( type, true );
		}

		/// <summary>
		/// Returns this element's context when it is of the given type (any type when null); when it
		/// is not and <paramref name="checkParentElements"/> is true, the parent's.
		/// </summary>
		public virtual object GetContext( Type type, bool checkParentElements )
		{
			if ( this.primaryContext != null && ( type == null || type.IsInstanceOfType( this.primaryContext ) ) )
				return this.primaryContext;

			if ( checkParentElements && this.parent != null )
				return this.parent.GetContext( type, true );

			return null;
		}

		/// <summary>
		/// Whether the element takes mouse input. Input aimed at a disabled element goes to the
		/// nearest enabled ancestor.
		/// </summary>
		public bool Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; }
		}

		/// <summary>
		/// The item selected when this element is clicked, or null.
		/// </summary>
		public virtual ISelectableItem SelectableItem
		{
			get { return null; }
		}

		#endregion // Context

		#region Searching

		/// <summary>
		/// Returns the first descendant of the given type (depth first), or null.
		/// </summary>
		public UIElement GetDescendant( Type type )
		{
			return this.GetDescendant( type, null );
		}

		/// <summary>
		/// Returns the first descendant of the given type whose context is <paramref name="context"/>
		/// (any context when null), or null. Branches whose <see cref="ContinueDescendantSearch"/>
		/// returns false are skipped.
		/// </summary>
		public UIElement GetDescendant( Type type, object context )
		{
			this.VerifyTree();

			object[] contexts = context != null ? new object[] { context } : null;
			return this.FindDescendant( type, contexts );
		}

		private UIElement FindDescendant( Type type, object[] contexts )
		{
			if ( this.childElementsCollection == null )
				return null;

			for ( int i = 0; i < this.childElementsCollection.Count; i++ )
			{
				UIElement child = this.childElementsCollection[i];
				if ( child == null )
					continue;

				if ( ( type == null || type.IsInstanceOfType( child ) ) && child.HasContexts( contexts ) )
					return child;

				if ( child.ContinueDescendantSearch( type, contexts ) )
				{
					UIElement found = child.FindDescendant( type, contexts );
					if ( found != null )
						return found;
				}
			}

			return null;
		}

		private bool HasContexts( object[] contexts )
		{
			if ( contexts == null )
				return true;

			foreach ( object context in contexts )
			{
				if ( context == null )
					continue;

				if ( !context.Equals( this.primaryContext ) && !context.Equals( this.GetContext( context.GetType(), false ) ) )
					return false;
			}

			return true;
		}

		/// <summary>
		/// Whether a descendant search goes into this element's children.
		/// </summary>
		protected virtual bool ContinueDescendantSearch( Type type, object[] contexts )
		{
			return true;
		}

		/// <summary>
		/// Returns the nearest ancestor of the given type, or null.
		/// </summary>
		public UIElement GetAncestor( Type type )
		{
			for ( UIElement element = this.parent; element != null; element = element.parent )
			{
				if ( type.IsInstanceOfType( element ) )
					return element;
			}

			return null;
		}

		/// <summary>
		/// Returns the deepest element containing the point (this element when no child does), or null
		/// when the point is outside this element.
		/// </summary>
		public UIElement ElementFromPoint( Point point )
		{
			this.VerifyTree();

			return this.HitTest( point );
		}

		private UIElement HitTest( Point point )
		{
			if ( !this.rect.Contains( point ) )
				return null;

			if ( this.childElementsCollection != null )
			{
				// the last child is drawn on top, so it is hit first
				for ( int i = this.childElementsCollection.Count - 1; i >= 0; i-- )
				{
					UIElement child = this.childElementsCollection[i];
					if ( child == null )
						continue;

					UIElement hit = child.HitTest( point );
					if ( hit != null )
						return hit;
				}
			}

			return this;
		}

		/// <summary>
		/// Returns true when the point is inside the element's rectangle.
		/// </summary>
		public bool PointInElement( Point point )
		{
			return this.rect.Contains( point );
		}

		/// <summary>
		/// Removes (when <paramref name="remove"/>) and returns the first element of exactly the given
		/// type in a list of old child elements; null when there is none.
		/// </summary>
		public static UIElement ExtractExistingElement( ArrayList elements, Type type, bool remove )
		{
			if ( elements == null )
				return null;

			for ( int i = 0; i < elements.Count; i++ )
			{
				UIElement element = elements[i] as UIElement;
				if ( element != null && element.GetType() == type )
				{
					if ( remove )
						elements.RemoveAt( i );

					return element;
				}
			}

			return null;
		}

		#endregion // Searching

		#region Positioning

		/// <summary>
		/// Marks this element's children (and theirs) to be positioned again on the next draw or
		/// hit test; when <paramref name="invalidate"/> is true the element is repainted.
		/// </summary>
		public void DirtyChildElements( bool invalidate )
		{
			this.MarkDirty();

			if ( invalidate )
				this.Invalidate();
		}

		private void MarkDirty()
		{
			this.childElementsDirty = true;

			if ( this.childElementsCollection == null )
				return;

			for ( int i = 0; i < this.childElementsCollection.Count; i++ )
			{
				UIElement child = this.childElementsCollection[i];
				if ( child != null )
					child.MarkDirty();
			}
		}

		/// <summary>
		/// Creates, reuses and places the child elements. Called when the children are dirty.
		/// </summary>
		protected virtual void PositionChildElements()
		{
		}

		/// <summary>
		/// Positions the children of this element when dirty, then those of each child.
		/// </summary>
		internal void VerifyElement()
		{
			if ( this.childElementsDirty )
			{
				this.childElementsDirty = false;
				this.PositionChildElements();
			}

			if ( this.childElementsCollection == null )
				return;

			for ( int i = 0; i < this.childElementsCollection.Count; i++ )
			{
				UIElement child = this.childElementsCollection[i];
				if ( child != null )
					child.VerifyElement();
			}
		}

		private void VerifyTree()
		{
			ControlUIElementBase controlElement = this.ControlElement;
			if ( controlElement != null )
				controlElement.VerifyChildElements();
		}

		#endregion // Positioning

		#region Invalidate

		/// <summary>
		/// Repaints the element's rectangle.
		/// </summary>
		public void Invalidate()
		{
			this.Invalidate( true );
		}

		/// <summary>
		/// Repaints the element's rectangle (the children lie inside it).
		/// </summary>
		public void Invalidate( bool invalidateChildren )
		{
			Control control = this.Control;
			if ( control != null && !control.IsDisposed )
				control.Invalidate( this.rect );
		}

		#endregion // Invalidate

		#region Appearance and borders

		/// <summary>
		/// The element's border style (default none).
		/// </summary>
		public virtual UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.None; }
		}

		/// <summary>
		/// The sides the border is drawn on (default all).
		/// </summary>
		public virtual Border3DSide BorderSides
		{
			get { return Border3DSide.All; }
		}

		/// <summary>
		/// The mouse cursor over this element: the appearance's cursor, else the parent's.
		/// </summary>
		public virtual Cursor Cursor
		{
			get
			{
				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags requestedProps = AppearancePropFlags.Cursor;
				this.InitAppearance( ref appearance, ref requestedProps );

				if ( appearance.HasPropertyBeenSet( AppearancePropFlags.Cursor ) && appearance.Cursor != null )
					return appearance.Cursor;

				return this.parent != null ? this.parent.Cursor : null;
			}
		}

		/// <summary>
		/// Fills in the requested appearance properties this element sets, clearing their bits.
		/// </summary>
		protected virtual void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
		}

		/// <summary>
		/// Lets elements of this library resolve another element's appearance.
		/// </summary>
		internal void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion // Appearance and borders

		#region Drawing

		/// <summary>
		/// True when the children's drawing is clipped to this element's rectangle.
		/// </summary>
		protected virtual bool ClipChildren
		{
			get { return false; }
		}

		/// <summary>
		/// True when the element draws a focus rectangle while the control has the focus.
		/// </summary>
		protected virtual bool DrawsFocusRect
		{
			get { return false; }
		}

		/// <summary>
		/// Draws this element and then its children.
		/// </summary>
		internal void DrawElement( Graphics graphics, Rectangle invalidRect, DrawCache drawCache )
		{
			bool visible = this.rect.Width > 0 && this.rect.Height > 0 && this.rect.IntersectsWith( invalidRect );

			if ( visible )
			{
				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;
				this.InitAppearance( ref appearance, ref requestedProps );

				UIElementDrawParams drawParams = new UIElementDrawParams( graphics, appearance, drawCache, invalidRect );

				this.DrawBackColor( ref drawParams );
				this.DrawImageBackground( ref drawParams );
				this.DrawImage( ref drawParams );
				this.DrawBorders( ref drawParams );
				this.DrawForeground( ref drawParams );

				if ( this.DrawsFocusRect )
				{
					Control control = this.Control;
					if ( control != null && control.Focused )
						ControlPaint.DrawFocusRectangle( graphics, this.RectInsideBorders );
				}
			}

			if ( this.childElementsCollection == null || this.childElementsCollection.Count == 0 )
				return;

			bool clip = this.ClipChildren;
			if ( clip && !visible )
				return;

			GraphicsState state = null;
			if ( clip )
			{
				state = graphics.Save();
				graphics.IntersectClip( this.rect );
			}

			try
			{
				for ( int i = 0; i < this.childElementsCollection.Count; i++ )
				{
					UIElement child = this.childElementsCollection[i];
					if ( child != null )
						child.DrawElement( graphics, invalidRect, drawCache );
				}
			}
			finally
			{
				if ( state != null )
					graphics.Restore( state );
			}
		}

		/// <summary>
		/// Fills the rectangle with the appearance's back colour (a vertical gradient when the
		/// gradient style is Vertical). Nothing is drawn when no back colour is set.
		/// </summary>
		protected virtual void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			AppearanceData appearance = drawParams.AppearanceData;
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				return;

			Color backColor = appearance.BackColor;
			if ( backColor.IsEmpty || backColor.A == 0 )
				return;

			if ( appearance.BackGradientStyle == GradientStyle.Vertical && this.rect.Height > 1 )
			{
				using ( LinearGradientBrush brush = new LinearGradientBrush( this.rect, backColor,
							GetGradientEndColor( backColor ), LinearGradientMode.Vertical ) )
				{
					drawParams.Graphics.FillRectangle( brush, this.rect );
				}
			}
			else
			{
				using ( SolidBrush brush = drawParams.CreateSolidBrush( backColor ) )
				{
					drawParams.Graphics.FillRectangle( brush, this.rect );
				}
			}
		}

		/// <summary>
		/// The colour a vertical gradient ends with: the back colour a third of the way to the
		/// control's dark shade.
		/// </summary>
		private static Color GetGradientEndColor( Color color )
		{
			Color dark = SystemColors.ControlDark;
			return Color.FromArgb( color.A,
				color.R + ( dark.R - color.R ) / 3,
				color.G + ( dark.G - color.G ) / 3,
				color.B + ( dark.B - color.B ) / 3 );
		}

		/// <summary>
		/// When the appearance marks its image as the background (ImageBackground), draws the image
		/// stretched over the rectangle inside the borders.
		/// </summary>
		protected virtual void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			AppearanceData appearance = drawParams.AppearanceData;
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageBackground ) )
				return;

			Image image = appearance.Image as Image;
			Rectangle inside = this.RectInsideBorders;
			if ( image != null && inside.Width > 0 && inside.Height > 0 )
				drawParams.Graphics.DrawImage( image, inside );
		}

		/// <summary>
		/// Draws the element's own image; the base draws none (images are ImageUIElement children).
		/// </summary>
		internal virtual void DrawImage( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Draws the borders in the element's <see cref="BorderStyle"/> on its <see cref="BorderSides"/>,
		/// in the appearance's border colour (else the control's dark shade).
		/// </summary>
		protected virtual void DrawBorders( ref UIElementDrawParams drawParams )
		{
			UIElementBorderStyle borderStyle = this.BorderStyle;
			Border3DSide sides = this.BorderSides;
			if ( borderStyle == UIElementBorderStyle.None || ( sides & Border3DSide.All ) == 0 )
				return;

			if ( this.rect.Width <= 0 || this.rect.Height <= 0 )
				return;

			Graphics graphics = drawParams.Graphics;

			if ( borderStyle == UIElementBorderStyle.Inset || borderStyle == UIElementBorderStyle.Raised )
			{
				Border3DStyle style = borderStyle == UIElementBorderStyle.Inset ? Border3DStyle.Sunken : Border3DStyle.Raised;

				// Mono's DrawBorder3D also fills the inside; keep the inside as drawn so far
				GraphicsState state = graphics.Save();
				try
				{
					graphics.ExcludeClip( this.RectInsideBorders );
					ControlPaint.DrawBorder3D( graphics, this.rect, style, sides );
				}
				finally
				{
					graphics.Restore( state );
				}

				return;
			}

			AppearanceData appearance = drawParams.AppearanceData;
			Color color = appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) && !appearance.BorderColor.IsEmpty
				? appearance.BorderColor : SystemColors.ControlDark;

			Pen pen;
			Pen penToDispose = null;
			if ( borderStyle == UIElementBorderStyle.Solid )
				pen = drawParams.GetPen( DrawCache.PenType.Border, color );
			else
			{
				pen = penToDispose = new Pen( color, 1f );
				pen.DashStyle = borderStyle == UIElementBorderStyle.Dashed ? DashStyle.Dash : DashStyle.Dot;
			}

			try
			{
				int left = this.rect.Left;
				int top = this.rect.Top;
				int right = this.rect.Right - 1;
				int bottom = this.rect.Bottom - 1;

				if ( ( sides & Border3DSide.Left ) != 0 )
					graphics.DrawLine( pen, left, top, left, bottom );

				if ( ( sides & Border3DSide.Top ) != 0 )
					graphics.DrawLine( pen, left, top, right, top );

				if ( ( sides & Border3DSide.Right ) != 0 )
					graphics.DrawLine( pen, right, top, right, bottom );

				if ( ( sides & Border3DSide.Bottom ) != 0 )
					graphics.DrawLine( pen, left, bottom, right, bottom );
			}
			finally
			{
				if ( penToDispose != null )
					penToDispose.Dispose();
			}
		}

		/// <summary>
		/// Draws what the element shows over its background and borders; the base draws nothing.
		/// </summary>
		protected virtual void DrawForeground( ref UIElementDrawParams drawParams )
		{
		}

		#endregion // Drawing

		#region Mouse

		/// <summary>
		/// True when the element can be resized by dragging its left or right edge.
		/// </summary>
		public virtual bool Adjustable
		{
			get { return false; }
		}

		/// <summary>
		/// True when the point is in the band along the element's left or right edge.
		/// </summary>
		protected virtual bool PointInAdjustableArea( Point point )
		{
			if ( !this.rect.Contains( point ) )
				return false;

			return point.X < this.rect.Left + AdjustableAreaWidth || point.X >= this.rect.Right - AdjustableAreaWidth;
		}

		/// <summary>
		/// Whether mouse input aimed at this element reaches it; when false it goes to the parent.
		/// </summary>
		internal virtual bool WantsInput
		{
			get { return true; }
		}

		/// <summary>
		/// Called when the element is clicked with the left button.
		/// </summary>
		protected virtual void OnClick()
		{
		}

		/// <summary>
		/// Called when the element is double clicked.
		/// </summary>
		protected virtual void OnDoubleClick( bool adjustableArea )
		{
		}

		/// <summary>
		/// Called when a mouse button goes down over the element. Set
		/// <paramref name="captureMouseForElement"/> to get all moves and the button up. Return true
		/// when handled; false passes the press to the parent.
		/// </summary>
		protected virtual bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			return false;
		}

		/// <summary>
		/// Called when a mouse button goes up over (or captured by) the element. Return true when
		/// handled; false passes it to the parent.
		/// </summary>
		protected virtual bool OnMouseUp( MouseEventArgs e )
		{
			return false;
		}

		/// <summary>
		/// Called when the mouse moves over (or captured by) the element.
		/// </summary>
		protected virtual void OnMouseMove( MouseEventArgs e )
		{
		}

		/// <summary>
		/// Called when the mouse comes over the element.
		/// </summary>
		protected virtual void OnMouseEnter()
		{
		}

		/// <summary>
		/// Called when the mouse leaves the element.
		/// </summary>
		protected virtual void OnMouseLeave()
		{
		}

		// entry points for the root element, which routes the control's input
		internal bool IsInAdjustableArea( Point point )
		{
			return this.Adjustable && this.PointInAdjustableArea( point );
		}

		internal void RaiseClick()
		{
			this.OnClick();
		}

		internal void RaiseDoubleClick( bool adjustableArea )
		{
			this.OnDoubleClick( adjustableArea );
		}

		internal bool RaiseMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			return this.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		internal bool RaiseMouseUp( MouseEventArgs e )
		{
			return this.OnMouseUp( e );
		}

		internal void RaiseMouseMove( MouseEventArgs e )
		{
			this.OnMouseMove( e );
		}

		internal void RaiseMouseEnter()
		{
			this.OnMouseEnter();
		}

		internal void RaiseMouseLeave()
		{
			this.OnMouseLeave();
		}

		#endregion // Mouse
	}

	#endregion // UIElement

	#region UIElementsCollection

	/// <summary>
	/// An element's child elements.
	/// </summary>
	public class UIElementsCollection : ArrayList
	{
		/// <summary>
		/// Creates an empty collection with the given capacity.
		/// </summary>
		internal UIElementsCollection( int capacity ) : base( capacity )
		{
		}

		/// <summary>
		/// The child element at the index.
		/// </summary>
		public new UIElement this[int index]
		{
			get { return (UIElement)base[index]; }
		}
	}

	#endregion // UIElementsCollection
}
