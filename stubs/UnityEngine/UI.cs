// Stand-in for Unity (UnityEngine), not the engine: events, the EventSystem's pointer check and
// interfaces, timelines and UI graphics, as far as the game's scripts use them.
using System.Linq;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        void OnEnable() => current = this;

        // true when the pointer lies in an active UI graphic that takes raycasts
        public bool IsPointerOverGameObject() => Object.FindObjectsOfType(typeof(Graphic)).Cast<Graphic>()
            .Any(g => g.raycastTarget && g.Holds(Input.mousePosition));
    }

    public class PointerEventData
    {
        /// <summary>
        /// The event data carries nothing in this stub, no position or button, unlike Unity's,
        /// which records pointer state.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    public class PlayableDirector : Component
    {
        public double time;
        public PlayState state { get; private set; }
        /// <summary>
        /// Play only changes the state here; Unity's director also advances time and drives the
        /// timeline.
        /// </summary>
        public void Play() => state = PlayState.Playing;
        public void Stop() => state = PlayState.Paused;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        internal bool Holds(Vector2 point)
        {
            var rect = (RectTransform)transform;
            float left = rect.position.x - rect.sizeDelta.x * rect.pivot.x, bottom = rect.position.y - rect.sizeDelta.y * rect.pivot.y;
            return point.x >= left && point.x <= left + rect.sizeDelta.x && point.y >= bottom && point.y <= bottom + rect.sizeDelta.y;
        }
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }
}
