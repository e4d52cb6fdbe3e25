namespace Infragistics.Win.UltraWinSchedule.WeekView
{
	/// <summary>
	/// KeyActionMapping class.
	/// </summary>
    public class KeyActionMapping : KeyActionMappingBase
    {		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="keyCode"></param>
		/// <param name="actionCode"></param>
		/// <param name="stateDisallowed"></param>
		/// <param name="stateRequired"></param>
		/// <param name="specialKeysDisallowed"></param>
		/// <param name="specialKeysRequired"></param>
        public KeyActionMapping(System.Windows.Forms.Keys keyCode, 
            UltraWeekViewAction actionCode,
            UltraWeekViewState stateDisallowed,
            UltraWeekViewState stateRequired,            
            SpecialKeys specialKeysDisallowed,
            SpecialKeys specialKeysRequired) : base(keyCode, actionCode,
            (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired)
        {
        }       		

		/// <summary>
		/// Specifies the action that the enclosing mapping represents.
		/// </summary>
		/// <remarks>
		/// <para class="body">You can use this property to retrieve or change the action that the enclosing mapping represents. For the current control states and the specified key data to be considered a match, the control's state cannot be one of the states identified by the <see cref="StateDisallowed"/> property and must be one of the states identified by the <see cref="StateRequired"/> property. In addition, the key must have the key data specified by the <see cref="KeyValue"/> property, the <see cref="SpecialKeysRequired"/> key(s), and none of the <see cref="SpecialKeysDisallowed"/> key(s).</para>
		/// </remarks>
		/// <value>Enumeration of type <b>UltraWeekViewAction</b> that specifies the keyboard action for the mapping.</value>
		/// <exception cref="System.ArgumentException">The property is set to a value that is not a valid <b>UltraWeekViewAction</b>.</exception>
		/// <seealso cref="KeyActionMapping.KeyValue"/>
		/// <seealso cref="KeyActionMapping.StateDisallowed"/>
		/// <seealso cref="KeyActionMapping.StateRequired"/>
		/// <seealso cref="KeyActionMapping.SpecialKeysDisallowed"/>
		/// <seealso cref="KeyActionMapping.SpecialKeysRequired"/>
        public new UltraWeekViewAction ActionCode 
		{
			// The action is stored in the base as a general value and cast back to this control's
			// action enumeration.
			get { return (UltraWeekViewAction)base.ActionCode; }
			set
			{
				// Values outside the defined actions are rejected. A combination of flags that is
				// not itself a defined member also fails the Enum.IsDefined check.
				if ( !System.Enum.IsDefined(typeof(UltraWeekViewAction), value) )
					throw new System.ArgumentException(Infragistics.Shared.SR.GetString("LE_ArgumentException_109"));
				
				base.ActionCode = value;
			}
		}
		/// <summary>
		/// Identifies the state or states of the control with which the enclosing mapping is to be disassociated.
		/// </summary>
		/// <remarks>
		/// <para class="body">You can use this property to retrieve or change the control states with which the enclosing keyboard action mapping is disassociated. It identifies the <b>UltraWeekViewState</b> or bit-wise combination of states for which the specified key will NOT cause the action invocation represented by the keyboard action mapping. For the current control states and the specified key data to be considered a match, the control's state cannot be one of the states identified by this property, and must be one of the states identified by the <see cref="StateRequired"/> property. In addition, the key must have the key data specified by the <see cref="KeyValue"/> property, the <see cref="SpecialKeysRequired"/> key(s), and none of the <see cref="SpecialKeysDisallowed"/> key(s).</para>
		/// </remarks>
		/// <value>Enumeration of type <b>UltraWeekViewState</b> that specifies the disallowed control states.</value>
		/// <seealso cref="KeyActionMapping.KeyValue"/>
		/// <seealso cref="KeyActionMapping.StateRequired"/>
		/// <seealso cref="KeyActionMapping.SpecialKeysDisallowed"/>
		/// <seealso cref="KeyActionMapping.SpecialKeysRequired"/>
        public new UltraWeekViewState StateDisallowed
		{
			// The state is stored in the base as a long and narrowed through int. Any bits above
			// the low 32 are lost.
			get { return (UltraWeekViewState)(int)base.StateDisallowed; }
			// The value is widened through int, so only the 32-bit range of the state flags is
			// stored.
			set { base.StateDisallowed = (long)((int)value); }
		}
		/// <summary>
		/// Identifies the state or states of the control with which the enclosing mapping is to be associated.
		/// </summary>
		/// <remarks>
		/// <para class="body">You can use this property to retrieve or change the control states with which the enclosing keyboard action mapping is associated. It identifies the <b>UltraWeekViewState</b> or bit-wise combination of states for which the specified key WILL cause the action invocation represented by the keyboard action mapping. For the current control states and the specified key data to be considered a match, the control's state cannot be one of the states identified by the <see cref="StateDisallowed"/> property, but must be one of the states identified by this property. In addition, the key must have the key data specified by the <see cref="KeyValue"/> property, the <see cref="SpecialKeysRequired"/> key(s), and none of the <see cref="SpecialKeysDisallowed"/> key(s).</para>
		/// </remarks>
		/// <value>Enumeration of type <b>UltraWeekViewState</b> that specifies the required control states.</value>
		/// <seealso cref="KeyActionMapping.KeyValue"/>
		/// <seealso cref="KeyActionMapping.StateDisallowed"/>
		/// <seealso cref="KeyActionMapping.SpecialKeysDisallowed"/>
		/// <seealso cref="KeyActionMapping.SpecialKeysRequired"/>
        public new UltraWeekViewState StateRequired
		{
			get { return (UltraWeekViewState)(int)base.StateRequired; }
			set { base.StateRequired = (long)((int)value); }
		}
	}
}
