// Plain stand-in for the RemObjects Hydra plug-in framework, which no registry serves: only the
// types the plug-in compiles against, so that a host (here stubs/GanttHost) can load and show it.
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace RemObjects.Hydra
{
    /// <summary>
    /// A visual plug-in is a user control that the host docks in its own window.
    /// </summary>
    public class VisualPlugin : UserControl
    {
        private readonly Collection<ToolStrip> m_Toolbars = new Collection<ToolStrip>();

        /// <summary>
        /// Toolbars the plug-in offers to its host.
        /// </summary>
        public Collection<ToolStrip> Toolbars
        {
            get { return m_Toolbars; }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class PluginAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the class the host creates and shows.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class VisualPluginAttribute : Attribute
    {
    }
}

namespace RemObjects.Hydra.CrossPlatform
{
    /// <summary>
    /// Base of the interfaces that host and plug-in share.
    /// </summary>
    public interface IHYCrossPlatformInterface
    {
    }
}
