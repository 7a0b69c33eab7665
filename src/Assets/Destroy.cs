using UnityEngine;

public class Destroy : MonoBehaviour {
    public float aLiveTime;
	// Use this for initialization
	void Start () {
        // Removes this object aLiveTime seconds after it spawns.
        Destroy(this.gameObject, aLiveTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
