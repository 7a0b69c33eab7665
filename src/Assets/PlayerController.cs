/*
 * Player character driven by input each frame: movement with sprite flipping and a footstep sound,
 * a grounded jump, and three projectile skills with separate cooldowns. Skills unlock through
 * level, which starts at 1 and grows by 0.2 per skill used, so skill n works only once level
 * exceeds n. Death, set through the "Die" animator flag by a LineLimit trigger or by SetHPPlayer
 * at zero HP, blocks input for two seconds and then respawns the player with full HP.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float speed = 5f;
    private float jump = 250f;//Luc
    private bool faceRight;// Mat
    private bool touchTheGround;//Cham dat
    private Rigidbody2D myBody;//Rigidbody
    private Animator myAnim;//Trinh anh nhan vat
    private int attack; // Trang thai tan cong,0 la dung yen,1 la dang tay,2 ngoe,3 nhay
    private float level; // 1 la min
    private float[] listSkill = {1, 2, 2}; //3 ky nang
    private float[] m_listSkill = new float[3];
    /// <summary>
    /// These are compared with the remaining cooldown: skill 0 leaves its pose after 1 − 0.7 = 0.3
    /// s, skill 1 after 0.4 s, skill 2 after 0.5 s.
    /// </summary>
    private float[] listTimeHieuUng = {0.7f, 1.6f, 1.5f};
    public GameObject[] gun = new GameObject[3];//vi tri cua sung
    public GameObject[] dan = new GameObject[3];

    private float hoiSinh = 2;
    public AudioClip[] nhac = new  AudioClip [4];
    private float timeChay = 2;
    public AudioSource aus;
    public float[] toa_do_nv = new float[3];
    void Start()
    {
        level = 1;
        faceRight = true;
        touchTheGround = true;
        transform.position = new Vector3(toa_do_nv[0], toa_do_nv[1], toa_do_nv[2]);
        myBody = GetComponent<Rigidbody2D>();
        myAnim = GetComponent<Animator>();
        aus.PlayOneShot(nhac[0]);
    }

    void Update()
    {
        if (myAnim.GetBool("Die")) // neu Die
        {
            if (hoiSinh > 0)
            {
                hoiSinh -= Time.deltaTime;
                return;
            }
            else
            {
                hoiSinh = 2f;
                myAnim.SetBool("Die", false);
                level = 1;
                faceRight = true;
                touchTheGround = true;
                this.transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                // Respawn uses this fixed point, not toa_do_nv, and a positive scale.x makes the
                // sprite face right to match faceRight.
                transform.position = new Vector3(-10f, 1.5f, 0f);
                SetHPPlayer myHp = GetComponent<SetHPPlayer>();
                myHp.Hp = myHp.maxHP;
                
            }
        }
        Run();
        Jump();
        Attack();
    }

    public void Run()
    {
        float hControl = Input.GetAxis("Horizontal"); // lay gia tri -1,1
        myAnim.SetFloat("Speed", Mathf.Abs(hControl));
        if (hControl == 0) return; // k nhan gia tri 1 hoac -1,ko chay
        if ((hControl < 0 && faceRight) || (hControl > 0 && !faceRight))
        {
            this.transform.localScale = new Vector3(-this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
            faceRight = !faceRight;
        }

        // timeChay counts down only while moving, so the run sound plays once per two seconds of
        // movement.
        timeChay  -= Time.deltaTime;
        if (aus && nhac[1] && timeChay <= 0f)
        {
            aus.PlayOneShot(nhac[1]);
            timeChay=2;
        }
        transform.position += new Vector3(hControl * speed * Time.deltaTime, 0, 0f);
        
    }

    public void Jump()
    {
        // touchTheGround is cleared on takeoff and set again only by a collision with a "Ground"
        // object, so a second jump needs a landing first.
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetAxis("Jump") == -1)
        {
            if (touchTheGround)
            {
                myBody.AddForce(Vector2.up * jump);
                myAnim.SetBool("Jump", true);
                touchTheGround = false;
                if (aus && nhac[2])
                {
                    aus.PlayOneShot(nhac[2]);
                }
            }
        }

    }

    public void Attack()
    {
        for (int i = 0; i < 3; i++)
        {
            if (m_listSkill[i] > 0)
            {
                m_listSkill[i] -= Time.deltaTime;
            }

            if ((attack == (i + 1)) && m_listSkill[i] < listTimeHieuUng[i])
            {
                myAnim.SetInteger("Attack", 0);
                attack = 0;
            }
        }

        // Only one skill fires per frame, with Fire1 taking priority over Fire2 and Fire3.
        if (Input.GetAxisRaw("Fire1") != 0)
        {
            Skiil(0);
        }
        else if (Input.GetAxisRaw("Fire2") != 0)
        {
            Skiil(1);
        }
        else if (Input.GetAxisRaw("Fire3") != 0)
        {
            Skiil(2);
        }
    }

    public void Skiil(int number)
    {
        // 0 chua bat dau, 1 la bat dau co level 1
        // tan cong nhung se co so sanh voi level ==> chi dc tan cong level da co
        if (number >= level)
        {
            // A skill index is refused unless level exceeds it: at level 1 only skill 0 works, one
            // use gives 1.2 and unlocks skill 1, and skill 2 needs level above 2, e.g. 2.2 after
            // six uses.
            return;
        }
        if (m_listSkill[number] <= 0)
        {
            if (aus && nhac[3])
            {
                aus.PlayOneShot(nhac[3]);
            }
            // Setting the cooldown also starts the pose timer that Attack compares against
            // listTimeHieuUng.
            m_listSkill[number] = listSkill[number];
            myAnim.SetInteger("Attack", (number+1));
            attack = number + 1;
            float faceSkill = faceRight ? 0.5f : -0.5f;
            // attack − 1 equals number, so the projectile prefab matches the skill; it spawns 0.5
            // units ahead on the facing side.
            Instantiate(dan[attack-1],
                new Vector3(transform.position.x + faceSkill, transform.position.y, transform.position.z), Quaternion.identity);
            level = level + 0.2f;
            Debug.Log(level);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "LineLimit")
        {
            myAnim.SetBool("Die", true);
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Ground"))
        {

            touchTheGround = true;
            jump = 250;
            myAnim.SetBool("Jump", false);
        }
    }

    /// <summary>
    /// Overwrites the level built up from skill use, so it can unlock or lock skills at once.
    /// </summary>
    public void GetLevel(int lv)
    {
        level = lv;
    }
}
