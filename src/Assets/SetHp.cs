using UnityEngine;

/// <summary>
/// Enemy health. Death only sets the Animator's Die flag; respawn and the refill to maxHP happen in
/// the controllers.
/// </summary>
public class SetHp : MonoBehaviour {
    public float maxHP; // mau toi da
    public float maxMP; // ma toi da
	// Use this for initialization
	void Start () {
        hp = maxHP;
        mp = maxMP;
        myAnim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private float hp; // Gia tri mau hien tai
    private float mp; // Gia tri ma hien tai
    public float Hp
    {
        get { return hp; }
        set { hp = value; }
    }

    public float MaxHp
    {
        get { return maxHP; }
        set { maxHP = value; }
    }

    public float Mp
    {
        get { return mp; }
        set { mp = value; }
    }

    public float MaxMp
    {
        get { return maxMP; }
        set { maxMP = value; }
    }
    public void AddDame(float dame) // tru mau
    {
        hp = hp - dame;
        // Hits while already dead keep lowering hp below zero and set Die again.
        if(hp<=0)
        {
            Die();
        }
    }

    private Animator myAnim;
    public void Die()
    {
        myAnim.SetBool("Die", true);
    }
}
