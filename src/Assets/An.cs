using UnityEngine;

public class An : MonoBehaviour {
    private Animator myAnim;
    public GameObject an;
    // Use this for initialization
    void Start () {
        myAnim = GetComponent<Animator>();

    }
    
    // Update is called once per frame
    void Update () {
        // Hides an once this Animator's Die flag is set; nothing here shows it again.
        if (myAnim.GetBool("Die"))
        {
            an.SetActive(false);
        }
    }
}
