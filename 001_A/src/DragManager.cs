/*
 * Turns touches into drags of registered DraggableScript objects and keeps one selected object
 * with move arrows and two rotate arrows around it. DraggableScript instances join the list
 * through ReleaseObject in their Start and leave it through FocusObject, and Reset empties it on
 * each level load. During Update, a Drag record per finger in the drags dictionary remembers which
 * object that finger holds and the grab offset, so the object follows the finger without jumping
 * to its centre. After the touch loop, held rotate arrows turn or move the rotating object, and
 * then the arrows are placed again around the selected object. Movement goes through
 * DraggableScript.MoveTo, which stores a target that DraggableScript applies in its FixedUpdate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class DragManager:MonoBehaviour{
	private static DragManager _instance;
	/// <summary>
	/// Created on first access through GeneralUtils.FindOrCreateInstance and cached after that.
	/// </summary>
	public static DragManager instance{
		get{
			if(_instance == null){
				_instance = GeneralUtils.FindOrCreateInstance<DragManager>();
			}
			return _instance;
		}
	}
	public LayerMask draggableLayers;
	public LayerMask noPlacementLayer;
	/// <summary>
	/// The most recently grabbed object that is not a rotate arrow; it drives the arrows, the
	/// sounds and the active hint.
	/// </summary>
	private DraggableScript selected;
	private List<DraggableScript> draggables = new List<DraggableScript>();
	public GameObject GetActiveGameObject(){
		if(selected!=null){
			return selected.gameObject;
		}
		return null;
	}
	/// <summary>
	/// With an argument, nothing happens unless that object is the selected or the rotating one;
	/// with null the selection is always cleared. Any finger still holding the selected object or
	/// either arrow is released first, so nothing keeps following that finger.
	/// </summary>
	public void DeselectObject(DraggableScript draggable = null){
		if(draggable!=null){
			if(draggable!=selected&&draggable!=rotating){
				return;
			}
		}
		foreach(Drag drag in drags.Values){
			if(drag.dragging!=null){
				if(drag.dragging.gameObject==selected.gameObject||drag.dragging.gameObject==rotateArrowRight||drag.dragging.gameObject==rotateArrowLeft){
					drag.dragging = null;
				}
			}
		}
		selected = null;
		rotating = null;
		rotateArrowLeft.SetActive(false);
		rotateArrowRight.SetActive(false);
		moveArrows.SetActive(false);
	}
	public float lastTouchTime;
	public GameObject rotateArrowPrefab;
	private GameObject rotateArrowLeft;
	private GameObject rotateArrowRight;
	/// <summary>
	/// The object the rotate arrows orbit; it is taken from selected when that object is rotateable
	/// and is cleared only here and in Reset.
	/// </summary>
	private DraggableScript rotating;
	public GameObject moveArrowsPrefab;
	private GameObject moveArrows;
	/// <summary>
	/// A value of -1 means no stored radius; it is reset to -1 while an arrow is held, so the next
	/// placement measures the radius the user dragged the arrow out to.
	/// </summary>
	private float rotateArrowDistance = -1;
	private Vector3 arrowOffset = new Vector3(0,0,-2);
	/// <summary>
	/// Limits the drag or rotate sound to once per gesture; it is cleared whenever any touch ends
	/// or is cancelled.
	/// </summary>
	private bool soundPlayed;
	private bool refreshLights = true;
	private Dictionary<int,Drag> drags = new Dictionary<int,Drag>();
	void Update(){
		// Outside play the selection is dropped and lastTouchTime is kept current, so no idle time
		// builds up in menus.
		if(UISwitchManager.instance.currentScene!=UISwitchManager.Scene.PlayingLevel){
			lastTouchTime = Time.time;
			if(selected!=null){
				selected = null;
			}
			return;
		}
		// The arrows are built on the first frame of play and built again if any of them has been
		// destroyed.
		if(rotateArrowRight==null||rotateArrowLeft==null||moveArrows==null){
			rotateArrowLeft = Instantiate(rotateArrowPrefab) as GameObject;
			rotateArrowRight = Instantiate(rotateArrowPrefab) as GameObject;
			moveArrows = Instantiate(moveArrowsPrefab) as GameObject;
			rotateArrowLeft.SetActive(false);
			rotateArrowRight.SetActive(false);
			moveArrows.SetActive(false);
		}
		// Stays true only while nothing but rotate arrows is grabbed or moved this frame; it
		// decides whether the arrow radius is kept or taken from the object's size.
		bool lightsStayInPlace = true;
		bool playDragSound = false;
		bool playRotateSound = false;
		int lightsMoved = 0;
		foreach(A.TouchInput.TouchInfo touch in A.TouchInput.GetTouches()){
			if(!touch.IsValid()){
				continue;
			}
			if(Camera.main==null){
				break;
			}
			UnityEngine.Ray ray = Camera.main.ScreenPointToRay(touch.position);
			// A distance of 25 with no layer mask; its point is used both to pick a candidate and
			// as the drag target.
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray,25);
			// Resetting the target makes a released object stop where it is, rather than keep
			// heading for the last finger position.
			if(touch.phase==TouchPhase.Ended||touch.phase==TouchPhase.Canceled){
				soundPlayed = false;
				if(drags.ContainsKey(touch.fingerId)){
					if(drags[touch.fingerId].dragging!=null){
						drags[touch.fingerId].dragging.ResetTargetPosition();
					}
					drags.Remove(touch.fingerId);
				}
				continue;
			}
			// A fresh touch that reuses a finger id drops the stale record for that id.
			if(touch.phase==TouchPhase.Began){
				if(drags.ContainsKey(touch.fingerId)){
					if(drags[touch.fingerId].dragging!=null){
						drags[touch.fingerId].dragging.ResetTargetPosition();
					}
					drags.Remove(touch.fingerId);
				}
			}
			// Runs once after each Reset, on the first valid touch, and animates the radius of
			// every registered Light2D.
			if(refreshLights){
				foreach(DraggableScript draggable in draggables){
					Light2D light = draggable.GetComponent<Light2D>();
					if(light!=null){
						light.AnimateRadius();
					}
				}
				refreshLights = false;
			}
			DraggableScript dragged = null;
			Vector3 offset = Vector3.zero;
			if(drags.ContainsKey(touch.fingerId)){
				dragged = drags[touch.fingerId].dragging;
				offset = drags[touch.fingerId].dragOffset;
			}
			// Picks the nearest active draggable within its own dragRadius, comparing squared
			// distances. For example, with dragRadius 2, a touch 1.5 units away gives 2.25 <= 4,
			// so that object is picked. The drags entry is overwritten each time a closer
			// candidate is found, so the last write is the nearest one. The offset is object minus
			// touch point.
			if(dragged==null){
				float closest = Single.MaxValue;
				foreach(DraggableScript candidate in draggables){
					Vector2 delta = (Vector2)candidate.transform.position - hit.point;
					float distance = delta.sqrMagnitude;
					if(candidate.gameObject.activeSelf&&distance<closest&&distance<=candidate.dragRadius*candidate.dragRadius){
						drags[touch.fingerId] = new Drag(candidate,delta);
						closest = distance;
						dragged = candidate;
						offset = delta;
						if(dragged.gameObject!=rotateArrowLeft&&dragged.gameObject!=rotateArrowRight){
							lightsStayInPlace = false;
						}
					}
				}
				if(dragged!=null){
					// Move counters increase once per grab, not per frame, because this block runs
					// only when a finger has just picked up an object.
					if(dragged.moveable||dragged.rotateable){
						LevelManager instance2 = LevelManager.instance;
						if(dragged.gameObject.layer==LayerMask.NameToLayer("LightBlocker")){
							instance2.boxMovesTaken++;
						}else if(dragged.gameObject.tag=="Mirror"){
							instance2.mirrorsMoved++;
						}else if(dragged.gameObject==rotateArrowLeft||dragged.gameObject==rotateArrowRight){
							instance2.objectsRotated++;
						}
						instance2.movesTaken++;
					}
				}
			}
			if(dragged!=null){
				lastTouchTime = Time.time;
				RaycastHit2D draggableHit = Physics2D.GetRayIntersection(ray,25,draggableLayers);
				RaycastHit2D blockedHit = Physics2D.GetRayIntersection(ray,25,noPlacementLayer);
				// Placement needs a hit on draggableLayers and no hit on noPlacementLayer; a hit
				// point of exactly zero counts as no hit. Arrows can always be placed.
				bool canPlace = draggableHit.point!=Vector2.zero;
				if(blockedHit.point!=Vector2.zero){
					canPlace = false;
				}
				bool isArrow = dragged.gameObject==rotateArrowLeft||dragged.gameObject==rotateArrowRight;
				if(!isArrow){
					selected = dragged;
				}else{
					canPlace = true;
				}
				// The object keeps its own z, and only x and y follow the finger.
				float depth = dragged.transform.position.z;
				Vector3 target = new Vector3(hit.point.x,hit.point.y,depth) + offset;
				// A rotateable object that is not moveable still becomes selected above, so its
				// arrows show, but it is never moved here.
				if(dragged.moveable){
					if(!isArrow){
						lightsStayInPlace = false;
						if(touch.phase==TouchPhase.Moved){
							playDragSound = true;
						}
					}else{
						if(touch.phase==TouchPhase.Moved){
							playRotateSound = true;
						}
					}
					dragged.MoveTo(target,canPlace);
					GameLight gameLight = dragged.GetComponent<GameLight>();
					if(gameLight!=null){
						lightsMoved++;
					}
				}
				// Skipping the lines below keeps the selection; a touch that holds nothing clears
				// both the selection and the hint.
				continue;
			}
			selected = null;
			HintManager.instance.SetActiveHint(null);
		}
		if(lightsMoved > 0){
			// lightsMoved counts GameLight objects moved by all touches this frame, so the
			// achievement checks how many are dragged at once.
			if(lightsMoved >= AchievementDatabase.GetParameter1("lights_moved")){
				AchievementManager.Unlock("lights_moved");
			}
		}
		if(rotating!=null){
			Transform rotatingTransform = rotating.transform;
			int arrowsHeld = 0;
			GameObject heldArrow = null;
			foreach(Drag drag in drags.Values){
				if(drag.dragging!=null){
					if(drag.dragging.gameObject==rotateArrowLeft){
						heldArrow = rotateArrowLeft;
						arrowsHeld++;
					}else if(drag.dragging.gameObject==rotateArrowRight){
						heldArrow = rotateArrowRight;
						arrowsHeld++;
					}
				}
			}
			if(arrowsHeld > 0){
				rotateArrowDistance = -1;
				// With one arrow held, the other arrow is mirrored through the object's centre;
				// object at (0,0) and held arrow at (2,1) put the other at (-2,-1). The angle is
				// then taken from the left arrow towards the centre, so a left arrow at (-2,0)
				// gives 0 degrees, which matches the rest layout below; 57.29578 converts radians
				// to degrees.
				if(arrowsHeld==1){
					GameObject other;
					if(heldArrow==rotateArrowLeft){
						other = rotateArrowRight;
					}else{
						other = rotateArrowLeft;
					}
					GameObject otherArrow = other;
					Vector3 mirrored = rotatingTransform.position - (heldArrow.transform.position-rotatingTransform.position);
					mirrored.z = otherArrow.transform.position.z;
					otherArrow.transform.position = mirrored;
					Vector2 direction = -(Vector2)rotateArrowLeft.transform.position + (Vector2)rotatingTransform.position;
					float angle = Mathf.Atan2(direction.y,direction.x) * 57.29578f;
					rotatingTransform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
				}else{
					Vector3 center = (rotateArrowLeft.transform.position+rotateArrowRight.transform.position) * 0.5f;
					center.z = rotatingTransform.position.z;
					rotating.MoveTo(center,true);
				}
			}
		}
		if(selected!=null){
			if(selected.enabled&&selected.moveable){
				moveArrows.SetActive(true);
				moveArrows.transform.position = selected.transform.position+arrowOffset;
			}else{
				moveArrows.SetActive(false);
			}
			if(selected.rotateable){
				rotating = selected;
				rotateArrowRight.SetActive(true);
				rotateArrowLeft.SetActive(true);
				// The radius comes from half the larger box side, or from the circle radius, or is
				// 1 otherwise, plus 1.25 when the object moved. For example, a 2 by 3 box gives
				// 1.5 + 1.25 = 2.75.
				float size = 1;
				BoxCollider2D box = rotating.GetComponent<BoxCollider2D>();
				if(box!=null){
					size = Mathf.Max(box.size.x,box.size.y)/2;
				}else{
					CircleCollider2D circle = rotating.GetComponent<CircleCollider2D>();
					if(circle!=null){
						size = circle.radius;
					}
				}
				Transform selectedTransform = rotating.transform;
				float distance;
				// While only arrows are involved, the previous radius is kept, or measured from
				// the left arrow if a drag has reset it to -1.
				if(lightsStayInPlace){
					if(rotateArrowDistance>=0){
						distance = rotateArrowDistance;
					}else{
						distance = ((Vector2)rotateArrowLeft.transform.position-(Vector2)selectedTransform.position).magnitude;
					}
				}else{
					distance = size+1.25f;
				}
				float arrowDistance = distance;
				rotateArrowDistance = arrowDistance;
				Vector3 leftPosition = selectedTransform.position + selectedTransform.TransformDirection(Vector3.left) * arrowDistance;
				Vector3 rightPosition = selectedTransform.position + selectedTransform.TransformDirection(Vector3.right) * arrowDistance;
				rotateArrowLeft.GetComponent<DraggableScript>().MoveTo(new Vector3(leftPosition.x,leftPosition.y,arrowOffset.z),true);
				rotateArrowRight.GetComponent<DraggableScript>().MoveTo(new Vector3(rightPosition.x,rightPosition.y,arrowOffset.z),true);
				// Each arrow copies the object's rotation and is then turned a further 90 degrees
				// about z, in opposite directions.
				rotateArrowLeft.transform.rotation = selectedTransform.rotation;
				rotateArrowLeft.transform.Rotate(Vector3.back,-90);
				rotateArrowRight.transform.rotation = selectedTransform.rotation;
				rotateArrowRight.transform.Rotate(Vector3.forward,-90);
			}else{
				rotateArrowRight.SetActive(false);
				rotateArrowLeft.SetActive(false);
			}
		}else{
			rotateArrowRight.SetActive(false);
			rotateArrowLeft.SetActive(false);
			moveArrows.SetActive(false);
		}
		// If both sounds are due in one frame, only the drag sound plays, because it sets
		// soundPlayed first.
		if(selected!=null){
			if(playDragSound&&!soundPlayed){
				AudioManager.instance.PlayOneShot(selected.gameObject,GameParameters.instance.objectDragging);
				soundPlayed = true;
			}
		}
		if(selected!=null){
			if(playRotateSound&&!soundPlayed){
				AudioManager.instance.PlayOneShot(selected.gameObject,GameParameters.instance.objectRotate);
				soundPlayed = true;
			}
		}
		if(selected!=null){
			HintManager.instance.SetActiveHint(selected.hint);
		}
	}
	/// <summary>
	/// Unity calls this after each scene load; objects in the new scene join the list again from
	/// their own Start.
	/// </summary>
	void OnLevelWasLoaded(){
		Reset();
	}
	public void Reset(){
		draggables.Clear();
		selected = null;
		rotating = null;
		refreshLights = true;
	}
	/// <summary>
	/// Adds the object at most once, so repeated calls are harmless.
	/// </summary>
	public void ReleaseObject(DraggableScript draggable){
		if(!draggables.Contains(draggable)){
			draggables.Add(draggable);
		}
	}
	public void FocusObject(DraggableScript draggable){
		draggables.Remove(draggable);
	}
	/// <summary>
	/// Per-finger record of the held object and the offset from the touch point to the object's
	/// position at grab time.
	/// </summary>
	private sealed class Drag{
		public DraggableScript dragging = null;
		public Vector3 dragOffset = Vector3.zero;
		public Drag(DraggableScript dragging,Vector3 dragOffset){
			this.dragging = dragging;
			this.dragOffset = dragOffset;
		}
	}
}
