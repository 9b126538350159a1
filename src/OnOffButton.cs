/*
 * Two-state toggle display: setting currentState shows the matching child, then sets the label to
 * the localized ON or OFF text in a color given as six hex digits.
 */
using UnityEngine;

public class OnOffButton : MonoBehaviour {

	public bool currentState {
		get { return _state; }
		set {
			_state = value;
			NGUITools.SetActive (stateOn.gameObject, value == true);
			NGUITools.SetActive (stateOff.gameObject, value == false);
			if (value) {
				setLabel("ON", "ffffff");
			} else{
				setLabel("OFF", "00BEB2");
			}
		}
	}

	private bool _state;	
	public Transform stateOn;
	public Transform stateOff;
	public UILabel label;
	// Use this for initialization
	void Start () {
	
	}

	void Awake (){
	}
		
	// Update is called once per frame
	void Update () {
	
	}

	private void setLabel(string key, string hex){
		label.color = HexToColor (hex);
		label.text = Branono.ServiceLocator.Instance.Localization.Get(key);
	}

	/// <summary>
	/// Reads three two-digit hex pairs as red, green and blue with full alpha, so FF8000 gives 255,
	/// 128, 0; the string needs six digits and no leading #.
	/// </summary>
	private Color HexToColor (string hex) {
		byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
		return new Color32(r,g,b, 255);
	}
}
