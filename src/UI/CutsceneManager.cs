/*
 * Caches the UIManager on the same object at start, and its Update has an empty body.
 */
using UnityEngine;

namespace UI
{
    public class CutsceneManager : MonoBehaviour
    {
        private UIManager UIMan;

        private void Start()
        {
            UIMan = GetComponent<UIManager>();
        }

        private void Update()
        {
        }
    }
}
