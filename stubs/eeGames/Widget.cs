// Stand-in for the eeGames widget UI package (eeGames.Widget, milaTor.Widget): panels, panel stack, show/hide by name
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace eeGames.Widget
{
    public enum WidgetName { DailyPanel, ModesSelectPanel, ShopPanle }

    public class Widget : MonoBehaviour
    {
        protected virtual void Awake() { }

        public void DestroyWidget()
        {
            Destroy(gameObject);
        }
    }

    public class WidgetManager
    {
        static WidgetManager instance;
        public static WidgetManager Instance { get { return instance ??= new WidgetManager(); } }
        List<GameObject> stack = new List<GameObject>();

        // Destroyed panels leave the stack.
        public int nowStackSize { get { stack.RemoveAll(g => g == null); return stack.Count; } }

        public void Push(WidgetName name, bool playTween)
        {
            stack.Add(Object.Instantiate(Resources.Load<GameObject>("Widgets/" + name)));
        }
    }

    public class UITween : MonoBehaviour
    {
        // Registered at creation so panels are found by name while inactive too.
        static List<UITween> all = new List<UITween>();
        public UnityEvent TweenOverEvent = new UnityEvent();

        public UITween()
        {
            all.Add(this);
        }

        void Awake()
        {
            if (!all.Contains(this)) all.Add(this);
        }

        public void SetShow()
        {
            gameObject.SetActive(true);
        }

        public void Show()
        {
            SetShow();
            TweenOverEvent.Invoke();
        }

        // The hide tween ends at once; listeners (e.g. a window closing after it) run then.
        public void Hide()
        {
            gameObject.SetActive(false);
            TweenOverEvent.Invoke();
        }

        // Newest first, so a live copy wins over the prefab it was made from.
        static UITween Get(string name)
        {
            all.RemoveAll(u => u == null);
            return all.FindLast(u => u.name == name);
        }

        public static void ShowTween(string name, bool playTween = true) { Get(name)?.Show(); }
        public static void HideTween(string name, bool playTween = true) { Get(name)?.Hide(); }
        public static void SetTweenShow(string name) { Get(name)?.SetShow(); }
        public static void SetTweenHide(string name) { Get(name)?.gameObject.SetActive(false); }
        public static void SetTweenTarget(string name) { Get(name)?.SetShow(); }
    }
}

namespace milaTor.Widget
{
    public class UITween
    {
        public static void ShowTween(string name, bool playTween) { eeGames.Widget.UITween.ShowTween(name); }
        public static void HideTween(string name, bool playTween) { eeGames.Widget.UITween.HideTween(name); }
    }
}
