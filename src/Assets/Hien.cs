using UnityEngine;

public class Hien : MonoBehaviour
{
    public GameObject camera;

    // Khoi tao khai bao cac doi tuong
    public GameObject [] doi_tuong =new GameObject[13];

    // Use this for initialization
    void Start()
    {
        //  Khoi tao
        for (int i = 0; i < 13; i++)
        {
            // All 13 slots must be assigned; a null entry throws here.
            doi_tuong[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Follows the camera in X and Y at a fixed depth of 20.
        transform.position = new Vector3(camera.transform.position.x, camera.transform.position.y, 20);
    }
}
