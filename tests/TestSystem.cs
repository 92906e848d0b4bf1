using System.Reflection;
using WSBSystem;
using Xunit;

namespace WSBSystem.Tests
{
    /// <summary>
    /// Gives a WSSystem the event centre and command object that Initial creates after the
    /// kernel's serial check (which refuses every serial here), and makes it the system.
    /// </summary>
    internal static class TestSystem
    {
        public static WSSystem Create()
        {
            WSSystem system = new WSSystem();
            Set(system, "m_Event", new WSEvent());
            Set(system, "m_Command", new WSCommand());
            WSSystem.SetSystem(ref system);
            return system;
        }

        private static void Set(WSSystem system, string field, object value)
        {
            typeof(WSSystem).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(system, value);
        }
    }

    [CollectionDefinition("WSSystem")]
    public class WSSystemCollection
    {
    }
}
