using System;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// Encapsulates key filter criteria and corresponding action code.
	/// </summary>
	/// <remarks>
	/// When an instance of this class is created, the keys and modifiers 
	/// that it matches can be filtered by state. For example, certain keys 
	/// can be filtered when the control is in design mode, while others will result
	/// in certain actions only when the control is in run mode and certain edit
	/// mode.
	/// </remarks>
	public class KeyActionMapping : KeyActionMappingBase
	{
		#region Constructors

		/// <summary>
		/// Constructs an instance.
		/// </summary>
		/// <param name="keyCode">
		/// <see cref="Keys"/> value for which the filter will determine a match.
		/// </param>
		/// <param name="actionCode">
		/// A <see cref="UltraMonthViewSingleAction"/> member representing the action to 
		/// perform when the filter is matched.
		/// </param>
		/// <param name="stateDisallowed">
		/// A <see cref="UltraMonthViewSingleState"/> value that the control
		/// must not be in for the filter to match.
		/// </param>
		/// <param name="stateRequired">
		/// A <see cref="UltraMonthViewSingleState"/> value that the control
		/// must be in for the filter to match.
		/// </param>
		/// <param name="specialKeysDisallowed">
		/// A <see cref="SpecialKeys"/> value, that disallows certain modifier keys.
		/// </param>
		/// <param name="specialKeysRequired">
		/// A <see cref="SpecialKeys"/> value that requires certain modifier keys. 
		/// </param>

		public KeyActionMapping(System.Windows.Forms.Keys keyCode, UltraMonthViewSingleAction actionCode,
			UltraMonthViewSingleState stateDisallowed,
			UltraMonthViewSingleState stateRequired,
			SpecialKeys specialKeysDisallowed,
			SpecialKeys specialKeysRequired) : base(keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired)
		{
		}

		#endregion Constructors

		#region Instance Members
		/// <summary>
		/// Gets / sets the action code to execute the associated key matches the criteria filter.
		/// </summary>
		public new UltraMonthViewSingleAction ActionCode
		{
			get
			{ 
				return (UltraMonthViewSingleAction)base.ActionCode;
			}
			set
			{
				// Values outside the enum are rejected so that the base class never stores an
				// undefined action code.
				if (!Enum.IsDefined(typeof(UltraMonthViewSingleAction), value))
					throw new ArgumentException(SR.GetString("LE_ArgumentException_98"));

				base.ActionCode = value; 
			}
		}

		/// <summary>
		/// Gets / sets the <see cref="UltraMonthViewSingleState"/> value used as a filter when determining 
		/// if the associated key matches the criteria.
		/// The specified state must NOT be flagged in the <see cref="UltraMonthViewSingle"/> instance run-time state
		/// to match the filter.
		/// </summary>
		public new UltraMonthViewSingleState StateDisallowed
		{
			get 
			{
				return (UltraMonthViewSingleState) base.StateDisallowed;
			}
			set
			{
				// The state is stored as a long in the base, and the getters cast it back to the
				// enum. The enum values must therefore fit in a long.
				base.StateDisallowed = (long)value; 
			}
		}

		/// <summary>
		/// Gets / sets the <see cref="UltraMonthViewSingleState"/> value used as a filter when determining 
		/// if the associated key matches the criteria.
		/// The specified state must be flagged in the <see cref="UltraMonthViewSingle"/> instance run-time state
		/// to match the filter.
		/// </summary>
		public new UltraMonthViewSingleState StateRequired
		{
			get 
			{
				return (UltraMonthViewSingleState) base.StateRequired;
			}
			set
			{
				base.StateRequired = (long)value; 
			}
		}


		#endregion Instance Members
	}

}
