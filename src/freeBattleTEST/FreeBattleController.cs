/*
 * Owns the global tactics-mode flag and toggles it with Tab. The camera, movement, chase, wander
 * and cooldown code all find this component by the name "Battle Controller" and pause or change
 * their behaviour while the flag is true.
 */
using UnityEngine;

namespace freeBattleTEST
{
    public class FreeBattleController : MonoBehaviour
    {
        public bool tacticsMode{ get; set; }
        // Start is called before the first frame update
        void Start()
        {
            tacticsMode = false;
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Tab))
            {
                tacticsMode = !tacticsMode;
                
                Debug.Log($"Tactics Mode: {tacticsMode}");
            }
        }
    }
}
