using UnityEngine;

// A simple script for updating the sorting order of a sprite
// based on its y-position (assuming the game world is 2D viewed
// from the side with no camera tilt) and a user-defined offset. 

// This way you can very simply create the illusion that a sprite
// is in front of / behind other sprites based on which is visually
// lower on-screen. 

namespace Gameplay
{
    /// <summary>
    /// Each LateUpdate sets the sorting order to order minus world y minus offset, truncated to an
    /// int, so sprites lower on screen draw on top. With runOnlyOnce set, the component removes
    /// itself after the first pass.
    /// </summary>
    public class SpriteSorter : MonoBehaviour
    {
        //Set the offset of the sprite, use this for adjusting the sorting order.
        [SerializeField] private int order = 500;
        /// <summary>
        /// Subtracted from the order, so a larger offset pushes the sprite further back.
        /// </summary>
        [SerializeField] private int offset;
        [SerializeField] private bool runOnlyOnce;

        private SpriteRenderer sprite;
        private BoxCollider2D boxCollider2D;


        private void Awake()
        {
            //Sets the reference to what sprite this script uses.
            sprite = gameObject.GetComponent<SpriteRenderer>();
            boxCollider2D = gameObject.GetComponent<BoxCollider2D>();
        }

        private void LateUpdate()
        {
            // For example, order 500, y 3.7 and offset 2 give 494.3, which becomes 494. The cast
            // truncates toward zero, so positions within the same unit of y share an order.
            sprite.sortingOrder = (int) (order - transform.position.y - offset);

            // Destroy(this) removes only this component, and the last computed order stays in
            // place.
            if (runOnlyOnce) Destroy(this);
        }
    }
}
