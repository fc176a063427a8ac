/*
 * Chameleon shop tab that raises OnEnterTab and OnLeaveTab after the base enter and leave steps,
 * so listeners can react when the tab is shown or left.
 */
using UnityEngine;
using System;

public class ChameleonsTabScript : BaseTabScript
{
	ChameleonRootScript mChameleonRootScript;
	
	protected ChameleonRootScript GetChameleonRootScript()
	{
		if (mChameleonRootScript == null)
		{
			this.mChameleonRootScript = this.Items.GetComponent<ChameleonRootScript>();
		}
		
		return mChameleonRootScript;
	}
	
	public event Action OnEnterTab;
	public event Action OnLeaveTab;

	public override void OnEnterMode()
	{
		base.OnEnterMode();

		if (OnEnterTab != null)
		{
			OnEnterTab();
		}
	}
	
	protected override void OnMoreLeaveMode()
	{
		base.OnMoreLeaveMode();

		if (OnLeaveTab != null)
		{
			OnLeaveTab();
		}
	}
}
