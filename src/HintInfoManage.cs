using System;
using DG.Tweening;

namespace LPHintInfo
{
    // The black cover is cosmetic here: the action runs at once, or at the fade's middle (0.5 s).
    public static class HintInfoManage
    {
        public static void PlayBlackEffect(Action action, bool atOnce)
        {
            if (atOnce)
            {
                action();
            }
            else
            {
                DOVirtual.DelayedCall(0.5f, () => action());
            }
        }
    }
}
