/*
 * Runs an action after a number of seconds of game time. It does this as a coroutine on one helper
 * object, which is made on first use and kept across scene loads.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Emblem
{
    public class DelayHelper : MonoBehaviour
    {
        private static DelayHelper _instance;

        private static DelayHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject obj = new GameObject("DelayHelper");
                    _instance = obj.AddComponent<DelayHelper>();
                }
                return _instance;
            }
        }

        private void Awake()
        {
            // Keeps the helper, and so its pending waits, alive when a new scene replaces the old
            // one.
            DontDestroyOnLoad(this.gameObject);
        }

        public static void StartDelayedAction(float seconds, Action action)
        {
            Instance.StartCoroutine(DelayedAction(seconds, action));
        }

        private static IEnumerator DelayedAction(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }
    }
}
