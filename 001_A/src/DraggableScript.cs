/*
 * Keeps a target position for a draggable object and moves the object towards it in FixedUpdate,
 * through Rigidbody2D velocity when there is one, so collisions apply, or by setting the transform
 * otherwise. DragManager sets the target with MoveTo and clears stale targets with
 * ResetTargetPosition. MobPushed hands the object to physics for 0.6 seconds and then takes the
 * spot where it landed as the new target.
 */
using System.Collections;
using UnityEngine;

public class DraggableScript : MonoBehaviour{
	public float dragRadius = 2;
	public float collisionRadius = 1;
	public bool moveable = true;
	public bool rotateable = false;
	public bool FakeKinematic{
		set{
			fakeKinematic = value;
		}
	}
	void Start(){
		DragManager.instance.ReleaseObject(this);
		targetPosition = base.transform.position;
		_rigidBody2D = base.GetComponent<Rigidbody2D>();
		hint = base.GetComponent<HintScript>();
		foreach(Renderer childRenderer in base.gameObject.GetComponentsInChildren<Renderer>()){
			// Reading Renderer.material makes a per-renderer copy, so later changes to one
			// object's material leave the shared asset alone.
			childRenderer.material = childRenderer.material;
		}
	}
	public void ResetTargetPosition(){
		targetPosition = base.transform.position;
	}
	private Vector3 targetPosition;
	public Rigidbody2D _rigidBody2D;
	public HintScript hint;
	public void MoveTo(Vector3 position,bool canPlace){
		// Requests are ignored once the level has completely ended.
		if(!moveable||LevelManager.instance.levelEndedCompletely){
			return;
		}
		targetPosition = position;
		validPlacement = canPlace;
		// Without a rigidbody the move is immediate; with one, FixedUpdate drives it by velocity.
		if(_rigidBody2D==null){
			base.transform.position = targetPosition;
		}
	}
	private bool validPlacement = true;
	public void Rotate(){
		if(!rotateable){
			return;
		}
	}
	private bool scattering = false;
	public void MobPushed(){
		if(DragManager.instance.GetActiveGameObject()==base.gameObject){
			DragManager.instance.DeselectObject(null);
		}
		if(rotateable){
			base.transform.localRotation = Quaternion.Euler(0,0,Random.Range(0f,360f));
		}
		if(!moveable){
			return;
		}
		scattering = true;
		if(_rigidBody2D!=null){
			_rigidBody2D.isKinematic = false;
		}
		StartCoroutine(EndScatter());
	}
	/// <summary>
	/// After the scatter, the landing spot becomes the target, so FixedUpdate does not pull the
	/// object back.
	/// </summary>
	private IEnumerator EndScatter(){
		yield return new WaitForSeconds(0.6f);
		if(_rigidBody2D!=null){
			_rigidBody2D.velocity = Vector2.zero;
		}
		scattering = false;
		targetPosition = transform.position;
	}
	void FixedUpdate(){
		if(!moveable){
			return;
		}
		if(scattering){
			if(_rigidBody2D!=null){
				_rigidBody2D.isKinematic = false;
			}
			return;
		}
		Vector3 delta = targetPosition - base.transform.position;
		// Within 0.005 units the object snaps to the target and stops; it becomes kinematic unless
		// FakeKinematic was set.
		if(delta.magnitude < 0.005f){
			if(delta!=Vector3.zero){
				base.transform.position = targetPosition;
			}
			if(_rigidBody2D!=null){
				_rigidBody2D.isKinematic = !fakeKinematic;
				_rigidBody2D.velocity = Vector3.zero;
			}
			return;
		}
		// The velocity covers the remaining gap in one physics step; a gap of 0.1 with
		// fixedDeltaTime 0.02 gives 5 units per second.
		delta /= Time.fixedDeltaTime;
		if(_rigidBody2D!=null){
			_rigidBody2D.isKinematic = false;
			_rigidBody2D.velocity = delta;
		}else{
			// Without a rigidbody, the transform jumps here only if the last MoveTo reported a
			// valid placement.
			if(validPlacement){
				base.transform.position = targetPosition;
			}
		}
	}
	private bool fakeKinematic = false;
}
