/*
 * Deactivates its object LifeSpan seconds after Start, first playing DeathFeedback if one is
 * assigned; the wait runs as a coroutine through MMCoroutine.WaitFor.
 */
using System.Collections;
using MoreMountains.Tools;
using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.Feedbacks
{
    public class DemoBall : MonoBehaviour
    {
        public MMFeedbacks DeathFeedback = null;

        public float LifeSpan = 2f;

        protected virtual void Start()
        {
            StartCoroutine(ProgrammedDeath());
        }

        protected virtual IEnumerator ProgrammedDeath()
        {
            yield return MMCoroutine.WaitFor(LifeSpan);
            DeathFeedback?.PlayFeedbacks();
            gameObject.SetActive(false);
        }
    }
}
