/*
 * Generic base class that keeps a static list of enabled instances for each T. Each instance adds
 * itself in OnEnable, recording its index, and removes itself in OnDisable. Subclasses that
 * override these methods must call the base versions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    public class InstanceTracker<T> : MonoBehaviour where T : MonoBehaviour
    {
        /// <summary>
        /// Each closed generic type gets its own list; for example,
        /// InstanceTracker&lt;FadingSprite&gt; has a separate one.
        /// </summary>
        public static List<T> Instances { get; private set; } = new List<T>();
        
        private int instanceIndex;
        protected virtual void OnEnable()
        {
            instanceIndex = Instances.Count;
            Instances.Add(this as T);
        }
        
        protected virtual void OnDisable()
        {
            if(instanceIndex < Instances.Count)
            {
                int lastIndex = Instances.Count - 1;
                // Removes the entry by moving the last entry into this slot and dropping the tail,
                // which takes constant time but does not keep list order.
                Instances[instanceIndex] = Instances[lastIndex];
                (Instances[instanceIndex] as InstanceTracker<T>).instanceIndex = instanceIndex;
                Instances.RemoveAt(lastIndex);
            }
        }
    } 
}
