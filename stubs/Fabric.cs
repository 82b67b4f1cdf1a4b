// Stand-in for the Fabric audio middleware: only the call the game makes. Nothing is played;
// the names of the events posted are kept so that a run can show them.
using System.Collections.Generic;

namespace Fabric
{
    /// <summary>
    /// Takes the game's sound events.
    /// </summary>
    public class EventManager
    {
        public static readonly EventManager Instance = new EventManager();
        public readonly List<string> postedEvents = new List<string>();

        public bool PostEvent(string eventName)
        {
            postedEvents.Add(eventName);
            return true;
        }
    }
}
