/*
 * Binds a UI slider to the parent playerController's health, setting the maximum once in Start and
 * refreshing the value every frame. The slider's position is reset every frame to the world
 * position it had at start, so it stays put instead of following the parent.
 */
using UnityEngine;
using UnityEngine.UI;
using Cinemachine;


namespace freeBattleTEST
{
    public class healthbar : MonoBehaviour
    {
        private Slider slider;
        private playerController player;


        private Vector3 origin;
        void Start()
        {
            slider = GetComponent<Slider>();
            player = gameObject.GetComponentInParent<playerController>();
            slider.maxValue = player.maxHealth;
            slider.value = player.currentHealth;
            
            origin = transform.position;
        }

        // Update is called once per frame
        void Update()
        {
            slider.value = player.currentHealth;


            transform.position = origin;
        }
    } 
}
