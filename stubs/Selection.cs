// Stand-in for the UI framework the controls sit on, written from its callers.
using System;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	#region ISelectionManager

	/// <summary>
	/// Implemented by a control whose items a selection strategy selects.
	/// </summary>
	public interface ISelectionManager
	{
		/// <summary>
		/// Returns the item a range selection starts from, or null.
		/// </summary>
		ISelectableItem GetPivotItem();

		/// <summary>
		/// Sets the item a range selection starts from.
		/// </summary>
		void SetPivotItem( ISelectableItem item );

		/// <summary>
		/// Selects just this item.
		/// </summary>
		void SelectItem( ISelectableItem item );

		/// <summary>
		/// Selects everything from the pivot to the item.
		/// </summary>
		void SelectRange( ISelectableItem pivot, ISelectableItem item );
	}

	#endregion // ISelectionManager

	#region ISelectionStrategy

	/// <summary>
	/// Decides what a key or mouse action on an item selects.
	/// </summary>
	public interface ISelectionStrategy
	{
		/// <summary>
		/// Selects for a key that moved to <paramref name="item"/>; returns true when it was handled.
		/// </summary>
		bool ProcessKeyBoardItem( ISelectableItem item, bool shift, bool control );
	}

	#endregion // ISelectionStrategy

	#region SelectionStrategyContiguous

	/// <summary>
	/// Selects one contiguous range: with Shift from the pivot item to the item, else the item alone
	/// (which becomes the pivot).
	/// </summary>
	public class SelectionStrategyContiguous : ISelectionStrategy
	{
		private ISelectionManager manager;

		/// <summary>
		/// Creates the strategy for the control that selects the items.
		/// </summary>
		public SelectionStrategyContiguous( ISelectionManager manager )
		{
			this.manager = manager;
		}

		/// <summary>
		/// Selects for a key that moved to <paramref name="item"/>.
		/// </summary>
		public bool ProcessKeyBoardItem( ISelectableItem item, bool shift, bool control )
		{
			return this.Select( item, shift );
		}

		/// <summary>
		/// Selects for a click on <paramref name="item"/>.
		/// </summary>
		public bool ProcessMouseItem( ISelectableItem item, bool shift )
		{
			return this.Select( item, shift );
		}

		private bool Select( ISelectableItem item, bool shift )
		{
			ISelectableItem pivot = shift ? this.manager.GetPivotItem() : null;

			if ( pivot != null )
				this.manager.SelectRange( pivot, item );
			else
			{
				this.manager.SelectItem( item );
				this.manager.SetPivotItem( item );
			}

			return true;
		}
	}

	#endregion // SelectionStrategyContiguous

	#region MouseMessageInfo

	/// <summary>
	/// Where a mouse message happened.
	/// </summary>
	public class MouseMessageInfo
	{
		private int x;
		private int y;

		/// <summary>
		/// Creates the info of a mouse event.
		/// </summary>
		public MouseMessageInfo( MouseEventArgs e )
		{
			this.x = e.X;
			this.y = e.Y;
		}

		/// <summary>
		/// The x coordinate in the control's client area.
		/// </summary>
		public int X
		{
			get { return this.x; }
		}

		/// <summary>
		/// The y coordinate in the control's client area.
		/// </summary>
		public int Y
		{
			get { return this.y; }
		}
	}

	#endregion // MouseMessageInfo
}
