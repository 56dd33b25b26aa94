/// <summary>
/// Passes the event name unchanged to GA.API.Design.NewEvent and returns nothing.
/// </summary>
public class GAManager
{
    public static void LogDesignEvent(string eventName)
    {
        GA.API.Design.NewEvent(eventName);
    }
}
