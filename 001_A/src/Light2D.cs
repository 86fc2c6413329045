/*
 * Casts a fan of 2D rays from one light, turns the hit points into light meshes, and follows beams
 * through mirrors, lenses, portals and prisms by pushing secondary light sources onto a stack.
 * LateUpdate detects changes to the light or to nearby colliders and sets meshUpdate.
 * DrawLightRays then draws the root light with drawNewLight, which pushes a StartLight for every
 * run of rays that hits such a surface, and drains that stack in order, each entry drawn into its
 * own pooled LightMesh. Ray directions come from CalculateConeRaycastDirections and are narrowed
 * into a cone for secondary sources by createSpotLightAngle and recalcSpotAngle. Trigger-layer
 * objects hit along the way are collected per rebuild and compared with the previous set to raise
 * the static enter, stay and exit events.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Light2D : MonoBehaviour
{
	//******************************************
	// 	Optimization
	//******************************************

	#region Optimization	
	public  bool IsStatic
	{
		// Reads and writes the GameObject's static flag; LateUpdate uses it so a static light is
		// only drawn during the first five frames.
		get{ return gameObject.isStatic;}
		set
		{
			gameObject.isStatic = value;
		}
	}
	/// <summary>
	/// Cached in Awake; ray directions, mesh vertices and LookAt all use it, so members that read
	/// it must not run before Awake.
	/// </summary>
	internal Transform lightTransform;
	/// <summary>
	/// Fixed correction built in Awake and multiplied after LookRotation in LookAt; it stays
	/// identity until Awake runs.
	/// </summary>
	Quaternion originalRotation = Quaternion.identity;
	/// <summary>
	/// Angular window, in degrees of the ray table, that drawNewLight sweeps; recalcSpotAngle sets
	/// them, and 0 with 360 means the whole circle.
	/// </summary>
	float startAngle;
	float endAngle = 360;
	/// <summary>
	/// Squared distance of the light from the world origin at the last rebuild; a change marks the
	/// mesh for rebuilding.
	/// </summary>
	float previousLightDis;
	/// <summary>
	/// Collider count seen on the previous LateUpdate, kept as a float; a different count marks the
	/// mesh dirty and, in OptomiseGame, may reallocate past2dCols.
	/// </summary>
	float previousWall;
	/// <summary>
	/// Collider buffer capacity at the time past2dCols was last allocated, so past2dCols is only
	/// reallocated once the buffer has grown past it.
	/// </summary>
	float previousX;
	/// <summary>
	/// One packed transform value per collider slot, indexed like allCollidersInScene._2DColliders,
	/// used to spot colliders that moved, rotated or were scaled.
	/// </summary>
	float[] past2dCols = new float[0];
	/// <summary>
	/// Scratch space for the three vertices tested by the colinear-point removal in drawNewLight,
	/// reused so no array is allocated per ray.
	/// </summary>
	Vector3[] arrayBufferVertsCollin = new Vector3[3];
	[Obsolete("Depreciated. No Longer Used.")]
	public bool ignoreOptimizations;
	#endregion

	//******************************************
	//  Editor/EDITOR
	//******************************************

	#region EditorExposable
	[HideInInspector]
	public bool EDITOR_SHOW_BOUNDS = true;
	[HideInInspector]
	public bool EDITOR_SHOW_MESH = true;
	/// <summary>
	/// Pool of light meshes owned by this light, one in use per drawn StartLight; entries are
	/// deactivated before a rebuild, reactivated by PrepareLightMesh, and destroyed whenever the
	/// light is enabled or disabled.
	/// </summary>
	[HideInInspector]
	public List<LightMesh> mirrorMeshes = new List<LightMesh> ();
	/// <summary>
	/// The pool entry that drawNewLight, the triangulation methods and the mesh upload are
	/// currently filling; only PrepareLightMesh sets it.
	/// </summary>
	LightMesh mirrorMesh;
	#endregion

	//******************************************
	//  Nested Classes/Variables
	//******************************************

	#region nested

	public sealed class MetaCollider { public int _2dColliderSize; public int _2dColliderCount; public Collider2D[] _2DColliders = new Collider2D[0]; }
	/// <summary>
	/// Reusable buffer for the colliders near the light: _2dColliderSize is the array capacity and
	/// _2dColliderCount how many entries OptomiseGame filled this frame; slots past the count hold
	/// stale colliders.
	/// </summary>
	MetaCollider allCollidersInScene = new MetaCollider ();
	/// <summary>
	/// One light source on the stack: either the root light or a secondary source made where the
	/// beam meets a mirror, lens, portal or prism. hitStart and hitEnd span the part of the surface
	/// that was hit, projectionOrigin is the point the rays are cast from, and plane clips away
	/// everything behind the surface.
	/// </summary>
	public sealed class StartLight
	{
		public GameObject hitObject;
		public GameLight.LightColour outputColour = GameLight.LightColour.Red;
		/// <summary>
		/// The push sites set at most one of these; all four false means the root light.
		/// </summary>
		public bool isMirror, isLens, isPortal, isPrism;
		public Vector3 hitStart = Vector3.zero;
		public Vector3 hitEnd = Vector3.zero;
		public Vector3 hitNormal = Vector3.zero;
		/// <summary>
		/// Point the rays of this source fan out from. For secondary sources it lies behind the
		/// surface, so rays are cast through the plane and only the part beyond it is used.
		/// </summary>
		public Vector3 projectionOrigin = Vector3.zero;
		public GameObject projectionObject;
		/// <summary>
		/// Filled in DrawLightRays from hitNormal and hitStart just before the source is drawn;
		/// drawNewLight starts rays where they cross it and ignores hits on its back side.
		/// </summary>
		public Plane plane = new Plane ();
		/// <summary>
		/// Bounce depth, 0 for the root light; compared with GameParameters.instance.maxReflections
		/// to stop endless reflection.
		/// </summary>
		public int iteration;
	}
	/// <summary>
	/// Reused on every rebuild as the root source, so no StartLight is allocated for it.
	/// </summary>
	StartLight constructedData = new StartLight ();
	#endregion

	//******************************************
	//  Ray State
	//******************************************

	#region rayState
	int lightColSize;
	/// <summary>
	/// Number of live entries in raysColour for the current rebuild; lightColSize is the array
	/// capacity. Both grow only through allocateLightStackSpace.
	/// </summary>
	int lightColStackPos;
	/// <summary>
	/// Stack of secondary sources. Entries are reused objects whose fields are overwritten on each
	/// push, so every push must set all of them.
	/// </summary>
	StartLight[] raysColour;
	/// <summary>
	/// Surface the previous ray in this sweep stopped on. When the next ray hits the same surface,
	/// the last pushed source is widened instead of a new one being pushed, so a run of
	/// neighbouring rays yields a single source.
	/// </summary>
	GameObject lookingObj;
	/// <summary>
	/// Connected portal cached at the start of a portal run and reused while later rays hit the
	/// same portal slot.
	/// </summary>
	Transform hitSideA;
	/// <summary>
	/// Side count of the prism being hit, read at the start of a prism run.
	/// </summary>
	int prismVertNumbr;
	float lastTime;
	List<Vector2> corCircleNormDirection = new List<Vector2> ();
	List<GameObject> hitObjectsBuffer = new List<GameObject> ();
	/// <summary>
	/// Degrees between neighbouring rays, 360 divided by the detail value; Rays_300 has the value
	/// 288, giving 1.25 degrees.
	/// </summary>
	float rayConDivisor;
	/// <summary>
	/// Dirty flags: recalculateRayDirections rebuilds the ray table, meshUpdate recasts every light
	/// mesh, and the other three trigger one-off normal, colour and material refreshes in
	/// DrawLightRays.
	/// </summary>
	bool recalculateRayDirections = true;
	bool meshUpdate = true;
	bool circleCastMirroringReset = true;
	bool updateMirrors = true;
	bool incorrectMaterial = true;
	bool hasTwoDCollider;
	bool hasDrawnOnce;
	/// <summary>
	/// The blocking hit chosen for the current ray, read after the hit loop to decide what the ray
	/// stopped on.
	/// </summary>
	RaycastHit2D hitObjectTempHolder = new RaycastHit2D ();
	/// <summary>
	/// Number of trigger hits stored in raysFromLight for the current ray; reset before each ray
	/// and kept below raysFromLightSize.
	/// </summary>
	int iterationObjectItself;
	int raysFromLightSize;
	RaycastHit2D[] raysFromLight = new RaycastHit2D[0];
	int hitObjectCount;
	/// <summary>
	/// Capacity of rayHits; it starts at zero, so the first raycast always grows the buffer.
	/// </summary>
	int OverlapAreaCharSize;
	RaycastHit2D[] rayHits = new RaycastHit2D[0];
	Ray hitRayForMirror = new Ray ();
	#endregion

	//******************************************
	//  Events
	//******************************************

	#region events
	static event onLightStay OnLightStay;
	/// <summary>
	/// Static, so a handler added through AddEvent receives the events of every Light2D; the first
	/// argument says which light raised it.
	/// </summary>
	static event onLightStay OnLightEnter;
	static event onLightStay OnLightExit;
	/// <summary>
	/// currentLightedObjects holds what was lit at the end of the last rebuild, and meshLightObjec
	/// collects what is lit during the current one; DrawLightRays compares the two.
	/// </summary>
	List<LightDataClass> currentLightedObjects = new List<LightDataClass> ();
	List<LightDataClass> meshLightObjec = new List<LightDataClass> ();
	/// <summary>
	/// Identifies one lit object together with the surface the light came through and the object
	/// the light was projected from. Two instances holding the same three references are equal,
	/// which List.Contains and List.Remove rely on when the event lists are compared.
	/// </summary>
	public sealed class LightDataClass
	{
		public GameObject objectInLight;
		public GameObject objectProjectingLight;
		public GameObject colourProjectingLight;

		public LightDataClass (GameObject objectInLight, GameObject objectProjectingLight, GameObject colourProjectingLight)
		{
			this.objectInLight = objectInLight;
			this.objectProjectingLight = objectProjectingLight;
			this.colourProjectingLight = colourProjectingLight;
		}

		/// <summary>
		/// Falls through to the typed overload, so equality is decided by the three GameObject
		/// references, not by instance.
		/// </summary>
		public override bool Equals (object obj)
		{
			if (obj == null) return false;

			LightDataClass objAsPart = obj as LightDataClass;
			if (objAsPart == null) return false;
			else return Equals (objAsPart);
		}

		public bool Equals (LightDataClass other)
		{
			if (other == null) return false;
			return 
				(this.objectInLight == other.objectInLight && this.objectProjectingLight == other.objectProjectingLight && this.colourProjectingLight == other.colourProjectingLight);
		}

		/// <summary>
		/// Sums the three hash codes, which agrees with Equals because equal instances hold the
		/// same references.
		/// </summary>
		public override int GetHashCode ()
		{
			return objectInLight.GetHashCode () + objectProjectingLight.GetHashCode () + colourProjectingLight.GetHashCode ();
		}

		/// <summary>
		/// Checks reference identity and nulls first, so comparing with null never reads the fields
		/// of a missing object.
		/// </summary>
		public static bool operator == (LightDataClass f1, LightDataClass f2)
		{
			if (object.ReferenceEquals (f1, f2)) return true;
			if ((object)f1 == null || (object)f2 == null) return false;

			return 
				(f1.objectInLight == f2.objectInLight && f1.objectProjectingLight == f2.objectProjectingLight && f1.colourProjectingLight == f2.colourProjectingLight);
		}

		public static bool operator != (LightDataClass f1, LightDataClass f2)
		{
			return !(f1 == f2);
		}
	}
	#endregion

	//******************************************
	//  Public Variables
	//******************************************

	#region PublicVariables	
	[SerializeField]
	Light2DType _lightType = Light2DType.Radial;
	/// <summary>
	/// Set or Returns the Enum for Light Type.
	/// Changing this, sets the Mesh to update
	/// </summary>
	public Light2DType LightType{ get {return _lightType;} 	set { _lightType = value; 		meshUpdate = true; }}
	/// <summary>
	/// LightRadius clamps to at least 0.001, so setting 0 stores 0.001.
	/// </summary>
	[SerializeField]
	float _lightRadius = 1;
	/// <summary>
	/// Set or Returns the Radius for this Light in world size;
	/// Changing this, sets the Mesh to update;
	/// </summary>
	public float LightRadius{ get {return _lightRadius;}		set {_lightRadius = Mathf.Clamp(value,0.001f,Mathf.Infinity);	meshUpdate = true;}}
	[SerializeField]
	float _lightConeStart = 0;
	/// <summary>
	/// Set or Returns the Lights Angular Position
	/// This Automatically Rotates the light to this degree relative to its current direction.
	/// Changing this, sets the Mesh to update;
	/// </summary>
	public float LightConeStart{ get { return _lightConeStart;} 	set {_lightConeStart = value; 		recalculateRayDirections = true;	meshUpdate = true;}}
	/// <summary>
	/// LightConeAngle clamps to 0 through 360, so setting 400 stores 360.
	/// </summary>
	[SerializeField]
	float _lightConeAngle = 360;
	/// <summary>
	/// Set or Returns the Lights Angular Width
	/// This is relatively the same size as Unity's SpotlightAngle
	/// Changing this, sets the Mesh to update;
	/// </summary>
	public float LightConeAngle{ get { return _lightConeAngle;} 	set {_lightConeAngle = Mathf.Clamp(value, 0,360); 	recalculateRayDirections = true;	meshUpdate = true;}}
	[SerializeField]
	Color _lightColor = new Color (0.8f,1,1,0);
	/// <summary>
	/// Set or Returns the Lights colour
	/// </summary>
	public Color LightColor{ get {return _lightColor;}		set {_lightColor = value;}}
	/// <summary>
	/// The enum's numeric value, not the number in its name, is the ray count used.
	/// </summary>
	[SerializeField]
	LightDetailLevel lightDetailLevel = LightDetailLevel.Rays_300;
	/// <summary>
	/// Set or Returns the amount of rays this light uses;
	/// Changing this, sets the Mesh to update;
	/// </summary>
	public LightDetailLevel LightDetail{ get {return lightDetailLevel;}		set {lightDetailLevel = value;	updateMirrors = true;		recalculateRayDirections = true;	meshUpdate = true;}}
	[SerializeField]
	Material _lightMaterial = null;
	/// <summary>
	/// Set or Returns the Lights Material
	/// </summary>
	public Material LightMaterial{ get {return _lightMaterial;}		set {_lightMaterial = value; incorrectMaterial = true;}}
	/// <summary>
	/// -1 selects every layer, so by default everything blocks the light.
	/// </summary>
	[SerializeField]
	LayerMask shadowLayer = -1;
	/// <summary>
	/// Set or Returns the LayerMask for what this Light considers Shadow.
	/// Changing this, sets the Mesh to update;
	/// </summary>
	public LayerMask ShadowLayer{ get {return shadowLayer;}		set {shadowLayer = value;	meshUpdate = true;}}
	/// <summary>
	/// Objects on these layers block ordinary light but not light whose colour carries the Absorber
	/// flag.
	/// </summary>
	[SerializeField]
	LayerMask absorberLayer = 0;
	/// <summary>
	/// Set or Returns the LayerMask for what this Light considers an absorber.
	/// </summary>
	public LayerMask AbsorberLayer{ get {return absorberLayer;}		set {absorberLayer = value;}}
	/// <summary>
	/// Objects on these layers are recorded for events whenever a ray reaches them; unless they are
	/// also on a blocking layer, the ray keeps going past them.
	/// </summary>
	[SerializeField]
	LayerMask triggerLayer = -1;
	/// <summary>
	/// Set or Returns the LayerMask for what this Light considers a trigger.
	/// </summary>
	public LayerMask TriggerLayer{ get {return triggerLayer;}		set {triggerLayer = value;}}
	[SerializeField]
	LayerMask mirrorLayer = 0;
	/// <summary>
	/// Set or Returns the LayerMask for what this Light considers a mirror.
	/// </summary>
	public LayerMask MirrorLayer{ get {return mirrorLayer;}		set {mirrorLayer = value;}}
	[SerializeField]
	LayerMask lensLayer = 0;
	/// <summary>
	/// Set or Returns the LayerMask for what this Light considers a lens.
	/// </summary>
	public LayerMask LensLayer{ get {return lensLayer;}		set {lensLayer = value;}}
	[SerializeField]
	LayerMask portalLayer = 0;
	/// <summary>
	/// Set or Returns the LayerMask for what this Light considers a Portal.
	/// </summary>
	public LayerMask PortalLayer{ get {return portalLayer;}		set {portalLayer = value;}}
	[SerializeField]
	LayerMask prismLayer = 0;
	/// <summary>
	/// Set or Returns the LayerMask for what this Light considers a Prism.
	/// </summary>
	public LayerMask PrismLayer{ get {return prismLayer;}		set {prismLayer = value;}}
	[SerializeField]
	bool eventsOn = false;
	/// <summary>
	/// Set or Returns whether this Light will broadcast light messages to illuminated objects.
	/// </summary>
	public bool EnableEvents{ get {return eventsOn;}		set {eventsOn = value;}}
	[SerializeField]
	bool enablelight = true;
	/// <summary>
	/// Set or Returns whether this Light is enabled.
	/// </summary>
	public bool LightEnabled{ get {return enablelight;}		set{ if(value != enablelight){enablelight = value;	}}}
	[SerializeField]
	Vector2 _uvTiling = new Vector2 (1, 1);
	[SerializeField]
	Vector2 _uvOffset = new Vector2 (0, 0);
	[SerializeField]
	Vector3 pivotPoint = Vector3.zero;
	/// <summary>
	/// The pivot getter returns pivotPoint only when the pivot type is not Center; for Center it
	/// always returns zero.
	/// </summary>
	[SerializeField]
	DirectionalLightPivot _directionalLightPivot = DirectionalLightPivot.Center;
	/// <summary>
	/// Set or Returns the Pivot for X and Y Rotations.
	/// </summary>
	public Vector3 DirectionalLightPivotPoint{ get {if(_directionalLightPivot != DirectionalLightPivot.Center){return pivotPoint;}else{return Vector3.zero;}} 	set {pivotPoint = value;}}
	/// <summary>
	/// Set or Returns the Lights Pivot Type
	/// </summary>
	public DirectionalLightPivot DirectionalPivotPointType{ get {return _directionalLightPivot;}		set {_directionalLightPivot = value; 	meshUpdate = true;}}
	/// <summary>
	/// Set or Returns the UVTiling .
	/// </summary>
	public Vector2 UVTiling{ get { return _uvTiling;} 	set {_uvTiling = value; 			meshUpdate = true;}}
	/// <summary>
	/// Set or Returns the UVOffset .
	/// </summary>
	public Vector2 UVOffset{ get { return _uvOffset;}	 	set {_uvOffset = value; 			meshUpdate = true;}}
	[Obsolete("Depreciated. Use 'LightConeAngle' instead.")]
	public float SweepSize{ get { return LightConeAngle;} 	set {LightConeAngle = value;}}
	[Obsolete("Depreciated. Use 'transform.Rotate()' to rotate your light. This value is now calculated automatically via 'LightConeAngle'.")]
	public float SweepStart{ get { return LightConeStart;} 	set {LightConeStart = value;}}
	[Obsolete("Depreciated. Use 'AllowLightsToHide' instead.")]
	public bool allowHideInsideColliders{get{return false;} set{}}
	#endregion

	//******************************************
	//  Static Variables
	//******************************************
	#region Statics	
	public static int TotalLightsRendered{ get { return totalLightsRendered;}}
	/// <summary>
	/// Shared counters reset by every light's Update; because all Updates run before any
	/// LateUpdate, once every light has drawn they hold the current frame's draws and rebuilds.
	/// </summary>
	static int totalLightsRendered = 0;
	public static int TotalLightsUpdated{ get { return totalUpdates;}}
	static int totalUpdates;
	#endregion

	//******************************************
	//  Public Functions
	//******************************************

	#region publicFunctions

	public bool MeshUpdate{ set { meshUpdate = value;}}
	/// <summary>
	/// Inverses the current state of this light, and returns the current state.
	/// </summary>
	public bool ToggleLight(bool undoable = false){
		// Flips the field directly rather than through LightEnabled; the undoable argument is not
		// read.
		enablelight = !enablelight;
		return enablelight;
	}

	/// <summary>
	/// Rotates the light so that it faces the given target.
	/// </summary>
	public void LookAt(GameObject target){
		LookAt(target.transform.position);
	}
	public void LookAt(Transform target){
		LookAt(target.position);
	}
	public void LookAt(Vector3 target){
		// Builds a look rotation from the vector pointing from the target to the light, then
		// applies the fixed correction from Awake.
		lightTransform.rotation = Quaternion.LookRotation(lightTransform.position - target, Vector3.forward) * originalRotation;
	}

	public List<GameObject> getMirrors() {
		List<GameObject> toReturn = new List<GameObject>();
		// Walks only the live part of the stack from the last rebuild. The same object can appear
		// several times: a prism adds one entry per other face, all naming the prism, and a
		// surface hit by two separate ray runs is listed twice.
		for(int i = 0; i < lightColStackPos; i++) {
			if(raysColour[i].isMirror) {
				toReturn.Add(raysColour[i].hitObject);
			}
		}
		return toReturn;
	}
	/// <summary>
	/// Same walk as getMirrors, for lens entries; getPortals and getPrisms below do the same for
	/// their own flags.
	/// </summary>
	public List<GameObject> getLenses() {
		List<GameObject> toReturn = new List<GameObject>();
		for (int i = 0; i < lightColStackPos; i++) {
			if (raysColour[i].isLens) {
				toReturn.Add(raysColour[i].hitObject);
			}
		}
		return toReturn;
	}
	public List<GameObject> getPortals(){
		List<GameObject> toReturn = new List<GameObject>();
		for (int i = 0; i < lightColStackPos; i++) {
			if (raysColour[i].isPortal) {
				toReturn.Add(raysColour[i].hitObject);
			}
		}
		return toReturn;
	}
	public List<GameObject> getPrisms(){
		List<GameObject> toReturn = new List<GameObject>();
		for (int i = 0; i < lightColStackPos; i++) {
			if (raysColour[i].isPrism) {
				toReturn.Add(raysColour[i].hitObject);
			}
		}
		return toReturn;
	}
	#endregion

	//******************************************
	//  Non-Public Functions
	//******************************************

	#region non-public
	void OnDrawGizmosSelected()
	{

	}
	void OnDrawGizmos()
	{
		switch (_lightType) {
		case (Light2DType.Radial):
			// Only the Radial type draws a gizmo icon.
			Gizmos.DrawIcon (lightTransform.position, "Light.png", false);
			break;
		}

	}
	void OnEnable ()
	{
		// Enabling switches the light on and pulls the detail level from GameParameters through
		// the property, which flags the ray table, mirror normals and mesh for rebuilding; the ray
		// spacing is then recomputed from it.
		LightEnabled = true;
		meshUpdate = true;
		LightDetail = GameParameters.instance.lightDetail;
		rayConDivisor = 360f / (int)lightDetailLevel;
		// Starting the radius small lets LateUpdate grow it back out.
		_lightRadius = 0.1f;

		// Meshes from a previous enable are destroyed and the pool emptied, so the pool is
		// refilled on the next draw.
		foreach (LightMesh mirrorMesh in mirrorMeshes) {
			if (mirrorMesh != null) {
				Destroy (mirrorMesh.gameObject);
			}
		}
		mirrorMeshes.Clear ();
	}
	void OnDisable ()
	{
		LightEnabled = false;
		if (eventsOn) {
			// Raises an exit for every object still lit before the list is emptied, so every enter
			// a listener saw gets a matching exit; removing index 0 each time drains the list in
			// order.
			while (currentLightedObjects.Count > 0) {
				if (OnLightExit != null) {
					OnLightExit (this, currentLightedObjects [0]);
				}
				currentLightedObjects.Remove (currentLightedObjects [0]);
			}
		}

		foreach (LightMesh mirrorMesh in mirrorMeshes) {
			if (mirrorMesh != null) {
				Destroy (mirrorMesh.gameObject);
			}
		}
		mirrorMeshes.Clear ();
	}
	void OnDestroy(){
		// Only in play mode; exits are raised the same way as in OnDisable.
		if (Application.isPlaying) {
			if (eventsOn) {
				while (currentLightedObjects.Count > 0) {
					if (OnLightExit != null) {
						OnLightExit (this, currentLightedObjects [0]);
					}
					currentLightedObjects.Remove (currentLightedObjects [0]);
				}
			}
		}
	}
	void Awake ()
	{
		lightTransform = GetComponent<Transform> ();
		// Built once here; LookAt multiplies it after LookRotation.
		originalRotation = Quaternion.FromToRotation (Vector3.forward, Vector3.right) * Quaternion.Euler(-90, 0, 0);
		// Resets the shared counters, which affects the statistics of every light.
		totalLightsRendered = 0;
		totalUpdates = 0;
		previousWall = 0;
	}



	Quaternion previousLightRotation = Quaternion.identity;

	void Update ()
	{
		totalLightsRendered = 0;
		totalUpdates = 0;

		// Keeps the detail level in step with GameParameters; assigning the field rather than
		// LightDetail rebuilds the ray table here but does not itself flag the meshes.
		if (GameParameters.instance.lightDetail != lightDetailLevel) {
			lightDetailLevel = GameParameters.instance.lightDetail;
			rayConDivisor = 360f / (int)lightDetailLevel;
			CalculateConeRaycastDirections ();
		}
	}
	public void AnimateRadius(){
		_lightRadius = 100;
		meshUpdate = true;
	}
	void LateUpdate ()
	{
		if (Application.isPlaying) {
			// In play mode only the light whose turn it is this frame or the one being dragged is
			// updated and drawn; every other light returns here.
			if (gameObject != LevelManager.instance.GetCurrentLight ()) {
				if (gameObject != DragManager.instance.GetActiveGameObject ()) {
					return;
				}
			}

			// Animate the radius growing out to full size.
			if (lastTime == 0) {
				lastTime = Time.realtimeSinceStartup;
			}
			// Grows the radius by 15 world units per real second until it reaches 100; from 0.1
			// that takes about 6.7 seconds. realtimeSinceStartup ignores the time scale, so the
			// growth continues while the game is paused.
			if (_lightRadius < 100) {
				_lightRadius += 15 * (Time.realtimeSinceStartup-lastTime);
				lastTime = Time.realtimeSinceStartup;
				meshUpdate = true;
			}

			// Must run before the checks below so the collider count and buffer describe this
			// frame.
			OptomiseGame ();

			if (allCollidersInScene._2dColliderCount > 0) {
				hasTwoDCollider = true;
					
				// When colliders are near, any rotation, or a change in squared distance from the
				// world origin, counts as movement and forces a rebuild.
				float dis1 = Vector3.SqrMagnitude (lightTransform.position);
					
				if (((Quaternion.Angle (lightTransform.rotation, previousLightRotation))) != 0 || dis1 != previousLightDis) {
						
					previousLightDis = dis1;
					previousLightRotation = lightTransform.rotation;
						
					meshUpdate = true;
				}
			}
				
			// A collider entering or leaving the query box changes the count and forces a rebuild.
			if (previousWall != allCollidersInScene._2dColliderCount) {
				meshUpdate = true;
			}
			previousWall = allCollidersInScene._2dColliderCount;

				
			if (allCollidersInScene._2dColliderCount > 0) {
					
				// Each collider's transform is packed into one float: the sum of the squared
				// lengths of its position, its Euler angles and its x-y scale. Position (1,2,0),
				// angles (0,0,90) and scale (1,1,1) give 5 + 8100 + 2 = 8107; any change in that
				// sum forces a rebuild.
				for (int i = 0; i < allCollidersInScene._2dColliderCount; i++) {
					//First convert the wall to a single number using square magnitude to speed it up.
					float casted2DtoFloat = Vector3.SqrMagnitude (allCollidersInScene._2DColliders [i].transform.position) + Vector3.SqrMagnitude (allCollidersInScene._2DColliders [i].transform.eulerAngles) + Vector2.SqrMagnitude(allCollidersInScene._2DColliders [i].transform.localScale);
						
						
					if (past2dCols [i] != casted2DtoFloat) {
						past2dCols [i] = casted2DtoFloat;
						meshUpdate = true;
					}
				}
			}
				
			// Deactivating every pooled mesh frees them all for PrepareLightMesh, which only
			// reuses inactive ones; a mesh that is not drawn again stays hidden.
			if (meshUpdate) {
				foreach (LightMesh mirrorMesh in mirrorMeshes) {
					mirrorMesh.gameObject.SetActive (false);
				}
			}
			if (Application.isPlaying) {
				// A static light draws on every frame before the fifth and never afterwards.
				if (IsStatic) {
					if (Time.frameCount >= 5) {
					} else {
						DrawLightRays ();
					}
				} else {
					DrawLightRays ();
				}

			}
		}
	}
	/// <summary>
	/// Grows the light stack when it is full.
	/// </summary>
	void allocateLightStackSpace ()
	{
		// Returns at once while a free slot remains; otherwise doubles the capacity, starting at 8
		// (8, 16, 32 ...), copies the existing entries and fills the new slots with fresh
		// StartLight objects that later pushes can reuse.
		if (lightColStackPos < lightColSize) {
			return;
		}
		int size = (lightColSize == 0) ? 8 : lightColSize * 2;
		
		StartLight[] newArr = new StartLight[size];
		
		for (int i = 0; i < lightColSize; i++) {
			newArr [i] = raysColour [i];
		}
		
		for (int i = lightColSize; i < size; i++) {
			newArr [i] = new StartLight ();
		}
		
		lightColSize = size;
		raysColour = newArr;
	}
	/// <summary>
	/// Grows the array of trigger hits when it is full.
	/// </summary>
	void automaticCalculatedObjectRayArraySize ()
	{
		// Same growth rule as allocateLightStackSpace, for the per-ray trigger hits: a capacity of
		// 0 becomes 8, then doubles whenever the next write index reaches it.
		if (iterationObjectItself < raysFromLightSize) {
			return;
		}
		int size = (raysFromLightSize == 0) ? 8 : raysFromLightSize * 2;

		RaycastHit2D[] newArr = new RaycastHit2D[size];

		for (int i = 0; i < raysFromLightSize; i++) {
			newArr [i] = raysFromLight [i];
		}

		for (int i = raysFromLightSize; i < size; i++) {
			newArr [i] = new RaycastHit2D ();
		}

		raysFromLightSize = size;
		raysFromLight = newArr;
	}
	/// <summary>
	/// We find the objects we want, and store them within the MetaCollider. 
	/// </summary>
	void OptomiseGame ()
	{
		int count;
		// Queries the axis-aligned square of side 2 × radius centred on the light, on every layer
		// the light reacts to.
		count = Physics2D.OverlapAreaNonAlloc (lightTransform.position + new Vector3 (-_lightRadius, _lightRadius, 0), lightTransform.position + new Vector3 (_lightRadius, -_lightRadius, 0), allCollidersInScene._2DColliders, shadowLayer | absorberLayer | triggerLayer | mirrorLayer | lensLayer | portalLayer | prismLayer);
		
		//Resize if the amount found is larger than the array allocation. Continues to resize until it does not need to.
		while (count == allCollidersInScene._2dColliderSize) {
			// A full buffer may have dropped colliders, so the capacity grows by 16 and the query
			// repeats until some room is left; the first call, with capacity 0, always grows to at
			// least 16.
			allCollidersInScene._2dColliderSize += 16;
			allCollidersInScene._2DColliders = new Collider2D[allCollidersInScene._2dColliderSize];
			count = Physics2D.OverlapAreaNonAlloc (lightTransform.position + new Vector3 (-_lightRadius, _lightRadius, 0), lightTransform.position + new Vector3 (_lightRadius, -_lightRadius, 0), allCollidersInScene._2DColliders, shadowLayer | absorberLayer | triggerLayer | mirrorLayer | lensLayer | portalLayer | prismLayer);

		}
		
		allCollidersInScene._2dColliderCount = count;
		
		// Cache the size of the found collider array.
		if (allCollidersInScene._2dColliderCount != previousWall && previousX < allCollidersInScene._2dColliderSize) {
					
			// past2dCols is reallocated, losing its old values, only when the count changed and
			// the buffer has grown past its size at the last allocation, so it keeps pace with the
			// collider buffer that LateUpdate indexes alongside it.
			past2dCols = new float[allCollidersInScene._2dColliderSize];
					
			previousX = allCollidersInScene._2dColliderSize;
		}
	}
	public void DrawLightRays ()
	{
		// Does nothing outside play mode.
		if (!Application.isPlaying) {
			return;
		}

		// The first call is not counted in TotalLightsRendered.
		if (hasDrawnOnce) {
			if (Application.isPlaying) {
				totalLightsRendered++;
			}
		}

		// The ray table is built lazily on first use and again after any change to the cone or the
		// detail level.
		if (corCircleNormDirection.Count < 1 || recalculateRayDirections) {
			//Calculate the correct light rays for your detail level.
			CalculateConeRaycastDirections();
		}

		//We cast the rays for their current values. Then while we iterate through the stack of raycasted rays we recast them
		//for each hit iteration.
		float bufferRadius = 0;

		// Rays are only recast when something set meshUpdate; otherwise the existing meshes, and
		// the last set of lit objects, are kept.
		if (meshUpdate) {


			if (Application.isPlaying && eventsOn) {
				// Cleared only on a rebuild, so between rebuilds the same lit set keeps raising
				// stay events every frame.
				meshLightObjec.Clear ();
			}

			// The animated radius is used for the root light only; it is saved here and restored
			// after the secondary sources are drawn.
			bufferRadius = _lightRadius;
			//Cast the First light.
			switch (_lightType) {
			case (Light2DType.Radial):
				constructedData.hitObject = null;
				constructedData.isLens = false;
				constructedData.isMirror = false;
				constructedData.isPortal = false;
				constructedData.isPrism = false;
				// The root light takes its colour from the GameLight on the same object and always
				// covers the full circle from the light's own position.
				constructedData.outputColour = GetComponent<GameLight>().colour;
				constructedData.hitStart = Vector3.zero;
				constructedData.hitEnd = Vector3.zero;
				constructedData.projectionOrigin = lightTransform.position;
				constructedData.projectionObject = this.gameObject;
				constructedData.iteration = 0;
				_lightConeStart = 0;
				_lightConeAngle = 360;
				drawNewLight (constructedData);
				break;
			}
			// Secondary sources always cast out to 100 units, whatever the current animated
			// radius.
			_lightRadius = 100;
			totalUpdates++;
			
			// For every mirror found iterate through and cast the rays going into/off of it.
			int uv;
			
			// The bound is re-read on every pass, so sources that drawNewLight pushes while this
			// loop runs are drawn in the same rebuild, in the order they were pushed.
			for (uv = 0; uv < lightColStackPos; uv++) {
				
				StartLight light = raysColour [uv];
				// Equal start and end mean a single ray hit the surface; CorrectMirrorOrLens
				// widens that point into a short span, or rejects the source when the ray met the
				// surface at an unusable angle.
				if (light.hitEnd == light.hitStart) {
					if(!CorrectMirrorOrLens(ref light)){
						continue;
					}
				}
				
				if(light.isMirror){
					light.plane.SetNormalAndPosition(light.hitNormal, light.hitStart);
					// Moving the mirror plane 0.05 along its normal leaves the mirror's own
					// surface on the plane's back side, so the reflected rays skip the mirror they
					// leave from.
					light.plane.distance -= 0.05f;
				}
				else if(light.isLens){
					light.plane.SetNormalAndPosition(light.hitNormal, light.hitStart);
				}
				else if(light.isPortal){
					light.plane.SetNormalAndPosition(light.hitNormal, light.hitStart);
				}
				else if(light.isPrism){
					light.plane.SetNormalAndPosition(light.hitNormal, light.hitStart);
				}
				
				//We want to limit the amount of reflections a ray can do so it doesnt infinitely reflect and freeze the game.
				if (light.iteration <= GameParameters.instance.maxReflections) {
					// Sources deeper than GameParameters.instance.maxReflections are logged and
					// skipped instead of drawn.
					drawNewLight (light);
				} else {
					Debug.Log ("Max reflections exceeded");
				}
			}
			
			_lightRadius = bufferRadius;			
		}
		
		if (circleCastMirroringReset) {
			// Runs once after its flag is set; drawNewLight also calls it after every mesh.
			ResetAllCrossLightRenderers ();
		}

		if (updateMirrors) {
			ResizeMirrorCircles ();
		}

		//If the material has been broken by a scene change, then reset it.
		if (incorrectMaterial) {
			// A missing material is loaded from Resources as RadialLight; the flag is cleared
			// either way, so the load is tried once each time the flag is set.
			if (_lightMaterial == null) {
				_lightMaterial = Resources.Load ("RadialLight") as Material;
			}
			incorrectMaterial = false;
		}

		// Compares this rebuild's lit set with the previous one: entries already present raise
		// stay, new ones are added and raise enter, and entries no longer lit raise exit and are
		// removed.
		if (Application.isPlaying && eventsOn) {
			for(int i = 0; i < meshLightObjec.Count; i++) {
				// Stay is checked before the add, so a newly lit object gets only an enter on its
				// first frame.
				if (currentLightedObjects.Contains (meshLightObjec [i]) && OnLightStay != null) {
					OnLightStay (this, meshLightObjec [i]);
				}
				if (!currentLightedObjects.Contains (meshLightObjec [i])) {
					currentLightedObjects.Add (meshLightObjec [i]);
					if (OnLightEnter != null) {
						OnLightEnter (this, meshLightObjec [i]);
					}
				}
			}
			int j = 0;
			// j advances only when nothing is removed, because a removal shifts the next entry
			// into slot j.
			while (j < currentLightedObjects.Count) {

				if (!meshLightObjec.Contains (currentLightedObjects [j])) {
					if (OnLightExit != null) {
						OnLightExit (this, currentLightedObjects [j]);
					}

					currentLightedObjects.Remove (currentLightedObjects [j]);

				} else {
					j++;
				}
			}
		}

		hasDrawnOnce = true;
	}
	/// <summary>
	/// Picks an inactive light mesh of the right kind, or creates one, and prepares it for drawing.
	/// Returns whether the light is an absorbing light.
	/// </summary>
	bool PrepareLightMesh (StartLight spawner)
	{
		// An absorbing light is one whose colour carries the Absorber flag; it uses the absorber
		// mesh prefab and is not blocked by absorber layers.
		bool isAbsorber = (spawner.outputColour & GameLight.LightColour.Absorber) == GameLight.LightColour.Absorber;
		if (!Application.isPlaying) {
			return isAbsorber;
		}

		LightMesh found = null;
		// Reuses the first inactive pooled mesh of the matching kind; LateUpdate deactivates them
		// all before a rebuild, so each source in a rebuild gets a different mesh.
		foreach (LightMesh lightMesh in mirrorMeshes) {
			if (lightMesh != null) {
				if (!lightMesh.gameObject.activeSelf) {
					if ((lightMesh.type == LightMesh.Type.Absorber) == isAbsorber) {
						found = lightMesh;
						break;
					}
				}
			}
		}
		// With no free mesh of that kind, a new one is instantiated from the GameParameters prefab
		// and added to the pool for good.
		if (found == null) {
			GameObject meshObject;
			if (isAbsorber) {
				meshObject = (GameObject)Instantiate (GameParameters.instance.lightMeshPrefabAbsorber);
			} else {
				meshObject = (GameObject)Instantiate (GameParameters.instance.lightMeshPrefab);
			}
			found = meshObject.GetComponent<LightMesh> ();
			mirrorMeshes.Add (found);
		}

		mirrorMesh = found;
		mirrorMesh.parentCollider = collider2D;
		mirrorMesh.gameObject.SetActive (true);
		if (_lightMaterial != null) {
			mirrorMesh.renderer.sharedMaterial = _lightMaterial;
		}
		mirrorMesh.transform.position = lightTransform.position;
		mirrorMesh._colour = _lightColor;
		mirrorMesh._lightRadius = _lightRadius;
		mirrorMesh._uvTiling = _uvTiling;
		// Clearing the mesh first lets drawNewLight assign a vertex array of a different length
		// without conflicting with the old triangle list.
		mirrorMesh._mesh.Clear ();
		return isAbsorber;
	}
	bool CorrectMirrorOrLens (ref StartLight rayColourStart)
	{
		GameObject objectHit = rayColourStart.hitObject;
		// Only surfaces with an EdgeCollider2D can be widened; anything else rejects the source.
		EdgeCollider2D edges = objectHit.GetComponent<EdgeCollider2D>();
		Vector3 edgeDirection;
		if (edges == null){
			return false;
		}
		// The surface direction comes from the edge collider's first two points in world space.
		edgeDirection = objectHit.transform.TransformPoint (edges.points[0]) - objectHit.transform.TransformPoint (edges.points [1]);
		// Cosine between the surface and the incoming ray: near ±1 when the ray runs along the
		// surface, near 0 when it hits head on.
		var angleBe = Vector3.Dot (edgeDirection.normalized, (rayColourStart.hitStart - rayColourStart.projectionOrigin).normalized);
		
		if (rayColourStart.isMirror) {
			// A mirror rejects rays within about 18 degrees of running along it, a cosine above
			// 0.95.
			if (Mathf.Abs (angleBe) > 0.95f) {
				return false;
			}
		}
		if (rayColourStart.isLens) {
			// Lenses, portals and prisms instead reject rays within about 8.6 degrees of head on,
			// a cosine below 0.15.
			if (Mathf.Abs (angleBe) < 0.15f) {
				return false;
			}
		}
		if(rayColourStart.isPortal){
			if (Mathf.Abs (angleBe) < 0.15f) {
				return false;
			}
		}
		if(rayColourStart.isPrism){
			if (Mathf.Abs (angleBe) < 0.15f) {
				return false;
			}
			// For prisms the widening runs across the hit normal in the 2D plane, scaled to 0.01;
			// every other surface widens along its edge by 5 percent of the edge's length.
			edgeDirection = Vector3.Cross(rayColourStart.hitNormal, rayColourStart.hitObject.transform.forward);
			edgeDirection *= 0.01f;
		}
		else{
			edgeDirection *= 0.05f;
		}
		// Start and end move apart in opposite directions, giving createSpotLightAngle a real span
		// to aim at.
		rayColourStart.hitStart -= edgeDirection;
		rayColourStart.hitEnd += edgeDirection;

		return true;
	}
	/// <summary>
	/// Casts the rays of one source and fills one pooled mesh with the result. For every ray it
	/// finds the nearest blocking hit, records trigger hits for events, and, when the hit is a
	/// mirror, lens, portal or prism, pushes or widens a secondary source on the stack. The root
	/// source builds a fan around the light; a secondary source builds a strip of pairs, each
	/// holding the point where a ray leaves the surface and the point where it stops.
	/// </summary>
	void drawNewLight (StartLight spawner)
	{
		//Get the amount of rays for this light.
		int raysPerMetre = (int)lightDetailLevel;
		
		//Forget the object we reflected from on the previous pass.
		lookingObj = null;
		
		// The root light starts a new rebuild, so the stack is emptied; secondary sources only
		// append to it.
		if (spawner.iteration == 0) {
			lightColStackPos = 0;
		}

		// The blocking mask neww is the shadow layers with the absorber layers unless this light
		// absorbs; with shadow 0b0001 and absorber 0b0100 an ordinary light gets 0b0101.
		bool isAbsorber = PrepareLightMesh (spawner);
				
		// Set the layers up to test. An absorbing light is not stopped by absorbers.
		int neww = (int)ShadowLayer | ((isAbsorber) ? 0 : (int)absorberLayer);

		if (mirrorMesh == null) {
			return;
		}
		Mesh meshHit = mirrorMesh._mesh;
		
		if (meshHit == null) {
			return;
		}
		
		//We create a vector list to deploy our lightray points.
		List<Vector3> vertexDirections = mirrorMesh.verts;
		// The vertex list belongs to the pooled mesh and is cleared for reuse, and the lit-trigger
		// buffer is cleared per source as well.
		vertexDirections.Clear ();

		hitObjectsBuffer.Clear();
		
		//Return if its black light aka NoLight
		if (spawner.outputColour == GameLight.LightColour.None) {
			// Black light draws nothing and lights nothing; its mesh stays active but empty.
			return;
		}
		//Determine our Projection Position. Either from this light, or from a light cached from a reflection.
		if (_lightConeAngle != 0) {
			// Centre vertex of the root fan; projectionOrigin minus the light position is zero for
			// the root.
			if (spawner.hitObject == null) {
				vertexDirections.Add (spawner.projectionOrigin - lightTransform.position);

				recalcSpotAngle ();
			} else {
				// A secondary source narrows the sweep to the cone covering its hit span.
				createSpotLightAngle (spawner);
			}
			
			float sweptAngle = 0;
			
			// raysPerMetre + 1 rays, the first and last at the same angle to close the circle;
			// Rays_300 casts 289.
			for (int ij = 0; ij < raysPerMetre + 1; ij++) {
				
				// Get the correct angle of ray
				float iterAngle = ij * (360f / raysPerMetre);

				// A ray is cast when the cone is the full circle, or when its table angle falls
				// inside the window from recalcSpotAngle, starting one step early. A 21.25 degree
				// cone at 1.25 degrees per ray gives a window of 169.375 to 190.625, so the rays
				// at 168.75 through 190 are cast, 18 in all.
				bool highCone = _lightConeAngle == 360 || (iterAngle + rayConDivisor >= startAngle && iterAngle < endAngle);
				bool lowCone = _lightConeAngle != 360 && (iterAngle >= endAngle && sweptAngle < _lightConeAngle);
				
				if (highCone || lowCone) {

					bool didHit = false;

					bool hitSomethingCheck = false;

					// Trigger hits are counted afresh for each ray.
					iterationObjectItself = 0;

					if (allCollidersInScene._2DColliders != null && allCollidersInScene._2dColliderCount > 0) {
						// Where to Cast.
						Vector3 _castingPosition = spawner.projectionOrigin;

						// Table directions point opposite their table angle, so the ray at table
						// angle 180 points along the cone start; the rotation aims the window at
						// the span and TransformDirection brings it into world space.
						Vector3 lookDirectionFunct = lightTransform.TransformDirection (Quaternion.Euler (0, 0, _lightConeStart) * (Vector3)corCircleNormDirection [ij]);

						if (spawner.isMirror || spawner.isLens || spawner.isPortal || spawner.isPrism) {
							// For a source behind a surface, the ray starts where it crosses the
							// surface plane, and that point becomes the first vertex of the ray's
							// pair.
							hitRayForMirror.origin = _castingPosition;
							hitRayForMirror.direction = lookDirectionFunct.normalized;

							float enter1 = 0.0f;

							// Start the ray where it leaves the reflecting surface.
							if (spawner.plane.Raycast (hitRayForMirror, out enter1)) {
								_castingPosition = hitRayForMirror.GetPoint (enter1);
							}
							vertexDirections.Add (_castingPosition - lightTransform.position);
						}

						int rayMask = neww | (int)triggerLayer | (int)mirrorLayer | (int)lensLayer | (int)portalLayer | (int)prismLayer;
						int foundCount = Physics2D.RaycastNonAlloc (_castingPosition, lookDirectionFunct, rayHits, _lightRadius, rayMask);

						// Grows the hit buffer by 16 and recasts until it is not full, so no hit
						// along the ray is dropped.
						while (foundCount == OverlapAreaCharSize) {
							OverlapAreaCharSize += 16;
							rayHits = new RaycastHit2D[OverlapAreaCharSize];
							foundCount = Physics2D.RaycastNonAlloc (_castingPosition, lookDirectionFunct, rayHits, _lightRadius, rayMask);
						}
						hitObjectCount = foundCount;
						
						//Iterate through objects to see if we should draw the light or not.
						for (int o = 0; o < hitObjectCount; o++) {
							RaycastHit2D didHitScanner = rayHits [o];

							// Layers that end a ray: the blocking mask plus every surface layer;
							// triggers end it only if they are also on one of these.
							int _usingExCoHappy = neww | mirrorLayer.value | lensLayer.value | portalLayer.value | prismLayer.value;
							
							// A blocking object right at the start stops the ray.
							if (didHitScanner.fraction == 0) {
								// A blocking collider the ray starts inside, at fraction zero,
								// stops it immediately, before the plane test.
								if ((1 << didHitScanner.collider.gameObject.layer & _usingExCoHappy) != 0) {
									hitObjectTempHolder = didHitScanner;
									didHit = true;
									break;
								}
							}
							
							// Ignore anything behind the surface the light was reflected from.
							if (spawner.isMirror || spawner.isLens || spawner.isPortal || spawner.isPrism) {
								// Hits on the back side of the source's plane lie between the
								// virtual origin and the surface and are skipped.
								if (!spawner.plane.GetSide (didHitScanner.point)) {
									continue;
								}
							}
							
							// Trigger hits are stored, growing raysFromLight as needed; the ray
							// continues unless the same object also blocks.
							if ((1 << didHitScanner.collider.gameObject.layer & triggerLayer.value) != 0) {
								automaticCalculatedObjectRayArraySize();
									
								raysFromLight [iterationObjectItself] = didHitScanner;
								iterationObjectItself++;
								hitSomethingCheck = true;
							}
							// The first blocking hit in the loop ends the ray.
							if ((1 << didHitScanner.collider.gameObject.layer & _usingExCoHappy) != 0) {
								hitObjectTempHolder = didHitScanner;
								didHit = true;
								break;
							}
							
						}
						
					}
					
					// Remember the triggers that were lit for the events.
					if (hasTwoDCollider && hitSomethingCheck) {
						// Lit triggers are gathered per source without duplicates; after the sweep
						// they become LightDataClass entries.
						if (Application.isPlaying && eventsOn && hitSomethingCheck) {
							for (int i = 0; i < iterationObjectItself; i++) {
								RaycastHit2D rh = raysFromLight[i];
								if (!hitObjectsBuffer.Contains (rh.transform.gameObject)) {
									hitObjectsBuffer.Add (rh.transform.gameObject);
								}
							}
						}
					}

					if (hasTwoDCollider && didHit) {
						// Which surface layer the blocking hit is on; the chain below tests
						// mirror, then lens, portal and prism, and each only while the source has
						// bounces left.
						bool deth = (1 << hitObjectTempHolder.collider.gameObject.layer & mirrorLayer.value) != 0;
						bool delt = (1 << hitObjectTempHolder.collider.gameObject.layer & lensLayer.value) != 0;
						bool dept = (1 << hitObjectTempHolder.collider.gameObject.layer & portalLayer.value) != 0;
						bool dert = (1 << hitObjectTempHolder.collider.gameObject.layer & prismLayer.value) != 0;
							
						// Mirror.
						if (deth && spawner.iteration < GameParameters.instance.maxReflections) {
							// Reflection needs the source on the mirror's front side and not
							// grazing: the cosine between the mirror's up axis and the direction
							// back to the origin must exceed 10 × Deg2Rad, about 0.1745, which
							// allows up to roughly 80 degrees from the normal.
							Vector3 observerVector = spawner.projectionOrigin - (Vector3)hitObjectTempHolder.point;
							Vector3 worldSpaceNormal = hitObjectTempHolder.collider.transform.TransformDirection (Vector3.up);
									
							// Only reflect off the front of the mirror, and not at a grazing angle.
							bool doIt = (Vector3.Dot (observerVector.normalized, worldSpaceNormal) > (10 * Mathf.Deg2Rad));
							// Same mirror as the previous ray, so the run's source is extended by
							// moving its hitEnd instead of pushing a new one.
							if (hitObjectTempHolder.collider.gameObject == lookingObj && doIt) {
								StartLight createNewPointLightForReflection = raysColour [lightColStackPos - 1];
								createNewPointLightForReflection.hitEnd = hitObjectTempHolder.point;
								raysColour [lightColStackPos - 1] = createNewPointLightForReflection;
							} else if (doIt) {

								// Create the reflected vector.
								Vector3 reflectedVector = new Vector3 (hitObjectTempHolder.point.x, hitObjectTempHolder.point.y) - spawner.projectionOrigin;
								Vector3 oldNormal = hitObjectTempHolder.collider.transform.up;
								// The new origin is the source mirrored across the mirror line.
								// Source (0,2), hit (2,0), normal (0,1): the offset (2,-2)
								// reflects to (2,2), which negated is (-2,-2), so the origin is
								// (0,-2).
								Vector3 fromPointToMirror = -Vector3.Reflect (reflectedVector, oldNormal);

								// The origin's distance from the hit point is capped at
								// GameParameters.instance.MaxProjectionLength, keeping its
								// direction.
								if (fromPointToMirror.magnitude > GameParameters.instance.MaxProjectionLength) {
									fromPointToMirror = fromPointToMirror.normalized * GameParameters.instance.MaxProjectionLength;
								}
										
								// Makes sure raysColour has a free slot at lightColStackPos before
								// that slot is read and filled.
								allocateLightStackSpace ();

								StartLight createNewPointLightForReflection = raysColour [lightColStackPos];
										
								createNewPointLightForReflection.isMirror = true;
								createNewPointLightForReflection.isLens = false;
								createNewPointLightForReflection.isPortal = false;
								createNewPointLightForReflection.isPrism = false;
								createNewPointLightForReflection.outputColour = spawner.outputColour;
								createNewPointLightForReflection.hitObject = hitObjectTempHolder.collider.gameObject;
								createNewPointLightForReflection.hitStart = hitObjectTempHolder.point;
								createNewPointLightForReflection.hitEnd = createNewPointLightForReflection.hitStart;
								createNewPointLightForReflection.hitNormal = hitObjectTempHolder.collider.transform.up;
								createNewPointLightForReflection.projectionOrigin = new Vector3 (hitObjectTempHolder.point.x, hitObjectTempHolder.point.y) + fromPointToMirror;
								createNewPointLightForReflection.projectionObject = spawner.projectionObject;
								createNewPointLightForReflection.iteration = spawner.iteration + 1;
										
								raysColour [lightColStackPos] = createNewPointLightForReflection;

								lightColStackPos++;
								// Remembering the mirror lets the next ray widen this source; a
								// rejected hit clears it so a later hit starts a fresh run.
								lookingObj = hitObjectTempHolder.collider.gameObject;
							}
							else{
								lookingObj = null;
							}
						} else if (delt && spawner.iteration < GameParameters.instance.maxReflections) {                    // or Lens
							// A lens is entered only from its front side, where its up axis faces
							// the source.
							Vector3 observerVector = spawner.projectionOrigin - (Vector3)(hitObjectTempHolder.point);
							Vector3 worldSpaceNormal = hitObjectTempHolder.collider.transform.TransformDirection (Vector3.up);
											
							bool doIt = (Vector3.Dot (observerVector.normalized, worldSpaceNormal) > 0);
							if (hitObjectTempHolder.collider.gameObject == lookingObj && doIt) {
								StartLight createNewPointLightForReflection = raysColour [lightColStackPos - 1];
								// Lens spans sit 0.3 units behind the lens, against its up axis,
								// so the exit light starts past the lens.
								createNewPointLightForReflection.hitEnd = (Vector3)(hitObjectTempHolder.point - (Vector2)hitObjectTempHolder.collider.transform.up * 0.3f);
								raysColour [lightColStackPos - 1] = createNewPointLightForReflection;
							} else if (doIt) {
								// The exit origin sits in front of the lens on its up axis, at the
								// source's distance from the lens centre capped by
								// MaxProjectionLength, so the exit light fans out from the same
								// axis whatever angle the beam came in at.
								Vector3 direction = hitObjectTempHolder.collider.transform.position - spawner.projectionOrigin;
												
								Vector3 invertedNormal = -hitObjectTempHolder.collider.transform.up;
												
								float magnitude = Mathf.Min (direction.magnitude, GameParameters.instance.MaxProjectionLength);
								Vector3 magnitudeCheck = invertedNormal.normalized * magnitude;

								allocateLightStackSpace ();

								StartLight createNewPointLightForReflection = raysColour [lightColStackPos];

								createNewPointLightForReflection.isMirror = false;
								createNewPointLightForReflection.isLens = true;
								createNewPointLightForReflection.isPortal = false;
								createNewPointLightForReflection.isPrism = false;
								createNewPointLightForReflection.hitObject = hitObjectTempHolder.collider.gameObject;
								createNewPointLightForReflection.hitStart = (Vector3)(hitObjectTempHolder.point - (Vector2)hitObjectTempHolder.collider.transform.up * 0.3f);
								createNewPointLightForReflection.hitEnd = createNewPointLightForReflection.hitStart;
								createNewPointLightForReflection.hitNormal = -hitObjectTempHolder.collider.transform.up;
								createNewPointLightForReflection.projectionOrigin = hitObjectTempHolder.collider.transform.position - magnitudeCheck;
								createNewPointLightForReflection.projectionObject = hitObjectTempHolder.collider.gameObject;
								createNewPointLightForReflection.iteration = spawner.iteration + 1;
								// The lens sets the colour of its exit light from
								// Lens.overrideColour, and the lens becomes the projecting object
								// in the event data.
								createNewPointLightForReflection.outputColour = hitObjectTempHolder.collider.GetComponent<Lens> ().overrideColour;
												
								raysColour [lightColStackPos] = createNewPointLightForReflection;
												
								lightColStackPos++;
								lookingObj = hitObjectTempHolder.collider.gameObject;
							}
							else{
								lookingObj = null;
							}
						} else if (dept && spawner.iteration < GameParameters.instance.maxReflections) {                    // or Portal
							// The connected portal is looked up once per run, from the PortalBase
							// on the hit slot's parent.
							if (hitObjectTempHolder.collider.gameObject != lookingObj) {
								PortalBase portal = hitObjectTempHolder.collider.transform.parent.GetComponent<PortalBase>();
								if (portal.connectedPortal == null) {
									Debug.LogError ("Missing Portal Connection! Please Connect your portals together through the inspector!");
									// Without a connection the error is logged and the sweep for
									// this source stops; rays not yet cast are left out of its
									// mesh.
									break;
								}
								hitSideA = portal.connectedPortal.transform;
							}
							Transform hitSide = hitObjectTempHolder.collider.transform.parent;
							Transform hitSlot = hitObjectTempHolder.collider.transform;
							Vector3 exitNormal;
							// The slot tagged SideA exits along the connected portal's up axis,
							// any other slot along its down axis.
							if (hitSlot.tag == "SideA") {
								exitNormal = hitSideA.up;
							} else {
								exitNormal = -hitSideA.up;
							}
							Vector3 direction = (Vector3)hitObjectTempHolder.point - hitSide.position;
							Vector3 directionBack = spawner.projectionOrigin - hitSide.position;
							// Offset that pushes the exit span clear of the other portal: 2.1
							// times the distance from the hit slot to its portal centre.
							float portDistanceAdjust = Vector2.Distance(hitSlot.position, hitSide.position) * 2.1f;
										
							// Angle between the two portals.
							Vector3 crossABRelationship = Vector3.Cross(hitSide.up, hitSideA.up);
							float angleABRelationship = Vector3.Angle(hitSide.up, hitSideA.up);
							// Vector3.Angle is unsigned, so the cross product's z sets the sign,
							// giving the signed turn from this portal to the connected one.
							if (crossABRelationship.z < 0){
								angleABRelationship *= -1;
							}
										
							// Light only passes through a slot from the side its up axis faces.
							bool doX = Vector3.Dot(directionBack, hitSlot.up) > (0);

							if (hitObjectTempHolder.collider.gameObject == lookingObj && doX) {
								// Rotate it to the angle it should be, and move it over to the right position with the added buffer.
								Quaternion whutever = Quaternion.Euler (0, 0, angleABRelationship + 180);
											
								// The hit's offset from this portal's centre is turned by the
								// angle between the portals plus 180 and placed around the
								// connected portal, carrying the entry point over to the exit.
								Vector3 bigData = whutever * direction + hitSideA.position;
											
								StartLight createNewPointLightForReflection = raysColour [lightColStackPos - 1];
								createNewPointLightForReflection.hitEnd = bigData + exitNormal * portDistanceAdjust;
								raysColour [lightColStackPos - 1] = createNewPointLightForReflection;
							} else if (doX) {
								directionBack.Normalize();
								// Rotate it to the angle it should be, and move it over to the right position with the added buffer.
								Quaternion rotaInfo = Quaternion.Euler (0, 0, angleABRelationship);
								Quaternion otherdat = Quaternion.Euler (0, 0, angleABRelationship + 180);
											
								Vector3 startPosB = otherdat * direction + hitSideA.position;
											
								// Calculate the direction
								Vector3 relFoReflec = hitSlot.position - spawner.projectionOrigin;
											
								float magnitude = Mathf.Min (relFoReflec.magnitude, GameParameters.instance.MaxProjectionLength);
								// The exit origin is the connected portal's position minus the
								// turned unit direction back to the source, scaled by the source's
								// distance from the slot capped by MaxProjectionLength.
								Vector3 magnCheck = rotaInfo * directionBack * magnitude;
											
								allocateLightStackSpace ();

								StartLight createNewPointLightForReflection = raysColour [lightColStackPos];
											
								createNewPointLightForReflection.isMirror = false;
								createNewPointLightForReflection.isLens = false;
								createNewPointLightForReflection.isPortal = true;
								createNewPointLightForReflection.isPrism = false;
								createNewPointLightForReflection.hitObject = hitSideA.gameObject;
								createNewPointLightForReflection.hitNormal = exitNormal;
								createNewPointLightForReflection.hitStart = startPosB + exitNormal * portDistanceAdjust;
								createNewPointLightForReflection.hitEnd = createNewPointLightForReflection.hitStart;
								createNewPointLightForReflection.projectionOrigin = hitSideA.position - magnCheck;
								createNewPointLightForReflection.projectionObject = spawner.projectionObject;
								createNewPointLightForReflection.iteration = spawner.iteration + 1;
								createNewPointLightForReflection.outputColour = spawner.outputColour;
											
								raysColour [lightColStackPos] = createNewPointLightForReflection;
											
								lightColStackPos++;
								// The run is keyed on the slot, so later rays through the same
								// slot widen this source.
								lookingObj = hitSlot.gameObject;
							}
							else{
								lookingObj = null;
							}
						} else if (dert && spawner.iteration < GameParameters.instance.maxReflections) {                    // or Prism
							if (hitObjectTempHolder.collider.gameObject != lookingObj) {
								// The side count is read once per run from the PrismBase on the
								// hit's parent.
								prismVertNumbr = hitObjectTempHolder.collider.transform.parent.GetComponent<PrismBase>().PrismSides;
							}
							Transform hitTransform = hitObjectTempHolder.collider.transform.parent;
							Transform hitSlot = hitObjectTempHolder.collider.transform;
							Vector3 relativeHitPosToCenter = (Vector3)hitObjectTempHolder.point - hitTransform.position;
							Vector3 relativeProjToCenter = (spawner.projectionOrigin - hitTransform.position).normalized;
							// Clearance for the exit spans: 2.05 times the distance from the prism
							// centre to the hit slot.
							float portDistanceAdjust = Vector3.Distance(hitTransform.position, hitSlot.position) * 2.05f;
										
							// Interior and exterior angle of a regular polygon, computed in
							// integer arithmetic: 3 sides give 60 and 120, 4 sides give 90 and 90.
							// The exterior angle steps from one face to the next.
							float crossPointToPoint = (180 * (prismVertNumbr - 2)) / prismVertNumbr;
							float angleBToTrigger = 180 - crossPointToPoint;
										
							bool doX = Vector3.Dot(relativeProjToCenter, hitSlot.up) > (0);
										
							// Light enters only from the side the hit face's up axis faces. When
							// the run continues on the same face, the n − 1 sources pushed for it
							// are the last n − 1 stack entries, oldest first, so vert counts up
							// while vertB counts down to pair them.
							if (hitObjectTempHolder.collider.gameObject == lookingObj && doX) {
								// Rotate it to the angle it should be, and move it over to the right position with the added buffer.
								int vert = 1;
								int vertB = prismVertNumbr - 1;
											
								while(vert < prismVertNumbr){
									Quaternion visibleCodeInfo = Quaternion.Euler (0, 0, 180);
									Quaternion otherdatInfo = Quaternion.Euler (0, 0, angleBToTrigger * vert);
												
									Vector3 rotaData = visibleCodeInfo * (otherdatInfo * relativeHitPosToCenter) + hitTransform.position;
												
									StartLight createNewPointLightForReflection = raysColour [lightColStackPos - vertB];
									createNewPointLightForReflection.hitEnd = rotaData + createNewPointLightForReflection.hitNormal * portDistanceAdjust;
									raysColour [lightColStackPos - vertB] = createNewPointLightForReflection;
									vert++;
									vertB--;
								}
							} else if (doX) {
											
								Vector3 relativeProjectionPositionMagnitude = hitSlot.position - spawner.projectionOrigin;
											
								// Rotate it to the angle it should be, and move it over to the right position with the added buffer.
								for(int vert = 1; vert < prismVertNumbr; vert++){
									// A new hit pushes one source for each other face, n − 1 in
									// all: the hit offset is turned by k exterior angles and then
									// 180 degrees about the centre, and the face normal by k
									// exterior angles, so a triangle uses 120 and 240 degrees.
									Quaternion visibleCodeInfo = Quaternion.Euler (0, 0, 180);
									Quaternion rotaInfo = Quaternion.Euler (0, 0, angleBToTrigger * vert);
												
									Vector3 rotaDataS = visibleCodeInfo * (rotaInfo * relativeHitPosToCenter) + hitTransform.position;
												
									Vector3 rotaData = rotaInfo * hitSlot.up;
												
									// Each exit origin is the entry slot's position moved against
									// its turned normal by the capped source distance.
									float magnitude = Mathf.Min (relativeProjectionPositionMagnitude.magnitude, GameParameters.instance.MaxProjectionLength);
									Vector3 magnCheck = rotaData * magnitude;
												
									allocateLightStackSpace ();
												
									StartLight createNewPointLightForReflection = raysColour [lightColStackPos];
												
									createNewPointLightForReflection.isMirror = false;
									createNewPointLightForReflection.isLens = false;
									createNewPointLightForReflection.isPortal = false;
									createNewPointLightForReflection.isPrism = true;
									createNewPointLightForReflection.hitObject = hitTransform.gameObject;
									createNewPointLightForReflection.hitNormal = rotaData;
									createNewPointLightForReflection.hitStart = rotaDataS + createNewPointLightForReflection.hitNormal * portDistanceAdjust;
									createNewPointLightForReflection.hitEnd = createNewPointLightForReflection.hitStart;
									createNewPointLightForReflection.projectionOrigin = hitSlot.position - magnCheck;
									createNewPointLightForReflection.projectionObject = hitTransform.gameObject;
									createNewPointLightForReflection.iteration = spawner.iteration + 1;
									createNewPointLightForReflection.outputColour = spawner.outputColour;
												
									raysColour [lightColStackPos] = createNewPointLightForReflection;
													
									lightColStackPos++;
								}
								// Keyed on the hit face, so neighbouring rays on that face widen
								// all n − 1 sources together.
								lookingObj = hitSlot.gameObject;
							}
							else{
								lookingObj = null;
							}
						}
						else {
							// Any other blocker becomes the remembered object, so a following
							// mirror, lens, portal or prism hit starts a fresh source rather than
							// widening an old one.
							lookingObj = hitObjectTempHolder.collider.gameObject;
						}
						// The stop point is stored in the light's local space at the light's
						// depth, since the mesh is placed at the light's position.
						vertexDirections.Add (lightTransform.InverseTransformPoint (new Vector3 (hitObjectTempHolder.point.x, hitObjectTempHolder.point.y, lightTransform.position.z)));
						
						// Remove the hit point if it is mostly colinear with its neighbours.
						if (vertexDirections.Count > 2 && spawner.iteration == 0) {
							// Root fan: when the last three vertices are nearly colinear the
							// middle one is dropped. The unit steps are compared, and a squared
							// difference of 0.01 or less means a turn of at most about 5.7
							// degrees.
							arrayBufferVertsCollin [0] = vertexDirections [vertexDirections.Count - 3];
							arrayBufferVertsCollin [1] = vertexDirections [vertexDirections.Count - 2];
							arrayBufferVertsCollin [2] = vertexDirections [vertexDirections.Count - 1];
								
							// In this case we eliminate the point that occurs in the middle, the second point.
							if (Vector3.SqrMagnitude ((arrayBufferVertsCollin [0] - arrayBufferVertsCollin [1]).normalized - (arrayBufferVertsCollin [1] - arrayBufferVertsCollin [2]).normalized) <= 0.01f) {
								vertexDirections.RemoveAt (vertexDirections.Count - 2);
							}
								
						} else if (vertexDirections.Count > 5 && spawner.iteration != 0) {
								
							// Strip: vertices alternate start and stop, so the stops sit at Count
							// − 5, − 3 and − 1; when those are nearly colinear the middle pair at
							// Count − 4 and − 3 is removed together, keeping the pairs aligned.
							arrayBufferVertsCollin [0] = vertexDirections [vertexDirections.Count - 5];
							arrayBufferVertsCollin [1] = vertexDirections [vertexDirections.Count - 3];
							arrayBufferVertsCollin [2] = vertexDirections [vertexDirections.Count - 1];
								
							if (Vector3.SqrMagnitude ((arrayBufferVertsCollin [0] - arrayBufferVertsCollin [1]).normalized - (arrayBufferVertsCollin [1] - arrayBufferVertsCollin [2]).normalized) <= 0.01f) {
								vertexDirections.RemoveRange (vertexDirections.Count - 4, 2);
							}
						}
					} else {
						//Just add the max length of the light radius.
						vertexDirections.Add (Quaternion.Euler (0, 0, _lightConeStart) * (Vector3)(corCircleNormDirection [ij] * _lightRadius));
					}
				}
				// sweptAngle counts every step of the table, cast or not; a ray that hits nothing
				// ends at the light radius along its rotated table direction.
				sweptAngle += rayConDivisor;
			}
		}

		// The cone is reset to the full circle so the next source starts from a full sweep, which
		// also makes TriangulateInit close the root fan.
		_lightConeAngle = 360;

		for (int i = 0; i < hitObjectsBuffer.Count; i++) {
			// Each lit trigger is paired with the surface the light came through, null for the
			// root, and with the projecting object; duplicates across sources are skipped by value
			// equality.
			LightDataClass construction = new LightDataClass (hitObjectsBuffer [i], spawner.hitObject, spawner.projectionObject);

			if (!(meshLightObjec.Contains (construction))) {
				meshLightObjec.Add (construction);
			}
		}
		//Set the mesh tri's, normals and colours.
		meshHit.vertices = vertexDirections.ToArray ();
		// Vertices are assigned before triangles, because the triangle indices must refer to
		// vertices that already exist.
		mirrorMesh.verts = vertexDirections;

		// Root sources become a fan, secondary sources a strip.
		if (spawner.iteration == 0) {
			TriangulateInit ();
		} else {
			TriangulateReflect ();
		}
		ResetAllCrossLightRenderers ();

		mirrorMesh.UpdateColors (spawner.outputColour);

		// Normals are regenerated only when their count no longer matches the vertices.
		if (mirrorMesh.normals.Count != vertexDirections.Count) {
			mirrorMesh.UpdateNormals ();
		}
		meshHit.colors32 = mirrorMesh.colors.ToArray ();
		
		meshHit.normals = mirrorMesh.normals.ToArray ();
		
		//Recalculate the bounds of the mesh, so that Unity doesnt cull it.
		meshHit.RecalculateBounds ();
		
		// In play mode the filter's own mesh instance is assigned; in edit mode the shared mesh.
		if (!Application.isPlaying) {
			mirrorMesh._filter.sharedMesh = meshHit;
		} else {
			mirrorMesh._filter.mesh = meshHit;
		}


		if (mirrorMesh.type == LightMesh.Type.Absorber) {
			// Absorber meshes copy the uploaded outline into their collider.
			mirrorMesh.UpdateColliders();
		}

		// Cleared after every source; DrawLightRays has already decided to rebuild, so the rest of
		// the stack is still drawn.
		meshUpdate = false;
		// Tells BlendController that the light meshes changed.
		BlendController.instance.requiresRender = true;
	}

	//Create the ray directions around the light for the current detail level.
	void CalculateConeRaycastDirections ()
	{
		float previousRotationX = 0;
		float previousRotationY = 0;
		Vector3 originalRotDirection = Vector3.zero;
		// Builds temp + 1 unit directions, one per table angle, by projecting onto a unit square
		// and normalising. For 30 degrees the right edge gives (1, tan 30) = (1, 0.577),
		// normalised to (0.866, 0.5) and negated to (-0.866, -0.5), so each entry points at its
		// table angle plus 180.
		int temp = (int)lightDetailLevel;
		
		corCircleNormDirection.Clear ();


		for (int i = 0; i < temp + 1; i++) {
			float iterAngle = i * (360f / temp);

			Vector2 trig2 = new Vector2 (Mathf.Sin (iterAngle * Mathf.Deg2Rad) / Mathf.Cos (iterAngle * Mathf.Deg2Rad),Mathf.Cos ((iterAngle) * Mathf.Deg2Rad) / Mathf.Sin ((iterAngle) * Mathf.Deg2Rad));
			
			// Each quadrant pins one coordinate to ±1 and derives the other from tan or cot,
			// whichever stays finite there: at 90 degrees y = 1 and x = 0.
			if (iterAngle >= 315 || iterAngle <= 45) {
				previousRotationX = 1;
				previousRotationY = previousRotationX * trig2.x;
			}
			if (iterAngle > 45 && iterAngle < 135) {
				previousRotationY = 1;
				previousRotationX = previousRotationY * trig2.y;
			}
			if (iterAngle >= 135 && iterAngle <= 225) {
				previousRotationX = -1;
				previousRotationY = previousRotationX * trig2.x;
			}
			if (iterAngle > 225 && iterAngle < 315) {
				previousRotationY = -1;
				previousRotationX = previousRotationY * trig2.y;
			}
			
			originalRotDirection = new Vector3(previousRotationX, previousRotationY, 0);
			
			corCircleNormDirection.Add(-originalRotDirection.normalized);
		}
		
		recalculateRayDirections = false;
	}
	void createSpotLightAngle(StartLight spawner){
		// The cone covers the angle the hit span subtends at the origin, plus one ray step, and is
		// aimed at the span's midpoint; a span subtending 20 degrees at 1.25 degrees per ray gives
		// a 21.25 degree cone.
		Vector3 point1 = spawner.hitStart - spawner.projectionOrigin;
		Vector3 point2 = spawner.hitEnd - spawner.projectionOrigin;
		Vector3 point3 = spawner.hitEnd - spawner.hitStart;
		point3 *= 0.5f;
		Vector3 point4 = point3 + spawner.hitStart - spawner.projectionOrigin;

		// The cone spans from the start to the end of the hit, and points at its middle.
		_lightConeAngle = Vector3.Angle (point1, point2);

		_lightConeAngle += rayConDivisor;
		_lightConeStart = Vector3.Angle (Vector3.right, point4);
		//We also need to know the direction, i.e Left-handed or Right-handed.
		if (Vector3.Dot (Vector3.up, point4.normalized) < 0) {
			// Vector3.Angle is unsigned, so a midpoint below the x axis is mapped onto 180 through
			// 360.
			_lightConeStart = 360 - _lightConeStart;
		}

		recalcSpotAngle ();
	}
	void recalcSpotAngle(){
		startAngle = 0;
		endAngle = 360;
		
		if (_lightConeAngle != 360) {
			// The window is centred on table angle 180: a 90 degree cone gives 135 to 225.
			startAngle = ((360 - (_lightConeAngle)) * 0.5f);
			endAngle = (180 + (_lightConeAngle) * 0.5f);
		}
	}
	void TriangulateInit ()
	{
		List<int> buildTri = mirrorMesh.tris;
		List<Vector3> hitDirects = mirrorMesh.verts;
		Mesh mesh = mirrorMesh._mesh;
		buildTri.Clear ();
		// Fan from vertex 0, one triangle (0, i + 1, i) per neighbour pair. Five vertices give
		// (0,1,0), (0,2,1), (0,3,2), (0,4,3), then the closing (0,1,4).
		for (int i = 0; i < mesh.vertexCount - 1; i++) {
			buildTri.Add (0);
			buildTri.Add (i + 1);
			buildTri.Add (i);
		}
		if (_lightConeAngle == 360) {
			buildTri.Add (0);
			buildTri.Add (1);
			buildTri.Add (hitDirects.Count - 1);
		}
		mesh.triangles = buildTri.ToArray ();
	}
	void TriangulateReflect ()
	{
		List<int> buildTri = mirrorMesh.tris;
		Mesh mesh = mirrorMesh._mesh;
		
		buildTri.Clear ();
		// Strip of quads from consecutive start/stop pairs, two triangles each. Six vertices give
		// (0,2,1), (2,3,1), (2,4,3), (4,5,3).
		for (int i = 0; i < mesh.vertexCount - 3; i+=2) {
			buildTri.Add (0 + i);
			buildTri.Add (2 + i);
			buildTri.Add (1 + i);

			buildTri.Add (2 + i);
			buildTri.Add (3 + i);
			buildTri.Add (1 + i);
		}
		
		mesh.triangles = buildTri.ToArray ();
	}
	void ResizeMirrorCircles ()
	{
		foreach (LightMesh mirrorMesh in mirrorMeshes) {
			// Only active meshes, the ones drawn in this rebuild, refresh their normals.
			if (mirrorMesh.gameObject.activeSelf) {
				mirrorMesh.UpdateNormals();
			}
		}
		updateMirrors = false;
	}
	void ResetAllCrossLightRenderers ()
	{
		foreach (LightMesh mirrorMesh in mirrorMeshes) {
			// Only active meshes reset their UVs; clearing the flag stops DrawLightRays calling
			// this again until the flag is set.
			if (mirrorMesh.gameObject.activeSelf) {
				mirrorMesh.UpdateUVs();
			}
		}
		circleCastMirroringReset = false;
	}
	#endregion

	public static Light2D Create(Vector3 Position, Color lightcolor, float intensity = 1f, int rays = 360, LightDetailLevel detail = LightDetailLevel.Rays_500, bool _enableCallbacks = false, Light2DType light2DType = Light2DType.Radial){
		// Uses the RadialLight material from Resources.
		return Create(Position, (Material)Resources.Load("RadialLight"), lightcolor, intensity, rays, detail, _enableCallbacks, light2DType);
	}
	public static Light2D Create(Vector3 Position, Material lightMat, Color lightcolor, float intensity = 1f, int rays = 360, LightDetailLevel detail = LightDetailLevel.Rays_500, bool _enableCallbacks = false, Light2DType light2DType = Light2DType.Radial){
		GameObject Light = new GameObject ("New 2D-" + light2DType.ToString ());
		Light.transform.position = Position;
		// AddComponent has already run Awake and OnEnable, so the values set below replace
		// OnEnable's defaults, the radius included.
		Light2D light2D = Light.AddComponent<Light2D>();
		light2D.LightMaterial = lightMat;
		light2D.LightColor = lightcolor;
		light2D.LightDetail = detail;
		// intensity becomes the radius and rays the cone angle, each clamped by its property;
		// shadow and trigger layers are set to every layer.
		light2D.LightRadius = intensity;
		light2D.LightConeAngle = rays;
		light2D.ShadowLayer = -1;
		light2D.TriggerLayer = -1;
		light2D.EnableEvents = _enableCallbacks;
		light2D.LightType = light2DType;
		return light2D;
	}
	#region statics Events

	/// <summary>
	/// Subscriptions are static, so they hear every light and last until removed with removeEvent
	/// using the same delegate.
	/// </summary>
	public static void AddEvent(eventStayExit eType, onLightStay Forwarder){
		switch (eType) {
		case (eventStayExit.onEnter):
			OnLightEnter += Forwarder;
			break;
		case (eventStayExit.OnStay):
			OnLightStay += Forwarder;
			break;
		case (eventStayExit.OnExit):
			OnLightExit += Forwarder;
			break;
		}
	}
	/// <summary>
	/// Removing a delegate that was never added leaves the event unchanged.
	/// </summary>
	public static void removeEvent(eventStayExit eType, onLightStay Forwarder){
		switch (eType) {
		case (eventStayExit.onEnter):
			OnLightEnter -= Forwarder;
			break;
		case (eventStayExit.OnStay):
			OnLightStay -= Forwarder;
			break;
		case (eventStayExit.OnExit):
			OnLightExit -= Forwarder;
			break;
		}
	}
	#endregion

	//******************************************
	// Independent Nested Classes
	//******************************************

	public delegate void onLightStay (Light2D light, Light2D.LightDataClass data);

	public enum DirectionalLightPivot
	{
		Center,
		End,
		Custom,
	}

	public enum LightDetailLevel
	{
		/// <summary>
		/// The value is the number of rays swept over the full circle and sets rayConDivisor.
		/// </summary>
		Rays_50 = 48,
		Rays_100 = 96,
		Rays_200 = 192,
		Rays_300 = 288,
		Rays_400 = 384,
		Rays_500 = 480,
		Rays_600 = 576,
		Rays_700 = 672,
		Rays_800 = 816,
		Rays_900 = 912,
		Rays_1000 = 1008,
		Rays_2000 = 2016,
		Rays_3000 = 3024,
		Rays_4000 = 4032,
		Rays_5000 = 5040,
	}

	public enum Light2DType
	{
		/// <summary>
		/// The only type; the draw and gizmo switches handle no other.
		/// </summary>
		Radial,
	}
}
public enum eventStayExit
{
	/// <summary>
	/// Chooses which static event AddEvent and removeEvent change.
	/// </summary>
	onEnter,
	OnStay,
	OnExit,
};
