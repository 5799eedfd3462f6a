/*
 * A stage manager that adds nothing beyond the shared GameManager behaviour, except that at start
 * it unlocks the camera fade and then waits until that fade is no longer active.
 */
#pragma warning disable 0618
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt00 : GameManager
{
	protected override IEnumerator Start()
    {
		yield return StartCoroutine(base.Start());

		MyFader.CameraFade.IsFadeLock = false;
		yield return new WaitWhile(() => MyFader.CameraFade.IsActive);
    }

	public override void Gimmic(string Name)
	{
		// Every gimmick name falls through to the base handling, since there are no stage-specific
		// cases.
		base.Gimmic(Name);
		switch (Name)
		{
		default:
			break;
		}
	}
    public override void TextActction(string eve)
    {
        base.TextActction(eve);
    }

	public override void BackBtnAction()
	{
		base.BackBtnAction();
	}

		public override void BgAction(int num)
	{
		base.BgAction(num);
	}
}
