/*
 * Shows a window that watches chosen variables and refreshes their values ten times a second.
 * Other code puts value snapshots into _SusQueue. The timer drains the queue on the UI thread,
 * keeps the last snapshot that carries data, and asks each listed entry for a fresh value. Lookups
 * try the local variable table, a remote script for dashed local names, and then the snapshot slot
 * the script handler assigns to the name; names not yet known trigger a request for the sim to
 * register them. The window position is restored on load and saved on close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Threading;
using System.Windows.Threading;
using Microsoft.FlightSimulator.SimConnect;
using System.Windows.Controls.Primitives;
using TormeLia.Properties;

namespace TormeLia.Scripting
{
    /// <summary>
    /// Interaction logic for VariableObserver.xaml
    /// </summary>
    public partial class VariableObserver : Window
    {

        /// <summary>
        /// Latest snapshot of values. It is a struct, so before the first snapshot arrives its
        /// lists are null and lookups fall back to defaults.
        /// </summary>
        ScriptHandlerWorker.webDataStruct sus;

        public ItemsChangeObservableCollection<VariableCounter> variableList;
        /// <summary>
        /// Static, so all observer windows share it; this window only polls it with a zero timeout.
        /// </summary>
        static public AutoResetEvent autoResetEvent = new AutoResetEvent(false);

        DispatcherTimer updateTimer;
        /// <summary>
        /// A concurrent queue, so other threads can enqueue while the UI thread dequeues in the
        /// timer.
        /// </summary>
        public readonly ConcurrentQueue<ScriptHandlerWorker.webDataStruct> _SusQueue = new ConcurrentQueue<ScriptHandlerWorker.webDataStruct>();
        List<string> ignoreList = new List<string>();

        public VariableObserver()
        {
            InitializeComponent();
            this.Loaded += EventObserver_Loaded;
            this.Closing += EventObserver_Closing;
        }

        private void EventObserver_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stops the timer first so that no tick runs against the closing window.
            this.updateTimer.Stop();
            try
            {
                Properties.Settings.Default.VariableObserverWindowLocationLeft = this.Left;
                Properties.Settings.Default.VariableObserverWindowLocationTop = this.Top;
                Properties.Settings.Default.Save();
            }
            catch { }
        }

        private void EventObserver_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Manual placement makes the saved Left and Top take effect; if reading them
                // throws, the window centres on its owner.
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Left = Properties.Settings.Default.VariableObserverWindowLocationLeft;
                this.Top = Properties.Settings.Default.VariableObserverWindowLocationTop;
            }
            catch
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            // Created on load, so the list and its view exist only after the window has loaded.
            this.variableList = new ItemsChangeObservableCollection<VariableCounter>();

            ICollectionView cv = CollectionViewSource.GetDefaultView(this.variableList);
            this.lbEvents.ItemsSource = cv;

            updateTimer = new DispatcherTimer();
            updateTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            updateTimer.Tick += new EventHandler(updateTimer_Tick);
            updateTimer.Start();
        }

        private void updateTimer_Tick(object sender, EventArgs e)
        {
            ScriptHandlerWorker.webDataStruct q;
            // Drains the whole queue on each tick. A snapshot with neither numeric nor string
            // values is discarded so it cannot blank the display.
            while (_SusQueue.TryDequeue(out q))
            {
                if (q.dVars != null || q.sVars != null)
                {
                    sus = q;
                }
            }
            foreach (VariableCounter eco in variableList)
            {
                // This match is case-sensitive, which is why selection rewrites any casing of ",
                // string" to ", String".
                if (eco.variableKey.Contains(", String"))
                {
                    eco.UpdateValue(GetStringValueFromSus(eco.variableKey));
                }
                else
                {
                    eco.UpdateValue(GetValueFromSus(eco.variableKey));
                }
            }
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void bSelectVar_Click(object sender, RoutedEventArgs e)
        {
            VariableTree vt = new VariableTree(true, false, false, true, true, false, false);
            vt.OnItemSelected += new VariableTree.ItemSelected(VarTree_OnItemSelected);
            vt.Closed += new EventHandler(VarTree_Closed);
            vt.Owner = this;
            vt.ShowDialog();
        }

        private void VarTree_Closed(object sender, EventArgs e)
        {
        }

        private void VarTree_OnItemSelected(EventTreeSelection _args)
        {
            // normalize the case of an appended ", String"
            int idx = _args.eventId.ToLower().IndexOf(", string");
            if (_args.eventId.StartsWith("("))
            {
                this.tbScript.Text = _args.eventId.Trim();
                if (idx > 0)
                {
                    _args.eventId = _args.eventId.Substring(0, idx) + ", String)";
                }
            }
            else
            {
                if (idx > 0)
                {
                    // For example, "L:X, string" becomes "L:X, String" and the text box shows
                    // "(L:X, String)".
                    _args.eventId = _args.eventId.Substring(0, idx) + ", String";
                }
                this.tbScript.Text = "(" + _args.eventId.Trim() + ")";
            }
        }

        private void bRemoveVar_Click(object sender, RoutedEventArgs e)
        {
            if (this.lbEvents.SelectedItem != null)
            {
                // Remove finds the first entry whose key equals the selected entry's key.
                this.variableList.Remove((VariableCounter)this.lbEvents.SelectedItem);
            }
        }
        /// <summary>
        /// Returns a number for the name by trying, in order: a remote script for dashed L:/H:
        /// names, the local variable table, and the script handler's snapshot slot. It returns 0.0
        /// when nothing is found or any step throws, so a missing value looks the same as zero.
        /// </summary>
        public double GetValueFromSus(string varName)
        {
            if (varName.StartsWith("(L:") || varName.StartsWith("(H:"))
            {
                LVarValue lvarV;
                if (varName.Contains("-") && !varName.Contains(","))
                {
                    // in this case, we need to enter the sim to do the remote variable's translation...
                    string newVarName = varName.Substring(3, varName.Length - 4);
                    // Substring(3, Length - 4) strips the three-character prefix and the closing
                    // ')', so "(L:A-B)" becomes "A-B". An empty script code falls through to the
                    // local table.
                    string scriptCode = Definitions.Instance.GetScriptCode(newVarName);
                    if (scriptCode.Length > 0)
                    {
                        return ScriptHandler.Instance.GetRemoteScriptDoubleValue(scriptCode);
                    }
                }

                if (MainWindow.LocalVariables.TryGetValue(varName, out lvarV))
                {
                    return lvarV.dVal;
                }
                // This enforces a re-register of Local variables that are not yet fetched correctly!
                ScriptHandler.Instance.ExecuteRemoteScriptCode(varName);
            }
            try
            {
                // A negative index means the script handler has no slot for this name yet.
                int varSusIdx = ScriptHandler.Instance.GetVariableSusIndex(varName);
                if (varSusIdx < 0)
                {
                    LVarValue lvarV2;
                    if (MainWindow.LocalVariables.TryGetValue(varName, out lvarV2))
                    {
                        return lvarV2.dVal;
                    }

                    // It is possible that the sim was restarted and that our varaible definitions have not been resent. Let's try the following three lines to see if this fixes it..
                    ScriptHandler.Instance.ExecuteRemoteScriptCode(varName);
                    // Each WaitOne only polls the event and returns at once, so the UI thread is
                    // never held; a later tick picks up values that arrive afterwards.
                    autoResetEvent.WaitOne(0);
                    autoResetEvent.WaitOne(0);
                    autoResetEvent.WaitOne(0);
                    ScriptHandlerWorker.webDataStruct q;
                    while (_SusQueue.TryDequeue(out q))
                    {
                        if (q.dVars != null)
                        {
                            sus = q;
                        }
                    }
                    // Looked up again because the remote call may have registered the name in the
                    // meantime; if the index is still negative, a later tick retries.
                    varSusIdx = ScriptHandler.Instance.GetVariableSusIndex(varName);
                }
                // Finds the value whose id matches the slot index; no match leaves the result at
                // 0.0.
                if (varSusIdx >= 0 && sus.dVars != null)
                {
                    foreach (ScriptHandlerWorker.SingleVar sv in sus.dVars)
                    {
                        if (sv.id == varSusIdx)
                        {
                            return sv.value;
                        }
                    }
                }
            }
            catch
            { }
            return 0.0;
        }
        /// <summary>
        /// Works like the numeric lookup but checks the local table first and reads string values.
        /// It returns an empty string when nothing is found or a step throws.
        /// </summary>
        public String GetStringValueFromSus(string varName)
        {
            try
            {
                LVarValue lvarV;
                if (MainWindow.LocalVariables.TryGetValue(varName, out lvarV))
                {
                    return lvarV.strVal;
                }
                if (varName.StartsWith("(L:") && varName.Contains("-"))
                {
                    // in this case, we need to enter the sim to do the remote variable's translation...
                    string newVarName = varName.Substring(3, varName.Length - 4);
                    int cIdx = newVarName.IndexOf(",");
                    if (cIdx > 0)
                    {
                        // Drops the type suffix, so "(L:A-B, String)" gives "A-B, String" and then
                        // "A-B".
                        newVarName = newVarName.Substring(0, cIdx);
                    }
                    string scriptCode = Definitions.Instance.GetScriptCode(newVarName);
                    if (scriptCode.Length > 0)
                    {
                        return ScriptHandler.Instance.GetRemoteScriptStringValue(scriptCode);
                    }
                }

                int varSusIdx = ScriptHandler.Instance.GetVariableSusIndex(varName);

                if (varSusIdx < 0)
                {
                    ScriptHandler.Instance.ExecuteRemoteScriptCode(varName);
                    autoResetEvent.WaitOne(0);
                    autoResetEvent.WaitOne(0);
                    autoResetEvent.WaitOne(0);
                    ScriptHandlerWorker.webDataStruct q;
                    while (_SusQueue.TryDequeue(out q))
                    {
                        // Here only snapshots with string values replace the current one, whereas
                        // the numeric lookup keeps only snapshots with numeric values.
                        if (q.sVars != null)
                        {
                            sus = q;
                        }
                    }
                    varSusIdx = ScriptHandler.Instance.GetVariableSusIndex(varName);
                }

                if (varSusIdx >= 0 && sus.sVars != null)
                {
                    foreach (ScriptHandlerWorker.SingleStrVar sv in sus.sVars)
                    {
                        if (sv.id == varSusIdx)
                        {
                            return sv.value;
                        }
                    }
                }
            }
            catch
            { }
            return "";
        }

        private void bAddVar_Click(object sender, RoutedEventArgs e)
        {
            if (this.tbScript.Text != null && this.tbScript.Text.Length > 0)
            {
                // Entries are keyed by the trimmed text. A key already in the list is not added
                // again, and the text box is cleared either way.
                VariableCounter neec = new VariableCounter(this.tbScript.Text.Trim());
                if (!this.variableList.Contains(neec))
                {
                    this.variableList.Add(neec);
                }
                this.tbScript.Text = "";
            }
        }

        private void tbScript_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Turns the '·' used by LVarBVarMapping.ToString back into spaces, so pasted mapping
            // text becomes runnable script.
            this.tbScript.Text = this.tbScript.Text.Replace("·", " ");
        }
    }
}
