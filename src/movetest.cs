/*
 * Moves its body straight from the input axes, adding a force of up to 1000 per axis on each
 * physics step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class movetest : MonoBehaviour
{
    Rigidbody2D body;
    void Start()
    {
        body = GetComponent<Rigidbody2D>();
        
    }

    private void FixedUpdate()
    {
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");
        body.AddForce(new Vector2(horizontal * 1000, vertical * 1000));


    }
}
