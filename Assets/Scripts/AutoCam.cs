using UnityEngine;


/// <summary>
/// Camera rig that follows CamLookAt. Start first enables only the chosen croc model.
/// </summary>
public class AutoCam : PivotBasedCameraRig
{
    [SerializeField] private bool followVelocity = false;
    [SerializeField] public float moveSpeed = 3;
    [SerializeField] private float turnSpeed = 1;
    [SerializeField] private float rollSpeed = 0.2f;
    [SerializeField] private bool followTilt = true;
    [SerializeField] private float spinTurnLimit = 90;
    [SerializeField] private float targetVelocityLowerLimit = 4f;
    [SerializeField] private float smoothTurnTime = 0.2f;
	public float	moveS;

    private Vector3 rollUp = Vector3.up;
    private float lastFlatAngle;
    private float currentTurnAmount;
    private float turnSpeedVelocityChange;
	public GameObject croc1;
	public GameObject croc2;
	public GameObject croc3;
	public GameObject croc4;
	public GameObject croc5;
	string selectedCroc;
	public static bool PlayerEnabled;
	public static float zval;
	
    protected override void Start()
    {
		PlayerEnabled = false;
		croc1.gameObject.SetActive(false);
		croc2.gameObject.SetActive(false);
		croc3.gameObject.SetActive(false);
		croc4.gameObject.SetActive(false);
		croc5.gameObject.SetActive(false);
		selectedCroc=SharkSelectHandler.SelectedCroc;
		// With no selection, it falls back to Croc5.
		if(selectedCroc==null){
			selectedCroc="Croc5";
		}
		if(selectedCroc=="Croc1"){
			croc1.gameObject.SetActive(true);
		}
		if(selectedCroc=="Croc2"){
			croc2.gameObject.SetActive(true);
		}
		if(selectedCroc=="Croc3"){
			croc3.gameObject.SetActive(true);
		}
		if(selectedCroc=="Croc4"){
			croc4.gameObject.SetActive(true);
		}else if(selectedCroc == "Croc5")
		{
			croc5.gameObject.SetActive(true);
		}
		PlayerEnabled = true;
		// GameObject.Find skips inactive objects, so this lookup stays after the chosen model is
		// activated.
		target = GameObject.Find ("CamLookAt").transform;
		moveS = 1;
        // Runs last, after target has been assigned.
        base.Start();
    }


    protected override void FollowTarget(float deltaTime)
    {
        // Zero deltaTime, for example while paused, skips the update and avoids dividing by zero
        // in the spin speed.
        if (deltaTime <= 0 || target == null) return;

        var targetForward = target.forward;
        var targetUp = target.up;

        if (followVelocity && Application.isPlaying)
        {
            // Below the lower limit the velocity direction is unreliable, so the target's forward
            // is kept. Up is world up either way.
            if (target.rigidbody.velocity.magnitude > targetVelocityLowerLimit)
            {
                targetForward = target.rigidbody.velocity.normalized;
                targetUp = Vector3.up;
            }
            else 
            {
                targetUp = Vector3.up;
            }
            currentTurnAmount = Mathf.SmoothDamp(currentTurnAmount, 1, ref turnSpeedVelocityChange, smoothTurnTime);
        }
        else
        {
            // we're in 'follow rotation' mode, where the camera rig's rotation follows the object's rotation.
            // this can be problematic when rotating left and right, so we incorpate a turning circle that is imposed
            // upon the rotation depending on the object's turn speed.

            var currentFlatAngle = Mathf.Atan2(targetForward.x, targetForward.z)*Mathf.Rad2Deg;
            if (spinTurnLimit > 0)
            {
                var targetSpinSpeed = Mathf.Abs(Mathf.DeltaAngle(lastFlatAngle, currentFlatAngle))/deltaTime;
                // With spinTurnLimit 90, a spin of 67.5°/s or less gives 1 (full turning) and
                // 90°/s or more gives 0. 78.75°/s gives 0.5.
                var desiredTurnAmount = Mathf.InverseLerp(spinTurnLimit, spinTurnLimit*0.75f, targetSpinSpeed);
                // Turning eases off fast (0.1 s) but recovers slowly (1 s).
                var turnReactSpeed = (currentTurnAmount > desiredTurnAmount ? .1f : 1f);
                if (Application.isPlaying)
                {
                    currentTurnAmount = Mathf.SmoothDamp(currentTurnAmount, desiredTurnAmount,
                                                         ref turnSpeedVelocityChange, turnReactSpeed);
                }
                else
                {
                    // for editor mode, smoothdamp won't work because it uses deltaTime internally
                    currentTurnAmount = desiredTurnAmount;
                }
            }
            else
            {
                currentTurnAmount = 1;
            }
            lastFlatAngle = currentFlatAngle;
        }

        // camera position moves towards target position:
        transform.position = Vector3.Lerp(transform.position, target.position, deltaTime*moveSpeed);

        // camera's rotation is split into two parts, which can have independend speed settings:
        // rotating towards the target's forward direction (which encompasses its 'yaw' and 'pitch')
        if (!followTilt)
        {
            targetForward.y = 0;
            // Flattening a straight up or down forward leaves a zero vector, so the current
            // forward keeps LookRotation valid.
            if (targetForward.sqrMagnitude < float.Epsilon) targetForward = transform.forward;
        }
        var rollRotation = Quaternion.LookRotation(targetForward, rollUp);

        // and aligning with the target object's up direction (i.e. its 'roll')
        rollUp = rollSpeed > 0 ? Vector3.Slerp(rollUp, targetUp, rollSpeed*deltaTime) : Vector3.up;

        transform.rotation = Quaternion.Lerp(transform.rotation, rollRotation, turnSpeed*currentTurnAmount*deltaTime);
    }
}
