/*
 * Tracks per-key pressed state across frames: SetKeyboardState records down and up events into
 * current, then UpdateInput compares current with the state saved on its last call to fire press,
 * release or hold callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Torrenia.Fc.FlappyCircus
{
    public class InputState
	{
        private Dictionary<KeyCode, bool> current = new Dictionary<KeyCode, bool>();

        private Dictionary<KeyCode, bool> prev = new Dictionary<KeyCode, bool>();

        public Dictionary<KeyCode, bool> Current { get { return current; } }

        public Dictionary<KeyCode, bool> Prev { get { return prev; } }

        public void SetKeyboardState(KeyCode key)
		{
            if (Input.GetKeyDown (key)) current [key] = true;
            if (Input.GetKeyUp (key)) current [key] = false;
        }

		/// <summary>
		/// Returns true only when a press or release callback ran; hold does not count. A key never
		/// pressed or released yet returns false and leaves prev alone. prev is overwritten even
		/// when every callback is null, so each call consumes the edge.
		/// </summary>
		public bool UpdateInput(
            KeyCode key,
			Action onPress = null, 
			Action onRelease = null,
			Action onHold = null
		){
            bool ret = false;

            if (!current.ContainsKey (key)) {
				return ret;
			}

            if (!prev.ContainsKey(key)) prev[key] = false;

            if (onPress != null && !prev[key] && current[key]) {
				ret = true;
                onPress();
			}

            if (onRelease != null && prev[key] && !current[key]) {
				ret= true;
                onRelease();
			}

            if (onHold != null && prev[key] && prev[key] == current[key])
			{
                onHold();
			}

            prev[key] = current[key];

			return ret;
		}

		public void Clear()
		{
			current.Clear ();
			prev.Clear ();
		}
	}
}
