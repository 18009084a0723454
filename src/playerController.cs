using UnityEngine;

public class playerController : MonoBehaviour{
    public float moveSpeed;
    private bool isActive = true;
    private Vector3 startLocation;

    // Start is called before the first frame update
    void Start(){
        startLocation = transform.position;
    }

    // Update is called once per frame
    void Update(){
        if(isActive == true){
            Vector3 move = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            transform.position = transform.position + (move * moveSpeed * Time.deltaTime);
        }
    }

    // A wolf turns the sheep's control off while it attacks.
    public void SetActive(bool active){
        isActive = active;
    }

    // Puts the sheep back where it stood when Start ran and gives control back.
    public void PlayerRespawn(){
        transform.position = startLocation;
        isActive = true;
    }
}
