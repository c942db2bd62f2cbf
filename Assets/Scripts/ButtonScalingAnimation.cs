/*
 * Gives a button a short "pop" when it is clicked. Awake records the resting scale and a slightly
 * larger target scale. Each click runs two iTween scale tweens: an ease-out-back grow, then a
 * linear return that starts 0.05 s later. The overload that takes a parent also tells that parent
 * when the return finishes.
 */
using UnityEngine;

public class ButtonScalingAnimation : MonoBehaviour 
{
	Vector3		scaleValue;
	Vector3		newScaleValue;
	GameObject	ParentObject;
	// Use this for initialization
	void Awake () 
	{
		this.scaleValue		=	transform.localScale;
		// Objects without a SpriteRenderer grow by 0.02 on x and y; sprites grow by 0.03.
		if((bool)GetComponent<SpriteRenderer>() == false)
			this.newScaleValue	=	scaleValue + new Vector3(0.02F, 0.02F, transform.localScale.z);
		else
			this.newScaleValue	=	scaleValue + new Vector3(0.03F, 0.03F, transform.localScale.z);
	}
	
	// Method to call on Button click.
	public void OnButtonClick()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("scale", newScaleValue, "time", 0.1F, "easetype", iTween.EaseType.easeOutBack));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", scaleValue, "time", 0.1F, "delay", 0.05F, "easetype", iTween.EaseType.linear));
	}
	
	/// <summary>
	/// ParentObj must be set here before the completion callback fires, because the callback
	/// messages it.
	/// </summary>
	public void OnButtonClick(GameObject ParentObj)
	{
		ParentObject = ParentObj;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", newScaleValue, "time", 0.1F, "easetype", iTween.EaseType.easeOutBack));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", scaleValue, "time", 0.1F, "delay", 0.05F, "easetype", iTween.EaseType.linear, "oncomplete", "OnAnimationCompleteCallBack", "oncompletetarget", gameObject));
	}
	
	public void OnAnimationCompleteCallBack()
	{
		// The parent needs a ButtonClickAnimationComplete method to receive this message.
		ParentObject.SendMessage("ButtonClickAnimationComplete");
	}
}
