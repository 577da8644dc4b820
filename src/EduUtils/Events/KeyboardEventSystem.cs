/*
 * Polls Input each frame for the added keys and for the source key of each map. It raises DOWN on
 * the press frame and PRESSED on every held frame, so the press frame raises both. A key that is
 * added and also mapped reports under both names, and each event is raised only while a handler is
 * subscribed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// One shared listener for the keys added to it; a mapped key reports as the key it maps to.
    /// </summary>
    public class KeyboardEventSystem : MonoBehaviour
    {
        public delegate void KeyboardDelegate(KeyboardEventType type, KeyCode key);

        public event KeyboardDelegate KeyBoardEvent;

        /// <summary>
        /// Set only by getInstance; a KeyboardEventSystem added by other means does not become the
        /// shared one.
        /// </summary>
        private static KeyboardEventSystem instance;

        private List<KeyCode> keys = new List<KeyCode>();
        private Dictionary<KeyCode, KeyCode> maps = new Dictionary<KeyCode, KeyCode>();

        public static KeyboardEventSystem getInstance()
        {
            if (instance == null)
            {
                // If the old GameObject was destroyed, Unity's null check is true and a fresh
                // instance is made, with no keys or maps.
                instance = new GameObject("KeyboardEventSystem").AddComponent<KeyboardEventSystem>();
            }
            return instance;
        }

        public void addKey(KeyCode key)
        {
            if (!keys.Contains(key))
            {
                keys.Add(key);
            }
        }

        public void removeKey(KeyCode key)
        {
            keys.Remove(key);
        }

        /// <summary>
        /// The key 'from' reports as 'to'.
        /// </summary>
        public void addMap(KeyCode from, KeyCode to)
        {
            // Indexer assignment means mapping the same 'from' again replaces its target instead
            // of throwing.
            maps[from] = to;
        }

        /// <summary>
        /// Drops every map onto 'to'.
        /// </summary>
        public void removeMap(KeyCode to)
        {
            // The keys are gathered first because removing from a Dictionary while enumerating it
            // throws.
            List<KeyCode> froms = new List<KeyCode>();
            foreach (KeyValuePair<KeyCode, KeyCode> map in maps)
            {
                if (map.Value == to)
                {
                    froms.Add(map.Key);
                }
            }
            foreach (KeyCode from in froms)
            {
                maps.Remove(from);
            }
        }

        void Update()
        {
            // Iterating copies lets a handler call addKey, removeKey, addMap or removeMap mid-loop
            // without breaking the enumeration.
            foreach (KeyCode key in new List<KeyCode>(keys))
            {
                check(key, key);
            }
            foreach (KeyValuePair<KeyCode, KeyCode> map in new List<KeyValuePair<KeyCode, KeyCode>>(maps))
            {
                check(map.Key, map.Value);
            }
        }

        private void check(KeyCode key, KeyCode reportAs)
        {
            if (KeyBoardEvent == null)
            {
                return;
            }
            if (Input.GetKeyDown(key))
            {
                KeyBoardEvent(KeyboardEventType.DOWN, reportAs);
            }
            if (Input.GetKey(key))
            {
                KeyBoardEvent(KeyboardEventType.PRESSED, reportAs);
            }
        }
    }
}
