using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TormeLia.Scripting;
using TormeLia.WebAPI.JSON;

namespace TormeLia.WebAPI
{
    /// <summary>
    /// The web API. A client POSTs a CommObject and gets back a CommObject with the getvars and
    /// getstringvars it asked for, holding their values. Buttons become input events; triggers,
    /// setvars and scripts become script code for the script handler. Values are read from the
    /// newest snapshot the script handler queued in _SusQueue, by the index it gave each
    /// variable, as the variable observer does.
    /// </summary>
    public class WebAPIAjaxServer
    {
        /// <summary>
        /// Set by the script handler after each snapshot it queues.
        /// </summary>
        static public AutoResetEvent autoResetEvent = new AutoResetEvent(false);

        public readonly ConcurrentQueue<ScriptHandlerWorker.webDataStruct> _SusQueue = new ConcurrentQueue<ScriptHandlerWorker.webDataStruct>();

        /// <summary>
        /// Seen within 250 ms; the listener is then closed and Start returns.
        /// </summary>
        public volatile bool _stop = false;

        ScriptHandlerWorker.webDataStruct sus;

        /// <summary>
        /// Serves on the calling thread until _stop is set. Throws when the prefix cannot be bound.
        /// </summary>
        public void Start(string prefix)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            try
            {
                while (!_stop)
                {
                    Task<HttpListenerContext> next = listener.GetContextAsync();
                    // Snapshots are also taken while waiting, so the queue does not grow between
                    // requests.
                    while (!_stop && !next.Wait(250))
                    {
                        ReadSusQueue();
                    }
                    if (!_stop)
                    {
                        ReadSusQueue();
                        ProcessRequest(next.Result);
                    }
                }
            }
            finally
            {
                listener.Close();
            }
        }

        /// <summary>
        /// Keeps only the newest snapshot that carries variables.
        /// </summary>
        private void ReadSusQueue()
        {
            ScriptHandlerWorker.webDataStruct q;
            while (_SusQueue.TryDequeue(out q))
            {
                if (q.dVars != null || q.sVars != null)
                {
                    sus = q;
                }
            }
        }

        private void ProcessRequest(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            string answer = "";
            try
            {
                CommObject request;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding))
                {
                    request = JsonConvert.DeserializeObject<CommObject>(reader.ReadToEnd());
                }

                // an empty body gives null
                if (request == null)
                {
                    response.StatusCode = 400;
                }
                else
                {
                    answer = JsonConvert.SerializeObject(ProcessCommObject(request), new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                }
            }
            catch (JsonException)
            {
                response.StatusCode = 400;
            }
            catch
            {
                // e.g. no script handler yet
                response.StatusCode = 500;
            }

            try
            {
                byte[] buffer = Encoding.UTF8.GetBytes(answer);
                response.ContentType = "application/json; charset=utf-8";
                response.ContentLength64 = buffer.Length;
                response.OutputStream.Write(buffer, 0, buffer.Length);
                response.Close();
            }
            catch
            {
                // the client went away
                response.Abort();
            }
        }

        private CommObject ProcessCommObject(CommObject request)
        {
            if (request.buttons != null)
            {
                foreach (Button b in request.buttons)
                {
                    MainWindow.Instance.EnqueueMIDIEvent(new MidiEvent(-1 * b.device, b.channel, b.evt, b.value));
                }
            }
            if (request.triggers != null)
            {
                foreach (Trigger t in request.triggers)
                {
                    // The script handler sends the event, or runs the script of that name.
                    ScriptHandler.Instance.ExecuteRemoteScriptCode(t.value.ToString() + " (>K:" + t.evt + ")");
                }
            }
            if (request.setvars != null)
            {
                foreach (SimVar v in request.setvars)
                {
                    // named as read: "(L:X, Number)" is written by "1 (>L:X, Number)"
                    ScriptHandler.Instance.ExecuteRemoteScriptCode(v.value.ToString() + " (>" + v.var.Substring(1));
                }
            }
            if (request.scripts != null)
            {
                foreach (WebAPI.JSON.Script s in request.scripts)
                {
                    ScriptHandler.Instance.ExecuteRemoteScriptCode(s.code);
                }
            }

            CommObject answer = new CommObject();
            if (request.getvars != null || request.getstringvars != null)
            {
                // A variable the script handler does not read yet is registered; its value comes
                // with a later snapshot. Like the variable observer, this waits for three.
                bool registered = false;
                if (request.getvars != null)
                {
                    foreach (SimVar v in request.getvars)
                    {
                        registered |= Register(v.var);
                    }
                }
                if (request.getstringvars != null)
                {
                    foreach (SimStringVar v in request.getstringvars)
                    {
                        registered |= Register(v.var);
                    }
                }
                if (registered)
                {
                    autoResetEvent.WaitOne(1000);
                    autoResetEvent.WaitOne(1000);
                    autoResetEvent.WaitOne(1000);
                    ReadSusQueue();
                }

                if (request.getvars != null)
                {
                    foreach (SimVar v in request.getvars)
                    {
                        v.value = GetValueFromSus(v.var);
                    }
                    answer.getvars = request.getvars;
                }
                if (request.getstringvars != null)
                {
                    foreach (SimStringVar v in request.getstringvars)
                    {
                        v.value = GetStringValueFromSus(v.var);
                    }
                    answer.getstringvars = request.getstringvars;
                }
            }
            return answer;
        }

        private bool Register(string varName)
        {
            if (MainWindow.LocalVariables.ContainsKey(varName) || ScriptHandler.Instance.GetVariableSusIndex(varName) >= 0)
            {
                return false;
            }
            ScriptHandler.Instance.ExecuteRemoteScriptCode(varName);
            return true;
        }

        /// <summary>
        /// 0.0 stands for an unknown variable.
        /// </summary>
        private double GetValueFromSus(string varName)
        {
            LVarValue lvarV;
            if (MainWindow.LocalVariables.TryGetValue(varName, out lvarV))
            {
                return lvarV.dVal;
            }
            int varSusIdx = ScriptHandler.Instance.GetVariableSusIndex(varName);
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
            return 0.0;
        }

        /// <summary>
        /// "" stands for an unknown variable.
        /// </summary>
        private string GetStringValueFromSus(string varName)
        {
            LVarValue lvarV;
            if (MainWindow.LocalVariables.TryGetValue(varName, out lvarV))
            {
                return lvarV.strVal;
            }
            int varSusIdx = ScriptHandler.Instance.GetVariableSusIndex(varName);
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
            return "";
        }
    }
}
