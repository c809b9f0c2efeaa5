/*
 * Declares a logging contract whose single method takes an event name string and returns nothing.
 */
namespace  RENLAVO
{
    public interface IDDLOG
    {
        void LogEvent(string eventName);
    }
}
