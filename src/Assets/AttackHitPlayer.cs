/*
 * Damage dealer for the player's shots: each trigger or collision with an object tagged "Finish"
 * spawns the effect and subtracts dame through that object's SetHp, which sets "Die" at zero HP.
 * This script does not destroy its own object after a hit.
 */
using UnityEngine;

public class AttackHitPlayer : MonoBehaviour {
    public float dame;
    private PlayerController myPC;
    public GameObject effect;
	// Use this for initialization
	void Awake () {
        myPC = GetComponentInParent<PlayerController>();
    }
    
    // Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Finish")
        {
            Instantiate(effect, transform.position, Quaternion.identity);
           
            other.gameObject.GetComponent<SetHp>().AddDame(dame);
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Finish"))
        {
            Instantiate(effect, transform.position, Quaternion.identity);
            col.gameObject.GetComponent<SetHp>().AddDame(dame);
        }
    }

}
