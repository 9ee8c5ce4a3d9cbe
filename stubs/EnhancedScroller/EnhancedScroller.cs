// Stand-in for EnhancedScroller (EnhancedUI.EnhancedScroller): a scroller holding its visible cell views
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScroller : MonoBehaviour
    {
        public Action<int> DragEndEvent;
        public List<Component> activeCellViews = new List<Component>();

        public void RefreshActive()
        {
            foreach (var c in activeCellViews) c.SendMessage("RefreshCellView", null, SendMessageOptions.DontRequireReceiver);
        }
    }
}
