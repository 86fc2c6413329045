using UnityEngine;

/**
 * A base class that allows for creation of debug displays that update at a set interval
 */
public abstract class BaseDebugDisplay : MonoBehaviour {
	public float updateInterval = 0.5F;
	public Font  font;
	protected UILabel _label;

	private float Interval;

	/**
	 * Sub classes are expected to define this to update/render the label
	 */
	protected abstract void Display();

	/**
	 * Must return the widest string this display will have
	 */
	public abstract string GetWidestDisplayString();

	void Start() {
		if (!_label) {
			UICamera cam = UICamera.FindCameraForLayer(LayerMask.NameToLayer("NGUI"));
			_label = NGUITools.AddChild<UILabel>(cam.gameObject);
			_label.transform.localPosition = new Vector3(-1100, 700, 0);
			_label.depth                   = 0;
			_label.pivot                   = UIWidget.Pivot.TopLeft;
			_label.effectStyle             = UILabel.Effect.Shadow;
			_label.effectColor             = Color.black;
			_label.effectDistance          = new Vector2(2, 2);
			_label.trueTypeFont            = font;
			_label.fontSize                = 32;
			_label.depth                   = 5;
			_label.overflowMethod          = UILabel.Overflow.ResizeFreely;
			_label.MakePixelPerfect();
		}

		Interval = updateInterval;
	}

	void OnEnable() {
		if (_label != null) {
			_label.gameObject.SetActive(true);
		}
	}

	void OnDisable() {
		if (_label != null) {
			_label.gameObject.SetActive(false);
		}
	}

	/**
	 * Re-renders the label when sufficient time has passed
	 */
	void Update() {
		Interval -= Time.deltaTime;
		if (Interval <= 0.0F) {
			Display();
			Interval = updateInterval;
		}
	}
}
