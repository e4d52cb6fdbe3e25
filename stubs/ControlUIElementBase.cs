// Stand-in for the UI framework the controls sit on, written from its callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The root element of a control: it fills the control's client area, positions and draws the
	/// element tree, routes the control's mouse input to the elements and turns keys into actions.
	/// </summary>
	public class ControlUIElementBase : UIElement
	{
		#region Member Variables

		private Control control;
		private bool verifying;

		private UIElement captureElement;
		private UIElement mouseDownElement;
		private List<UIElement> elementsUnderMouse = new List<UIElement>();

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the root element of <paramref name="control"/>.
		/// </summary>
		/// <param name="control">The control the element tree belongs to.</param>
		/// <param name="owner">The object the tree shows (the control itself).</param>
		public ControlUIElementBase( Control control, object owner ) : base( null )
		{
			this.control = control;
		}

		#endregion // Constructor

		#region Properties

		internal Control OwningControl
		{
			get { return this.control; }
		}

		/// <summary>
		/// True when the mouse wheel pans the display vertically (through <see cref="OnMousePanVertical"/>).
		/// </summary>
		protected virtual bool SupportsVerticalMousePanning
		{
			get { return false; }
		}

		/// <summary>
		/// The control's state bits the key action mappings are checked against.
		/// </summary>
		protected virtual long CurrentState
		{
			get { return 0; }
		}

		/// <summary>
		/// The key action mappings of the control, or null.
		/// </summary>
		protected virtual KeyActionMappingsBase KeyActionMappings
		{
			get { return null; }
		}

		#endregion // Properties

		#region Virtual methods

		/// <summary>
		/// Called when the mouse wheel turns and <see cref="SupportsVerticalMousePanning"/> is true.
		/// </summary>
		/// <param name="delta">The wheel delta: negative pans down, positive up.</param>
		protected virtual void OnMousePanVertical( int delta )
		{
		}

		/// <summary>
		/// Performs a key action; returns true when it ran.
		/// </summary>
		protected virtual bool PerformKeyAction( Enum actionCode, bool shiftKeyDown, bool ctlKeyDown )
		{
			return false;
		}

		#endregion // Virtual methods

		#region VerifyChildElements

		/// <summary>
		/// Sizes the root to the control's client area and positions every dirty part of the tree now.
		/// </summary>
		public void VerifyChildElements()
		{
			// an element positioning its children may search the tree; it sees it as it is
			if ( this.verifying )
				return;

			this.verifying = true;
			try
			{
				if ( this.control != null && this.Rect != this.control.ClientRectangle )
					this.Rect = this.control.ClientRectangle;

				this.VerifyElement();
			}
			finally
			{
				this.verifying = false;
			}
		}

		#endregion // VerifyChildElements

		#region Draw

		/// <summary>
		/// Positions the dirty elements and draws the tree where it meets <paramref name="invalidRect"/>.
		/// </summary>
		public void Draw( Graphics graphics, Rectangle invalidRect )
		{
			this.VerifyChildElements();

			DrawCache drawCache = new DrawCache();
			try
			{
				this.DrawElement( graphics, invalidRect, drawCache );
			}
			finally
			{
				drawCache.Dispose();
			}
		}

		#endregion // Draw

		#region Mouse

		/// <summary>
		/// The element under the point that takes input: the deepest one, moved up past elements that
		/// pass their input on and past disabled elements (and their children).
		/// </summary>
		private UIElement InputElementFromPoint( Point point )
		{
			UIElement element = this.ElementFromPoint( point );

			for ( UIElement e = element; e != null; e = e.Parent )
			{
				if ( !e.Enabled )
					element = e.Parent;
			}

			while ( element != null && !element.WantsInput )
				element = element.Parent;

			return element;
		}

		/// <summary>
		/// Hands a mouse down to the element under it, then to its ancestors while they return false.
		/// </summary>
		public void ProcessMouseDown( MouseEventArgs e )
		{
			Point point = new Point( e.X, e.Y );
			UIElement element = this.InputElementFromPoint( point );

			this.mouseDownElement = element;
			this.captureElement = null;

			for ( UIElement target = element; target != null; target = target.Parent )
			{
				UIElement capture = null;
				bool handled = target.RaiseMouseDown( e, target.IsInAdjustableArea( point ), ref capture );

				if ( capture != null )
					this.captureElement = capture;

				if ( handled )
					break;
			}
		}

		/// <summary>
		/// Hands a mouse move to the capturing element, or to the element under the mouse after
		/// raising leave and enter; sets the control's cursor.
		/// </summary>
		public void ProcessMouseMove( MouseEventArgs e )
		{
			if ( this.captureElement != null )
			{
				this.captureElement.RaiseMouseMove( e );
				return;
			}

			Point point = new Point( e.X, e.Y );
			UIElement element = this.InputElementFromPoint( point );

			this.UpdateElementsUnderMouse( element );

			if ( element != null )
				element.RaiseMouseMove( e );

			this.UpdateCursor( element );
		}

		/// <summary>
		/// Hands a mouse up to the capturing element (or the element under the mouse), bubbling
		/// while it returns false; a left press and release on the same element clicks it.
		/// </summary>
		public void ProcessMouseUp( MouseEventArgs e )
		{
			Point point = new Point( e.X, e.Y );
			UIElement element = this.InputElementFromPoint( point );
			UIElement target = this.captureElement != null ? this.captureElement : element;
			UIElement downElement = this.mouseDownElement;

			this.captureElement = null;
			this.mouseDownElement = null;

			for ( ; target != null; target = target.Parent )
			{
				if ( target.RaiseMouseUp( e ) )
					break;
			}

			// the press and the release must meet the same element; a relayout in between may have
			// put an equal new element in the old one's place
			if ( e.Button == MouseButtons.Left && downElement != null && element != null &&
				( downElement == element || ( downElement.GetType() == element.GetType() && downElement.Rect == element.Rect ) ) )
				element.RaiseClick();

			this.UpdateElementsUnderMouse( this.InputElementFromPoint( point ) );
		}

		/// <summary>
		/// Raises leave on the elements under the mouse.
		/// </summary>
		public void ProcessMouseLeave()
		{
			if ( this.captureElement != null )
				return;

			this.UpdateElementsUnderMouse( null );
		}

		/// <summary>
		/// Hands a double click to the element under the mouse.
		/// </summary>
		public void ProcessMouseDoubleClick( MouseEventArgs e )
		{
			Point point = new Point( e.X, e.Y );
			UIElement element = this.InputElementFromPoint( point );

			if ( element != null )
				element.RaiseDoubleClick( element.IsInAdjustableArea( point ) );
		}

		/// <summary>
		/// Turns the wheel into <see cref="OnMousePanVertical"/> when the element supports it.
		/// </summary>
		public void ProcessMouseWheel( MouseEventArgs e )
		{
			if ( this.SupportsVerticalMousePanning )
				this.OnMousePanVertical( e.Delta );
		}

		/// <summary>
		/// Raises leave on the elements no longer under the mouse (innermost first) and enter on the
		/// new ones (outermost first).
		/// </summary>
		private void UpdateElementsUnderMouse( UIElement element )
		{
			List<UIElement> newElements = new List<UIElement>();
			for ( UIElement e = element; e != null; e = e.Parent )
				newElements.Add( e );

			List<UIElement> oldElements = this.elementsUnderMouse;
			this.elementsUnderMouse = newElements;

			for ( int i = 0; i < oldElements.Count; i++ )
			{
				if ( !newElements.Contains( oldElements[i] ) )
					oldElements[i].RaiseMouseLeave();
			}

			for ( int i = newElements.Count - 1; i >= 0; i-- )
			{
				if ( !oldElements.Contains( newElements[i] ) )
					newElements[i].RaiseMouseEnter();
			}
		}

		private void UpdateCursor( UIElement element )
		{
			if ( this.control == null )
				return;

			Cursor cursor = element != null ? element.Cursor : null;
			if ( cursor == null )
				cursor = Cursors.Default;

			if ( this.control.Cursor != cursor )
				this.control.Cursor = cursor;
		}

		#endregion // Mouse

		#region Keys

		/// <summary>
		/// Runs the action of the first key action mapping that fits the key, the held special keys
		/// and the control's state (and that the action-state mappings allow). Returns true when an
		/// action ran.
		/// </summary>
		public bool ProcessKeyDown( KeyEventArgs e )
		{
			KeyActionMappingsBase mappings = this.KeyActionMappings;
			if ( mappings == null )
				return false;

			long state = this.CurrentState;

			SpecialKeys specialKeys = SpecialKeys.None;
			if ( e.Alt )
				specialKeys |= SpecialKeys.Alt;
			if ( e.Control )
				specialKeys |= SpecialKeys.Ctrl;
			if ( e.Shift )
				specialKeys |= SpecialKeys.Shift;

			for ( int i = 0; i < mappings.Count; i++ )
			{
				KeyActionMappingBase mapping = mappings[i];

				if ( mapping.KeyCode != e.KeyCode )
					continue;

				if ( ( mapping.StateRequired & state ) != mapping.StateRequired )
					continue;

				if ( ( mapping.StateDisallowed & state ) != 0 )
					continue;

				if ( ( specialKeys & mapping.SpecialKeysRequired ) != mapping.SpecialKeysRequired )
					continue;

				if ( ( specialKeys & mapping.SpecialKeysDisallowed ) != 0 )
					continue;

				if ( !mappings.IsActionAllowed( mapping.ActionCode, state ) )
					continue;

				return this.PerformKeyAction( mapping.ActionCode, e.Shift, e.Control );
			}

			return false;
		}

		#endregion // Keys
	}
}
