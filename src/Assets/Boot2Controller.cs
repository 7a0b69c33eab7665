/*
 * Patrolling shooter that stays idle until the player first touches it; that touch sets tinhDay
 * and the "Tinh" animator flag, and later touches fire a projectile on a one-second cooldown.
 * Update runs a two-second appear delay, then a ten-second death countdown driven by the "Die"
 * flag that SetHp sets, then the cooldown, patrol and attack-pose timeout. Respawn restores
 * position from toaDo, HP from SetHp.maxHP and the idle state.
 */
using UnityEngine;

public class Boot2Controller : MonoBehaviour
{
    public float speed;
    private float appear; // Xuat hien
    private bool faceRight; // Huong nhan vat
    private Rigidbody2D myBody;
    private Animator myAnim;
    private float m_timeSkill;
    private float timeSkill = 1f;// Thoi gian dung chieu
    public float[] toaDo = new float[3]; // Toa do khoi tao
    public float maxX; // Diem dung
    private bool attack;
    public GameObject gun;//vi tri cua sung
    public GameObject dan;
    private float hoiSinh = 10;
    private bool tinhDay; 
    void Start()
    {
        faceRight = true;
        attack = false;
        appear = 2f;
        tinhDay = false;
        transform.position = new Vector3(toaDo[0], toaDo[1], toaDo[2]);
        myBody = GetComponent<Rigidbody2D>();
        myAnim = GetComponent<Animator>();

    }

    void Update()
    {
        if (appear > 0)
        {
            appear -= Time.deltaTime;
            return;
        }
        if (myAnim.GetBool("Die")) // neu la Die==>Tro ve vi tri ban dau
        {
            if (hoiSinh > 0)
            {
                hoiSinh -= Time.deltaTime;
                // Between 2 and 2.5 seconds into the 10-second countdown the sprite and physics
                // body are switched off, so the object stays hidden and untouchable until respawn.
                if(hoiSinh <8 && hoiSinh >7.5)
                {
                    GetComponent<SpriteRenderer>().enabled = myBody.simulated = false;
                }
                
                return;
            }
            else
            {
                hoiSinh = 10;
                myAnim.SetBool("Die", false);
                GetComponent<SpriteRenderer>().enabled = myBody.simulated = true;

                faceRight = true;
                attack = false;
                appear = 2f;
                tinhDay = false;
                myAnim.SetBool("Tinh", false);
                // Execution continues after this reset; tinhDay is now false, so the check below
                // returns and the object waits for a new player touch.
                transform.position = new Vector3(toaDo[0], toaDo[1], toaDo[2]);
                SetHp myHp = GetComponent<SetHp>();
                myHp.Hp = myHp.maxHP;

            }
        }
        if (!tinhDay)
        {
            return;
        }
        if (m_timeSkill > 0)
        {
            m_timeSkill -= Time.deltaTime;
        }
        Run();
        if (attack) // huy bo tan cong
        {
            // With timeSkill at 1, the attack pose ends once the cooldown drops below 0.2, about
            // 0.8 seconds after firing; until then attack makes Run return without moving.
            if (m_timeSkill < 0.2)
            {
                myAnim.SetBool("Attack", false);
                attack = false;
            }
        }
    }

    public void Run() // danh cho boss
    {
        float hControl = attack ? 0 : (faceRight ? 1 : -1);
        if (hControl == 0) return;
        myAnim.SetFloat("Speed", 1);
        // Patrol turns at toaDo[0] ± maxX; e.g. toaDo[0] = 5 and maxX = 3 flip the facing once x
        // passes 8 going right or drops below 2 going left.
        if ((faceRight && transform.position.x > toaDo[0] + maxX) || (!faceRight && transform.position.x < toaDo[0] - maxX))
        {
            this.transform.localScale = new Vector3(-this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
            faceRight = !faceRight;
            hControl = -hControl;
        }
        Debug.Log(hControl * speed * Time.deltaTime);
        transform.position += new Vector3((hControl * speed * Time.deltaTime), 0.5f * Time.deltaTime, 0f);

    }


    void OnCollisionEnter2D(Collision2D col)
    {
        float faceDan = 0.5f;
        if (col.gameObject.CompareTag("Player"))
        {
            if (!tinhDay)
            {
                tinhDay = true;
                myAnim.SetBool("Tinh", true);
                return;
            }
            if (!faceRight)
            {
                faceDan = -0.5f;
            }
            if (m_timeSkill <= 0)
            {
                myAnim.SetBool("Attack", true);
                attack = true;
                m_timeSkill = timeSkill;
                Instantiate(dan, new Vector3(gun.transform.position.x + faceDan, gun.transform.position.y, gun.transform.position.z), Quaternion.identity);
            }
        }
    }
}
