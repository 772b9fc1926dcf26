using UnityEngine;

public class Bau : MonoBehaviour {

	/// <summary>
	/// Open flag for the chest. Nothing in this class reads it.
	/// </summary>
	public bool active = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
