using System;
using System.IO;
using System.Reflection;
using WSBSystem;
using WSBUtility;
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

        internal static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }
    }

    /// <summary>
    /// Gives the system a current project in a fresh temp folder, as OpenProject would if its
    /// WCProjectSetting could load here; Dispose deletes the folder.
    /// </summary>
    internal sealed class TestProject : IDisposable
    {
        public readonly WCProject Project = new WCProject(new EnviObj());
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;

        public TestProject(WSSystem system)
        {
            Directory.CreateDirectory(m_Folder);
            TestSystem.Set(Project, "m_WCP_FilePath", m_Folder);
            TestSystem.Set(system, "m_CurrProj", Project);
        }

        public void Dispose()
        {
            Directory.Delete(m_Folder, true);
        }
    }

    [CollectionDefinition("WSSystem")]
    public class WSSystemCollection
    {
    }
}
