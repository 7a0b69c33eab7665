/*
 * When an object tagged "Player" enters the trigger, the "Mo" flag is set, cua1 is hidden, cua2
 * shown and map2 activated, which CameraFollow watches to widen its bounds; Start sets the
 * opposite visibility.
 */
using UnityEngine;

public class RuongBau : MonoBehaviour {
    public GameObject cua1;
    public GameObject cua2;
    public GameObject map2;
	// Use this for initialization
    private Animator myAnim;
	void Start () {
        cua1.SetActive(true);
        cua2.SetActive(false);
        myAnim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag =="Player")
        {
            myAnim.SetBool("Mo",true);
            cua1.SetActive(false);
            cua2.SetActive(true);
            map2.SetActive(true);
        }
    }
}
