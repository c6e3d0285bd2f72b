/*
 * Holds an animation with its trigger count and start time.
 */
namespace DalvoTro
{
    public class AniInfo
    {
        public Animation aniItem;
        public int aniTriggerCount;
        public int startTime;
    }
}
