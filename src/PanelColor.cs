/*
 * Gives a panel image a random colour from colors at Start and keeps its hint text hidden until
 * ShowHint enables it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelColor : MonoBehaviour {

	public GameObject textHint;

	public Color[] colors;

	private Image image;

	public void ShowHint(){
		textHint.GetComponent<Text>().enabled = true;
		Debug.Log("aaa");
	}

	public void SetText(string str){
		textHint.GetComponent<Text>().text = str;
	}

	void Start () {
		this.image = GetComponent<Image>();
		// The integer Random.Range excludes the upper bound, so every index it returns is valid,
		// but colors must hold at least one entry.
		int rand = Random.Range(0,colors.Length);
		this.image.color = colors[rand];

		textHint.GetComponent<Text>().enabled = false;
	}

	void Update () {
	}
}
