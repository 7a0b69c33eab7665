/*
 * Damage dealer for shots aimed at the player: on touching an object tagged "Player" it spawns the
 * effect prefab and subtracts dame through that object's SetHPPlayer, which sets "Die" once HP
 * reaches zero.
 */
using UnityEngine;

public class AttackHit : MonoBehaviour {
    public float dame;
    private BootController myBoot;
    public GameObject effect;
	// Use this for initialization
	void Awake () {
        myBoot = GetComponentInParent<BootController>();
    }
    
    // Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Instantiate(effect, transform.position, Quaternion.identity);
            // Unity carries out Destroy at the end of the frame, so the damage call below still
            // runs.
            Destroy(this.gameObject);
            other.gameObject.GetComponent<SetHPPlayer>().AddDame(dame);
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            Instantiate(effect, transform.position, Quaternion.identity);
            col.gameObject.GetComponent<SetHPPlayer>().AddDame(dame);
        }
    }

}
