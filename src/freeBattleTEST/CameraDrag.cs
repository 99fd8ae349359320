/*
 * Lets the player pan the camera by dragging with the left mouse button and zoom it with the
 * scroll wheel, but only while the battle controller's tactics mode is on. While tactics mode is
 * off, the Cinemachine brain drives the camera, and every frame the size and position saved at
 * start are put back, so leaving tactics mode snaps the view back.
 */
using Cinemachine;
using UnityEngine;

namespace freeBattleTEST
{
    public class CameraDrag : MonoBehaviour
    {
        /// <summary>
        /// Negative, so the camera moves against the mouse and the scene seems to follow the
        /// cursor.
        /// </summary>
        public float dragSpeed = -.01f;
        
        /// <summary>
        /// Captured in Start and written back on every frame that tactics mode is off.
        /// </summary>
        private Vector3 currentPos;
        private Vector3 dragOrgin;
        private CinemachineBrain cb;
        private Camera c;
        private float originalCameraSize;
        private void Start()
        {
            cb = GetComponent<CinemachineBrain>();
            currentPos = transform.position;
            c = GetComponent<Camera>();
            originalCameraSize = c.orthographicSize;
        }

        

        private void Update()
        {
            // Looked up by name every frame, so the scene needs an object named "Battle
            // Controller" that carries a FreeBattleController.
            if (!GameObject.Find("Battle Controller").GetComponent<FreeBattleController>().tacticsMode)
            {
                cb.enabled = true;
                c.orthographicSize = originalCameraSize;
                transform.position = currentPos;
                return;
            }
            
            // The brain is disabled so it does not overwrite the manual position and size changes
            // below.
            cb.enabled = false;

            if (Input.mouseScrollDelta.y != 0)
            {
                c.orthographicSize += Input.mouseScrollDelta.y / 2;
                
                // Each scroll step changes the size by half the delta. For example, size 0.75
                // scrolled by -1 gives 0.25, which resets to 1, and any result at or above 30.5
                // becomes 30.
                if (c.orthographicSize <= .5f)
                {
                    c.orthographicSize = 1f;
                }
                else if (c.orthographicSize >= 30.5f)
                {
                    c.orthographicSize = 30f;
                }
            }


            if (Input.GetMouseButton(0))
            {
                float x = Input.GetAxis("Mouse X") * dragSpeed;
                float y = Input.GetAxis("Mouse Y") * dragSpeed;

                // Scaling by the orthographic size keeps the pan speed in step with the visible
                // area, so a zoomed-out view pans further per mouse movement.
                x *=  c.orthographicSize;
                y *=  c.orthographicSize;

                Vector2 translate = new Vector2(x, y);
                
                transform.Translate(translate);
            }
        }
    }
}
