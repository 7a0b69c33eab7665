/*
 * Camera that eases toward the player at the offset captured in Start and clamps to x in [-7,
 * maxX] and y in [-2, 2.2]. Once map2 is active (RuongBau activates it), the camera is held at
 * toaDox/toaDoy for two seconds, then Map2 raises the right limit from 11 to 29.
 */
using UnityEngine;


public class CameraFollow : MonoBehaviour
{   
    public Transform nhanVat; //player
    public GameObject map2;
    public float delay;//The delay
    private Vector3 offset;
    
    // Use this for initialization
    void Start()
    {
        offset = transform.position - nhanVat.position;
    }
    private  float lowY = -2f; // Y thap nhat  
    private  float maxY = 2.2f; // Y cao  nhat 
    private float lowX = -7; // X thap nhat
    private float maxX = 11; //X cao nhat 
    private float time = 2;
    public float toaDox;
    public float toaDoy;
    public void Map2()
    {
        maxX = 29;
    }
    // Update is called once per frame
    void Update()
    {
        // The maxX == 11 test limits this branch to the time before Map2 has widened the limit.
        if(map2.activeSelf && maxX==11)
        {
            time -=Time.deltaTime;
            if(time<0)
            {
                Map2();
            }
            else{
                int so =1;
                // Ten sign flips end with so = 1, so the position left each frame is toaDoy + 0.2.
                for(int i=0;i<10;i++)
                {
                    so = so*(-1);
                    transform.position = new Vector3(toaDox,toaDoy+0.2f*so,transform.position.z);
                }
                return;
            }
        }
        Vector3 goc = nhanVat.position+ offset;
        
        // Lerp covers delay × deltaTime of the remaining gap per frame; delay 5 at 50 fps covers
        // 10 %.
        transform.position = Vector3.Lerp(transform.position, goc, delay * Time.deltaTime);

        //truc Y
        if(transform.position.y< lowY)
        {
            transform.position = new Vector3(transform.position.x, lowY, transform.position.z);
        }
        else if(transform.position.y > maxY)
        {
            transform.position = new Vector3(transform.position.x, maxY, transform.position.z);
        }

        //truc X
        if(transform.position.x<lowX)
        {
            transform.position = new Vector3(lowX, transform.position.y, transform.position.z);
        }
        else if(transform.position.x>maxX)
        {
            transform.position = new Vector3(maxX, transform.position.y, transform.position.z);
        }
    }
}
