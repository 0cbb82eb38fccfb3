/*
 * Drives the master volume from a slider whose value is saved in the _VolumeSliderVal pref and
 * shown by moving a thumb object.
 */
using UnityEngine;
[System.Serializable]
public class volumeSlider : MonoBehaviour {
	public float sliderValue = 0.5f;
	public float sliderWidth = 25;
	public GameObject sliderThumb;
	public virtual void Start() {
		if (PlayerPrefs.HasKey("_VolumeSliderVal")) {
			sliderValue = PlayerPrefs.GetFloat("_VolumeSliderVal");
		} else {
			sliderValue = AudioListener.volume;
			PlayerPrefs.SetFloat("_VolumeSliderVal", sliderValue);
		}
	}
	public virtual void Update() {
		float tempVal = sliderValue;
		var onVolumePage = guiPagesManager.use.mainmenuPage == 1;
		if (onVolumePage) {
			// With t = deltaTime this yields v + 2·axis·deltaTime, so full input sweeps 0 to 1 in
			// half a second; input only counts on menu page 1.
			sliderValue = Mathf.Lerp(sliderValue, sliderValue + (Input.GetAxis("Horizontal") * 2), 1 * Time.deltaTime);
		}
		var aboveMin = sliderValue >= 0;
		if (!(aboveMin)) {
			sliderValue = 0;
		}
		var belowMax = sliderValue <= 1;
		if (!(belowMax)) {
			sliderValue = 1;
		}
		// With width 25, values of 0, 0.5 and 1 put the thumb at -12.5, 0 and 12.5.
		float thumbX = ((sliderValue * sliderWidth) - (sliderWidth / 2));
		Vector3 thumbPos = sliderThumb.transform.localPosition;
		thumbPos.x = thumbX;
		sliderThumb.transform.localPosition = thumbPos;
		AudioListener.volume = sliderValue;
		var valueChanged = tempVal != sliderValue;
		if (valueChanged) {
			PlayerPrefs.SetFloat("_VolumeSliderVal", sliderValue);
		}
	}
	public virtual void Main() {
	}
}
