// Stand-in for Unity's UI package (UnityEngine.UI, UnityEngine.Events): graphics that keep their colour and
// sprite, texts, buttons whose onClick runs its listeners, input fields. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() {
            foreach(UnityAction call in listeners.ToList()) {
                call();
            }
        }
        internal UnityEvent Copy() {
            var copy = (UnityEvent)MemberwiseClone();
            copy.listeners = listeners.ToList();
            return copy;
        }
    }
}

namespace UnityEngine.UI {
    public class Graphic : Behaviour {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic {
        public Sprite sprite { get; set; }
        /// <summary>
        /// In this stub the getter gives back only what was assigned, so it stays null until set.
        /// In Unity it gives the override sprite when one is set and otherwise falls back to
        /// sprite.
        /// </summary>
        public Sprite overrideSprite { get; set; }
    }

    public class Text : Graphic {
        public string text { get; set; } = "";
    }

    public class Button : Behaviour {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class InputField : Behaviour {
        public string text { get; set; } = "";
    }
}
