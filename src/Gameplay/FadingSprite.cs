/*
 * Makes a sprite see-through while a collider overlaps its trigger and opaque again when one
 * leaves. While enabled, it also registers itself in InstanceTracker's shared list.
 */
using Core;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Fades a sprite to transparency and back.
    /// </summary>
    [RequireComponent(typeof(SpriteRenderer))]
    [RequireComponent(typeof(Collider2D))]
    public class FadingSprite : InstanceTracker<FadingSprite>
    {
        internal SpriteRenderer spriteRenderer;
        internal float velocity;
        /// <summary>
        /// velocity and alpha are not changed here. targetAlpha becomes 0.5 on enter and 1 on exit,
        /// while the colour alpha actually applied is 0.3 and 1.
        /// </summary>
        internal float alpha = 1f;
        internal float targetAlpha =1f ;
        
        private void Awake()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // Keeps the RGB values and replaces only the alpha.
            Color color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b,0.3f);
            targetAlpha = 0.5f;
            spriteRenderer.color = color;
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            // Any one collider leaving restores full opacity, even if other colliders still
            // overlap.
            Color color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b,1f);
            targetAlpha = 1f;
            spriteRenderer.color = color;
        }
    }
}
