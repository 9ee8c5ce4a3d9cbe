/*
 * Moves a CharacterController from the cross-platform Vertical and Horizontal axes: Vertical
 * drives it along its forward direction, Horizontal turns it in place, and gravity pulls it down
 * while airborne. The child body is eased to face the travel direction, and the animator gets Walk
 * or Stand triggers only when the state changes.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Player : MonoBehaviour {
	public enum PlayerState{
		stand,
		walk,
	}
	public Animator animator;

	private CharacterController controller;
	public Transform body;
	public Player.PlayerState state;
	public float forwardVelocity;
	// Use this for initialization
	void Start () {
		controller = GetComponent<CharacterController>();
		
	}
	
	// Update is called once per frame
	void Update () {
		float simdleVelocity=CrossPlatformInputManager.GetAxis ("Vertical");
		float sideVelocity=CrossPlatformInputManager.GetAxis ("Horizontal");
		// Reversing flips the turn direction, so the same Horizontal input turns the other way
		// while moving backwards.
		if(simdleVelocity < 0)
		{
            sideVelocity = -sideVelocity;
		}


		// Clears horizontal motion each frame; y is cleared only on the ground, so gravity builds
		// speed while falling.
		moveDirection.x=0;
		moveDirection.z=0;
		if(controller.isGrounded)
		{
			moveDirection.y=0;
		}
		// Full forward input gives 1 * 6 = 6 units per second; the vector is scaled by deltaTime
		// only in Move.
		moveDirection += transform.forward * simdleVelocity*speed;
		// Lowers y by gravity each second, a downward acceleration of 20 units per second per
		// second until the controller is grounded again.
		moveDirection.y -= gravity * Time.deltaTime;
        
        if(simdleVelocity>0)
		{
            // Eases 5*deltaTime of the way each frame, so the body turns back to face forward, or
            // round 180 degrees for backward input.
            body.localRotation = Quaternion.Lerp(body.localRotation, Quaternion.Euler(0, 0, 0), 5* Time.deltaTime);
		}
		if(simdleVelocity<0)
		{
			body.localRotation = Quaternion.Lerp(body.localRotation, Quaternion.Euler(0, 180, 0),5 * Time.deltaTime);
		}
		// Full Horizontal input turns 100 degrees per second.
		transform.Rotate (0, sideVelocity * 100 * Time.deltaTime,0);
		
		if(simdleVelocity!=0||sideVelocity!=0)
		{
			ChangeState(PlayerState.walk);
		}else
		{
			ChangeState(PlayerState.stand);
		}	
		controller.Move(moveDirection * Time.deltaTime);


	}
	void ChangeState(Player.PlayerState newState)
	{
		// Returning on an unchanged state keeps the trigger from being set every frame.
		if (state == newState) {
			return;
		}
		state = newState;
        if (state == PlayerState.walk)
        {
            animator.SetTrigger("Walk");
        }
        if (state == PlayerState.stand)
        {
            animator.SetTrigger("Stand");
        }
    }

    private Vector3 moveDirection = Vector3.zero;
    
    public float speed = 6.0F;
    public float gravity = 20.0F;
}
