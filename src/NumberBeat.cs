/*
 * Each time it is enabled, it reads the UILabel's number as a target and counts the label up from
 * 0 at target per second, reaching it in about one second, then shows the exact target.
 * float.Parse throws on non-numeric text.
 */
using UnityEngine;

public class NumberBeat : MonoBehaviour {

	private float number;

	private float BeatNumber;

	private float speedBeat;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
		BeatNumber = 0;
        number = float.Parse(GetComponent<UILabel>().text);
		speedBeat = number;
	}
	
	// Update is called once per frame
	void Update () {
	
		if( BeatNumber < number)
		{
			BeatNumber += speedBeat * Time.deltaTime;
			GetComponent<UILabel>().text = "" + System.Math.Round(BeatNumber);
		}else{
			GetComponent<UILabel>().text = "" + number;
		}
	}
}
