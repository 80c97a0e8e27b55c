/*
 * Holds a label Text and a choice id for one selectable button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DalsaVio
{
    public class SelectButton : MonoBehaviour
    {
        public Text _text;
        public int _choice_id;
    }
}
