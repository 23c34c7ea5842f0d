/*
 * Drives a character's legacy Animation component from two on-screen joysticks. The left stick
 * picks a locomotion clip by crossfade, and the right stick builds up a look angle that scrubs
 * additive aim-up and aim-down clips limited to the spine. Start sets layers, blend modes and
 * weights. Notification handlers then raise one-shot overlay weights or freeze playback. The dead
 * flag, set by Pause, WonRound and GameOver, stops Update from reading input at all.
 */
using UnityEngine;

[System.Serializable]
public class CharAnimBlend : MonoBehaviour {

public Joystick_mod LeftJoystick;

public Joystick_mod RightJoystick;

public Vector2 testPosition;

/// <summary>
/// Only the y component is used, divided by 10, as the look rate; Start replaces the constructor's
/// value with the player controller's.
/// </summary>
public Vector2 rotationSpeed;

public GameObject playerCTRL;

private AnimationState lookUp;

private AnimationState lookDown;

private AnimationState reload;

private AnimationState death;

private AnimationState hitAnim;

private AnimationState fire;

private AnimationState runFwd;

private AnimationState runBkwd;

private AnimationState strafeLeft;

private AnimationState strafeRight;

public Transform lShoulder;

public Transform rShoulder;

public bool dead;

public Vector2 LJoyPosition;

public Vector2 RJoyPosition;

public bool controlScheme;

public float lookDir;

public Transform spine;

public CharAnimBlend() {
	rotationSpeed = new Vector2(50, 25);
	controlScheme = true;
}

public virtual void  Start (){
			lookUp = animation["aimUp"];
			lookDown = animation["aimDown"];
			reload = animation["reload"];
			death = animation["death"];
			hitAnim = animation["hit"];
			fire = animation["fire"];
			
			// Aim clips sit on layer 1 above the locomotion clips, and action clips on layer 9 and
			// death on 8, so in legacy Animation they take priority over running.
			animation["aimDown"].layer = 1;
			animation["aimUp"].layer = 1;
			fire.layer=9;
			hitAnim.layer=9;
			reload.layer=9;
			death.layer=8;
			
			// Additive clips add onto whatever locomotion pose is playing instead of replacing it,
			// so the character can aim or fire while running.
			lookUp.blendMode=AnimationBlendMode.Additive;
			lookDown.blendMode=AnimationBlendMode.Additive;
			lookUp.wrapMode = WrapMode.ClampForever;
			lookDown.wrapMode = WrapMode.ClampForever;
			death.wrapMode = WrapMode.ClampForever;
			fire.blendMode=AnimationBlendMode.Additive;
			hitAnim.blendMode=AnimationBlendMode.Additive;
			reload.blendMode=AnimationBlendMode.Additive;
			
			fire.enabled=true;
			hitAnim.enabled=true;
			reload.enabled=true;
			death.enabled=true;
			lookUp.enabled=true;
			lookDown.enabled=true;
			
			// The enabled action states contribute nothing until an event handler sets their
			// weight to 1.
			fire.weight=0;
			hitAnim.weight=0;
			reload.weight=0;
			death.weight=0;
			lookUp.weight=.7f;
			lookDown.weight=.7f;
			
			// playerCTRL must carry a PlayerRelativeControl_mod, or reading rotationSpeed from the
			// null result throws.
			rotationSpeed = ((PlayerRelativeControl_mod) playerCTRL.GetComponent(typeof(PlayerRelativeControl_mod))).rotationSpeed;
			NotificationCenter.DefaultCenter().AddObserver(this, "PlayerHit");
			NotificationCenter.DefaultCenter().AddObserver(this,"GameOver");
			NotificationCenter.DefaultCenter().AddObserver(this,"Pause");
			NotificationCenter.DefaultCenter().AddObserver(this,"Unpause");
			
			NotificationCenter.DefaultCenter().AddObserver(this,"WonRound");
						
} 

public virtual void  WonRound (){
Pause();
}

public virtual void  Pause (){
dead=true;
foreach (AnimationState state in animation)
	state.speed = 0.0f;
}

public virtual void  Unpause (){
dead=false;
foreach (AnimationState state in animation)
	state.speed = 1.0f;
}

public virtual void  PlayerHit (){
	hitAnim.weight = 1;
	animation.CrossFade("hit");
}

public virtual void  Fire (){
fire.weight = 1;
animation.CrossFade("fire");
}

public virtual void  Reload (){
reload.weight=1;
animation.CrossFade("reload");
}

/// <summary>
/// Stopping every state first lets the death crossfade play alone; dead stays true until Unpause
/// clears it.
/// </summary>
public virtual void  GameOver ( Notification notification  ){

animation.Stop();
death.weight = 1;
dead=true;
animation.CrossFade("death");
}

public virtual void  Update (){
	if(!dead){
		LJoyPosition = LeftJoystick.position;
		RJoyPosition = RightJoystick.position;


	// Strafing wins whenever |y| < 0.7 and |x| > 0.2, so (0.5, 0.6) gives strafeRight while (0.1,
	// 0.5) gives runFwd.
	if(LJoyPosition.y <.7f
		&& LJoyPosition.y >-.7f
		&& LJoyPosition.x  <-.2f)
	animation.CrossFade("strafeLeft");
	
	else if(LJoyPosition.y <.7f
		&& LJoyPosition.y >-.7f
		&& LJoyPosition.x  >.2f)
	animation.CrossFade("strafeRight");	

	else if(LJoyPosition.y  >.3f)
		animation.CrossFade("runFwd");

	
	else if(LJoyPosition.y  <-.3f)
		animation.CrossFade("runBkwd");		
	else
		animation.CrossFade("idle");
	//Look Up
	
	float rY = RJoyPosition.y;
	// Tiny stick noise is treated as zero so the look angle does not drift.
	if(rY < .0001f && rY > -.0001f)
	rY=0;
	// With rY = 1, rotationSpeed.y = 25 and deltaTime = 0.02, lookDir grows 0.05 per frame and
	// reaches the 0.7 clamp in 14 frames.
	lookDir+=rY * (rotationSpeed.y/10) * Time.deltaTime;
	lookDir=Mathf.Clamp(lookDir,-.7f,.7f);
	
	// Only the clip matching lookDir's sign is weighted and played below; at exactly 0 neither
	// branch runs and the old weights stay.
	lookUp.normalizedTime=lookDir;
	lookDown.normalizedTime=-lookDir;
	
	if(lookDir>0)
	{
		lookUp.weight=Mathf.Abs(lookDir);
		// Called every frame, this keeps the aim clip limited to the spine and its children.
		animation["aimUp"].AddMixingTransform(spine);
		animation.Play("aimUp");
	}
	else if(lookDir<0)
	{
		lookDown.weight=Mathf.Abs(lookDir);
		animation["aimDown"].AddMixingTransform(spine);
		animation.Play("aimDown");
	}
	//End of Update Function
	}
}

}
