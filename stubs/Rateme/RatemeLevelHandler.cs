// Stand-in for the rating prompt (ZenmerexGames.Rateme): no prompt, the level callback runs at once
using System;

namespace ZenmerexGames.Rateme
{
    public class RatemeLevelHandler
    {
        static RatemeLevelHandler instance = new RatemeLevelHandler();

        public static RatemeLevelHandler GetInstance()
        {
            return instance;
        }

        public void CompleteLevel(string level, Action callback)
        {
            callback();
        }
    }
}
