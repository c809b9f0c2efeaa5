/*
 * A single method logs an event given only its name.
 */
namespace RENLAVO
{
    public interface IDDEVENT//统计事件用的
    {
        void LogEvent(string eventName);
    }
}
