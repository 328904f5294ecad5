// Plain stand-in for the Hydra host program that loads the Gantt plug-in: it finds the class
// marked [VisualPlugin] in GanttPlugin.dll, docks it in a window, calls Init and
// SetInterfaceEvents, then runs IGanttInterface calls read one per line from a file (or stdin)
// and prints each result and every event the plug-in raises. Nothing more.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GanttPlugin;
using RemObjects.Hydra;

namespace GanttHost
{
    /// <summary>
    /// The host's side of the events: prints each one and approves what it is asked.
    /// </summary>
    public class HostEvents : IGanttInterfaceEvents
    {
        private static void Print(string AName, params object[] AArgs)
        {
            Console.WriteLine("event " + AName + "(" + string.Join(", ", AArgs.Select(Program.Show)) + ")");
        }

        public int OnDebugAction(string AParam) { Print("OnDebugAction", AParam); return 0; }
        public void OnDataGridMouseUp(int AX, int AY, int AButton, bool AHeader) { Print("OnDataGridMouseUp", AX, AY, AButton, AHeader); }
        public void OnDiagramMouseUp(int AX, int AY, int AButton) { Print("OnDiagramMouseUp", AX, AY, AButton); }
        public void OnFilterTextChanged(string AText) { Print("OnFilterTextChanged", AText); }
        public void OnItemUpdated(string AKey, int AItemType, string AColumnKey) { Print("OnItemUpdated", AKey, AItemType, AColumnKey); }
        public bool OnItemUpdating(string AKey, int AItemType, string AColumnKey, string ANewValue) { Print("OnItemUpdating", AKey, AItemType, AColumnKey, ANewValue); return false; }
        public bool OnCanEditItem(string AKey, int AItemType, string APropertyKey) { Print("OnCanEditItem", AKey, AItemType, APropertyKey); return true; }
        public bool OnCanMovingItems() { Print("OnCanMovingItems"); return true; }
        public bool OnCanResizingItems() { Print("OnCanResizingItems"); return true; }
        public void OnSelectedRowIndexChanged() { Print("OnSelectedRowIndexChanged"); }
        public void OnPrintInPreview(bool ACancel) { Print("OnPrintInPreview", ACancel); }
        public void OnDateTimeIntervalChanged(int AInterval) { Print("OnDateTimeIntervalChanged", AInterval); }
        public void OnPopupMenuGanntItem(bool AMoney, string ATaskKey) { Print("OnPopupMenuGanntItem", AMoney, ATaskKey); }
        public void OnDiagramTaskSelected(string ATaskKey) { Print("OnDiagramTaskSelected", ATaskKey); }
        public void OnDiagramSelectionChanged() { Print("OnDiagramSelectionChanged"); }
        public void OnSomeItemsMouseEdited() { Print("OnSomeItemsMouseEdited"); }
        public void OnDiagramMouseDown(int AX, int AY) { Print("OnDiagramMouseDown", AX, AY); }
    }

    public static class Program
    {
        internal static string Show(object AValue)
        {
            if (AValue is string)
                return "\"" + AValue + "\"";
            return Convert.ToString(AValue, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Splits a call line into words; double quotes keep spaces inside one word.
        /// </summary>
        internal static List<string> Split(string ALine)
        {
            List<string> lWords = new List<string>();
            StringBuilder lWord = null;
            bool lQuoted = false;
            foreach (char c in ALine)
            {
                if (c == '"')
                {
                    lQuoted = !lQuoted;
                    lWord = lWord ?? new StringBuilder();
                }
                else if (char.IsWhiteSpace(c) && !lQuoted)
                {
                    if (lWord != null)
                        lWords.Add(lWord.ToString());
                    lWord = null;
                }
                else
                    (lWord = lWord ?? new StringBuilder()).Append(c);
            }
            if (lQuoted)
                throw new FormatException("unclosed quote");
            if (lWord != null)
                lWords.Add(lWord.ToString());
            return lWords;
        }

        /// <summary>
        /// Invokes one call on the plug-in's interface and prints its result and out values.
        /// </summary>
        internal static void Execute(IGanttInterface APlugin, string ALine)
        {
            List<string> lWords = Split(ALine);
            if (lWords.Count == 0 || lWords[0].StartsWith("#"))
                return;
            MethodInfo lMethod = typeof(IGanttInterface).GetMethods().FirstOrDefault(m => m.Name == lWords[0]);
            if (lMethod == null)
                throw new MissingMethodException("IGanttInterface", lWords[0]);
            ParameterInfo[] lParams = lMethod.GetParameters();
            ParameterInfo[] lIn = lParams.Where(p => !p.IsOut).ToArray();
            if (lIn.Length != lWords.Count - 1)
                throw new ArgumentException(lWords[0] + " takes " + lIn.Length + " argument(s): " + string.Join(" ", lIn.Select(p => p.Name)));
            object[] lArgs = new object[lParams.Length];
            for (int i = 0, w = 1; i < lParams.Length; i++)
                if (!lParams[i].IsOut)
                    lArgs[i] = Convert.ChangeType(lWords[w++], lParams[i].ParameterType, CultureInfo.InvariantCulture);
            object lResult = lMethod.Invoke(APlugin, lArgs);
            string lText = lWords[0] + (lMethod.ReturnType == typeof(void) ? ": done" : " -> " + Show(lResult));
            for (int i = 0; i < lParams.Length; i++)
                if (lParams[i].IsOut)
                    lText += ", " + lParams[i].Name + " = " + Show(lArgs[i]);
            Console.WriteLine(lText);
        }

        [STAThread]
        public static int Main(string[] AArgs)
        {
            bool lExit = AArgs.Contains("--exit");
            string lFile = AArgs.FirstOrDefault(a => a != "--exit");
            TextReader lReader = lFile == null ? Console.In : new StreamReader(lFile);

            Type lPluginType = typeof(IGanttInterface).Assembly.GetTypes()
                .First(t => t.GetCustomAttributes(typeof(VisualPluginAttribute), false).Length > 0);
            VisualPlugin lPlugin = (VisualPlugin)Activator.CreateInstance(lPluginType);
            IGanttInterface lGantt = (IGanttInterface)lPlugin;
            Form lForm = new Form();
            lForm.Text = "Gantt host";
            lForm.ClientSize = new System.Drawing.Size(1000, 500);
            lPlugin.Dock = DockStyle.Fill;
            lForm.Controls.Add(lPlugin);
            lForm.Shown += delegate
            {
                lGantt.Init();
                lGantt.SetInterfaceEvents(new HostEvents());
                Thread lThread = new Thread(() =>
                {
                    string lLine;
                    while ((lLine = lReader.ReadLine()) != null)
                    {
                        string lCall = lLine;
                        lForm.Invoke((MethodInvoker)delegate
                        {
                            try
                            {
                                Execute(lGantt, lCall);
                            }
                            catch (Exception e)
                            {
                                Exception lError = e is TargetInvocationException ? e.InnerException : e;
                                Console.WriteLine("error in \"" + lCall + "\": " + lError.Message);
                            }
                        });
                    }
                    if (lExit)
                        lForm.BeginInvoke((MethodInvoker)lForm.Close);
                });
                lThread.IsBackground = true;
                lThread.Start();
            };
            Application.Run(lForm);
            return 0;
        }
    }
}
