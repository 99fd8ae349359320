/*
 * Loads the named scene, replacing the current one, when an object carrying an FSMRocketController
 * collides with this object's 2D collider.
 */
using Characters.Rocket;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneJump : MonoBehaviour
{
    public string sceneName;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D collision){
        if(collision.gameObject.GetComponent<FSMRocketController>() != null){
            SceneManager.LoadScene(sceneName, LoadSceneMode.Single); 
        }
    }
}
