using UnityEngine;
using UnityEngine.SceneManagement;

public class winscreenscript : MonoBehaviour{
    // Update is called once per frame
    void Update(){
        // GetKey is true every frame while Escape is held. Scene 0 is the first scene in the build
        // list.
        if(Input.GetKey(KeyCode.Escape)){
            SceneManager.LoadScene(0);
        }
    }
}
