// Stand-in for the Unity engine: UnityEngine.UI (Text, Image, Button, ScrollRect), UnityEngine.Events
// (UnityEvent with runtime and persistent listeners) and the empty namespaces the game imports.
// Own code, called members only.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        [Serializable]
        public class PersistentCall
        {
            public Object target;
            public string method;
        }
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();
        internal void AddPersistentListener(Object target, string method)
        {
            persistentCalls.Add(new PersistentCall { target = target, method = method });
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { (listeners ?? (listeners = new List<UnityAction>())).Add(call); }
        /// <summary>Persistent calls first, then runtime listeners, as Unity does.</summary>
        public void Invoke()
        {
            foreach (PersistentCall p in persistentCalls.ToArray())
                if (p.target != null) Engine.Call(p.target, p.method, null);
            if (listeners == null) return;
            foreach (UnityAction a in listeners.ToArray())
            {
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>Player only: a click, as a tap on an active, interactable button gives.</summary>
        public bool Click()
        {
            if (!interactable || !isActiveAndEnabled) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }
}

namespace UnityEngine.SocialPlatforms { }
namespace UnityEngine.SceneManagement { }
