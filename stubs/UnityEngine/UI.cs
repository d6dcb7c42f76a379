// Stand-in for Unity's UI (Button, Text) and the UnityEvent behind a button's onClick.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        internal override string Shows() { return interactable ? "" : " locked"; }
    }

    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;

        internal override string Shows() { return text == "" ? "" : " \"" + text + "\" " + color; }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action listeners;

        /// <summary>
        /// Takes a plain System.Action here, where Unity's AddListener takes a UnityAction.
        /// </summary>
        public void AddListener(Action call) { listeners += call; }

        public void Invoke() { listeners?.Invoke(); }
    }
}
